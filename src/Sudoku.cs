/*
 * Runs an array-based Sudoku over 81 cells indexed row * 9 + column, with matrix as the board in
 * play, mask as the clues and save as the solution. newGame fills a complete grid in shuffle, then
 * blanks cells with maskBoardEasy for level 0 or maskBoard for any other level, keeps the full
 * grid in save and copies mask into matrix. maskBoard uses getAvailable, getCell and enumSolutions
 * to reveal clues and then removes each one whose removal still leaves at most one solution.
 * setMatrix recounts progress into gameStatus after each move.
 */
using UnityEngine;

public class Sudoku
{
    private int level;
    private int[] matrix = new int[81];
    private int[] mask = new int[81];
    private int[] save = new int[81];

    private string gameStatus = "Select color and start to solve";

    /// <summary>
    /// The setters of these properties ignore the assigned value.
    /// </summary>
    public string GameStatus
    {
        get { return gameStatus; }
        set { }
    }
    

	public void setMatrix (int poz, int color)
	{
		// Writes the cell with no clue check and then recounts the status.
		matrix [poz] = color;
		checkAfterChange ();
	}

	public int[] Matrix {
		get { return matrix; }
		set { }
	}

	public int[] Mask {
		get { return mask; }
		set { }
	}


	//Generate Sudoku
	void shuffle ()
	{
		// Builds a complete starting grid in which row i begins at ((3 * i + i / 3) mod 9) + 1, so
		// rows 0, 1 and 2 begin with 1, 4 and 7 and row 3 begins with 2; these shifted rows put 1
		// to 9 exactly once in each row, column and box.
		for (int i = 0; i < 9; i++) {
			for (int j = 0; j < 9; j++) {
				matrix [i * 9 + j] = (int)((i * 3 + Mathf.Floor (i / 3) + j) % 9) + 1;
			}
		}

		// Each pass swaps two distinct digits everywhere in the grid, which keeps it a valid
		// Sudoku.
		for (int gk=0; gk<42; gk++) {
			int x1 = Random.Range (1, 9);
			int x2;
			do {
				x2 = Random.Range (1, 9);
			} while (x1 == x2);
			int k = 0;
			while (k < 81) {
				if (matrix [k] == x1) {
					matrix [k] = x2;
				} else if (matrix [k] == x2) {
					matrix [k] = x1;
				}
				k++;
			}
		}

		for (int gk=0; gk<42; gk++) {
			// Swaps columns x1 * 3 + gk % 3 and x2 * 3 + gk % 3 in every row; when x1 equals x2
			// the pass changes nothing.
			int x1 = Random.Range (0, 2);
			int x2 = Random.Range (0, 2);
			for (int y=0; y<9; y++) {
				int aux = matrix [y * 9 + (x1 * 3 + gk % 3)];
				matrix [y * 9 + (x1 * 3 + gk % 3)] = matrix [y * 9 + (x2 * 3 + gk % 3)];
				matrix [y * 9 + (x2 * 3 + gk % 3)] = aux;
			}
		}

		for (int gk=0; gk<42; gk++) {
			// Swaps two columns inside band gk % 3, chosen by x1 and x2, in every row.
			int x1 = Random.Range (0, 2);
			int x2 = Random.Range (0, 2);
			for (int x=0; x<9; x++) {
				int aux = matrix [x * 9 + ((gk % 3) * 3 + x1)];
				matrix [x * 9 + ((gk % 3) * 3 + x1)] = matrix [x * 9 + ((gk % 3) * 3 + x2)];
				matrix [x * 9 + ((gk % 3) * 3 + x2)] = aux;
			}
		}

		for (int gk=0; gk<42; gk++) {
			// Swaps two rows inside band gk % 3 in the same way.
			int x1 = Random.Range (0, 2);
			int x2 = Random.Range (0, 2);
			for (int y=0; y<9; y++) {
				int aux = matrix [((gk % 3) * 3 + x1) * 9 + y];
				matrix [((gk % 3) * 3 + x1) * 9 + y] = matrix [((gk % 3) * 3 + x2) * 9 + y];
				matrix [((gk % 3) * 3 + x2) * 9 + y] = aux;
			}
		}
	}

	void maskBoardEasy ()
	{
		// Copies matrix into mask, with the copy done by the loop's increment expression.
		for (int i = 0; i < 81; mask[i] = matrix[i++]) {
		};
		// For each of the nine boxes blanks five distinct cells, where conv_indx / 3 is the row
		// offset and conv_indx % 3 the column offset inside the box; picks that are already blank
		// are drawn again.
		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 3; j++) {
				for (int k = 0; k < 5; k++) {
					int conv_indx;
					do {
						conv_indx = Random.Range (0, 8);
					} while (mask [(i * 3 + (int)Mathf.Floor (conv_indx / 3)) * 9 + j * 3 + conv_indx % 3] == 0);
					mask [(i * 3 + (int)Mathf.Floor (conv_indx / 3)) * 9 + j * 3 + conv_indx % 3] = 0;
				}
			}
		}
	}

	int[] getAvailable (int[] matrix, int cell)
	{
		int i, j, row, col, sqx, sqy;
		int[] buf = new int[9];
		int[] avail;

		row = (int)Mathf.Floor (cell / 9);
		col = cell % 9;
		for (i = 0; i < 9; i++) {
			j = row * 9 + i;
			if (matrix [j] > 0) {
				buf [matrix [j] - 1] = 1;
			}
		}

		for (i = 0; i < 9; i++) {
			j = i * 9 + col;
			if (matrix [j] > 0) {
				buf [matrix [j] - 1] = 1;
			}
		}

		sqy = row - row % 3;
		sqx = col - col % 3;
		for (i = sqy; i< sqy + 3; i++) {
			for (j = sqx; j < sqx + 3; j++) {
				if (matrix [i * 9 + j] > 0) {
					buf [matrix [i * 9 + j] - 1] = 1;
				}
			}
		}

		j = 0;
		for (i = 0; i < 9; i++) {
			if (buf [i] == 0) {
				j++;
			}
		}

		avail = new int[j];
		j = 0;
		for (i = 0; i < 9; i++) {
			if (buf [i] == 0) {
				avail [j++] = i + 1;
			}
		}
		if (j == 0) {
			return avail;
		}

		// Mixes the list with 18 random swaps so callers try candidates in a varying order.
		for (i = 0; i < 18; i++) {
			sqy = Random.Range (0, j - 1);
			sqx = Random.Range (0, j - 1);
			row = avail [sqy];
			avail [sqy] = avail [sqx];
			avail [sqx] = row;
		}

		return avail;
	}

	void maskBoard ()
	{
		int avail_nr;
		int i, j, k, k1, k2;
		// Works on the all-zero mask from newGame; the first loop visits all 81 cells once in
		// random order, tracked by backtrack.
		int back_count = 0;
		int cell_count = 0;
		int numbers;
		int conv_indx, conv_indx_save;
		int[] available;
		int[] backtrack = new int[81];

		do {
			// Pick a random cell of the matrix
			do {
				conv_indx = Random.Range (0, 81);
			} while (mask [conv_indx] != 0 || backtrack [conv_indx] != 0);

			// Store it's value and pick a random value of the cell's available list  
			conv_indx_save = matrix [conv_indx];
			available = getAvailable (mask, conv_indx);
			avail_nr = available.Length;
			// Cells with at most one candidate under the current clues stay blank. Otherwise the
			// solution value is revealed only if it is still a candidate for some other blank in
			// the row, then in the column, then in the box, and back_count counts each reveal.
			if (avail_nr > 1) {
				int equality_count;
				int play_row = (int)Mathf.Floor (conv_indx / 9);
				int play_col = conv_indx % 9;

				equality_count = 0;
				for (i = 0; i < 9; i++) {
					if (i == play_col) {
						continue;
					}
					j = play_row * 9 + i;
					if (mask [j] > 0) {
						continue;
					}
					available = getAvailable (mask, j);
					numbers = available.Length;
					for (j = 0; j < numbers; j++) {
						if (available [j] == conv_indx_save) {
							equality_count++;
							break;
						} else {
							available [j] = 0;
						}
					}
				}

				// extra analysis
				if (equality_count > 0) {
					equality_count = 0;
					for (i = 0; i < 9; i++) {
						if (i == play_row) {
							continue;
						}
						j = i * 9 + play_col;
						if (mask [j] > 0) {
							continue;
						}
						available = getAvailable (mask, j);
						numbers = available.Length;
						for (j = 0; j < numbers; j++) {
							if (available [j] == conv_indx_save) {
								equality_count++;
								break;
							} else {
								available [j] = 0;
							}
						}
					}
					if (equality_count > 0) {
						equality_count = 0;
						k1 = play_row - play_row % 3;
						k2 = play_col - play_col % 3;
						for (i = k1; i < k1 + 3; i++) {
							for (j = k2; j < k2 + 3; j++) {
								if ((i == play_row) && (j == play_col)) {
									continue;
								}
								k = i * 9 + j;
								if (mask [k] > 0) {
									continue;
								}
								available = getAvailable (mask, k);
								numbers = available.Length;
								for (k = 0; k < numbers; k++) {
									if (available [k] == conv_indx_save) {
										equality_count++;
										break;
									} else {
										available [k] = 0;
									}
								}
							}
						}
						if (equality_count > 0) {
							mask [conv_indx] = conv_indx_save;
							back_count++;
						}
					}
				}
			}
			// Marks the cell as visited whether or not it was revealed, so the picking loop never
			// returns to it.
			backtrack [conv_indx] = 1;
		} while (++cell_count < 81);

		// The second pass tries each revealed cell once in random order, blanking it and keeping
		// the blank only when enumSolutions reports at most one solution; clearing backtrack keeps
		// the cell from being tried again.
		do {
			do {
				conv_indx = Random.Range (0, 81);
			} while (mask [conv_indx] == 0 || backtrack [conv_indx] == 0);
			conv_indx_save = mask [conv_indx];
			int result;
			mask [conv_indx] = 0;
			result = enumSolutions (mask);
			if (result > 1) {
				mask [conv_indx] = conv_indx_save;
			}
			backtrack [conv_indx] = 0;
		} while (--back_count > 0);
	}

	int enumSolutions (int[] matrix)
	{
		int i, j;
		int nr_sol = 0;
		int cell;
		int[] avail;
		
		cell = getCell (matrix);
		if (cell == -1) {
			return 1;
		}
		avail = getAvailable (matrix, cell);
		j = avail.Length;
		for (i = 0; i < j; i++) {
			matrix [cell] = avail [i];
			nr_sol += enumSolutions (matrix);
			if (nr_sol > 1) {
				break;
			}
		}
		// Resets the cell to 0, so the array passed in is left as it was for the caller.
		matrix [cell] = 0;
		return nr_sol;
	}

	int getCell (int[] matrix)
	{
		int i, best_cell;
		int avail_numbers;
		int min_avail;

		int [] available;
		
		best_cell = -1;
		min_avail = 10;
		for (i = 0; i < 81; i++) {
			if (matrix [i] > 0) {
				continue;
			}
			available = getAvailable (matrix, i);
			avail_numbers = available.Length;
			if (avail_numbers < min_avail) {
				min_avail = avail_numbers;
				best_cell = i;
			}
			if (min_avail == 1) {
				break;
			}
		}

		return best_cell;
	}

	public void solveGame ()
	{
		// Shows the solution without recomputing gameStatus.
		matrix = (int[])save.Clone ();
	}

	public void restartGame ()
	{
		matrix = (int[])mask.Clone ();
	}

	public void newGame (int level)
	{
		this.level = level;
		// mask must start all zero because maskBoard fills it from scratch.
		mask = new int[81];
		matrix = new int[81];

		shuffle ();
		if (this.level == 0) {
			maskBoardEasy ();
		} else {
			maskBoard ();
		};
		// matrix holds the full grid at this point, so it becomes the solution before being
		// replaced by the clues.
		save = (int[])matrix.Clone ();
		matrix = (int[])mask.Clone ();

		// Logs the clues and then the solution using index x * 9 + y with y running down from 8,
		// with a space after every three values.
		string s = "MASK: \n";
		for (int y = 8; y >= 0; y--) {
			for (int x = 0; x < 9; x++) {
				s += matrix [x * 9 + y];
				if (x == 2 || x == 5) {
					s += " ";
				}
			}
			s += "\n";
		}
		UnityEngine.Debug.Log (s);

		s = "SOLVED: \n";
		for (int y = 8; y >= 0; y--) {
			for (int x = 0; x < 9; x++) {
				s += save [x * 9 + y];
				if (x == 2 || x == 5) {
					s += " ";
				}
			}
			s += "\n";
		}
		UnityEngine.Debug.Log (s);
	}

	void checkAfterChange ()
	{
		// Counts only cells without a clue; a full board with any wrong value shows a sad face, a
		// full correct board shows the win text, and otherwise the percentage shows, so 30 of 60
		// filled gives Done 50%.
		int totalBlank = 0;
		int totalComplete = 0;
		bool somethingWrong = false;

		for (int i = 0; i < 81; i++) {
			if (mask [i] == 0) {
				totalBlank++;
				if (matrix [i] != 0) {
					totalComplete ++;
					if (matrix [i] != save [i]) {
						somethingWrong = true;
					}
				}

			}
		}
		if (somethingWrong && totalComplete == totalBlank) {
			gameStatus = ":-(";
		} else if (totalComplete == 0) {
			gameStatus = "Select color and start to solve";
		} else if (totalComplete == totalBlank) {
			gameStatus = "Winner :-)";
		} else {
			gameStatus = "Done " + Mathf.FloorToInt(100 * totalComplete / totalBlank) +"%";
		}
	}
}
