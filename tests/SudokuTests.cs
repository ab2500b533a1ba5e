/*
 * Sudoku works on flat 81-cell arrays in row-major order and is tested here without the scene. A
 * local backtracking counter checks that a generated puzzle matches its solution and has only one
 * solution.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

/// <summary>The flat-board Sudoku class and the SHA-1 helper, used on their own.</summary>
public class SudokuTests
{
    /// <summary>
    /// Solutions fills the first blank with each colour that fits and recurses, stopping once two
    /// solutions are found, since only "one or more than one" matters. The board is back to its
    /// input when the method returns.
    /// </summary>
    static int Solutions(int[] board)
    {
        int cell = System.Array.IndexOf(board, 0);
        if (cell < 0) return 1;
        int count = 0;
        for (int colour = 1; colour <= 9 && count < 2; colour++)
        {
            if (!Fits(board, cell, colour)) continue;
            board[cell] = colour;
            count += Solutions(board);
            board[cell] = 0;
        }
        return count;
    }

    static bool Fits(int[] board, int cell, int colour)
    {
        // In the box test, i / 27 is the band of three rows and i % 9 / 3 the box column; cell 40
        // (row 4, column 4) is in band 1 and box column 1.
        int row = cell / 9, col = cell % 9;
        for (int i = 0; i < 81; i++)
            if (i != cell && board[i] == colour && (i / 9 == row || i % 9 == col || (i / 27 == row / 3 && i % 9 / 3 == col / 3)))
                return false;
        return true;
    }

    /// <summary>
    /// Generation runs off the test thread under a 30-second limit.
    /// </summary>
    [Theory(Timeout = 30000)]
    [InlineData(0)]
    [InlineData(1)]
    public async Task NewGameMakesAPuzzleOfTheSolvedBoard(int level)
    {
        Sudoku sudoku = new Sudoku();
        await Task.Run(() => sudoku.newGame(level));
        int[] puzzle = (int[])sudoku.Matrix.Clone();
        sudoku.solveGame();
        int[] solved = sudoku.Matrix;
        Assert.All(Enumerable.Range(0, 81), i => Assert.True(puzzle[i] == 0 || puzzle[i] == solved[i]));
        Assert.All(Enumerable.Range(0, 81), i => Assert.True(solved[i] >= 1 && Fits(solved, i, solved[i])));
        Assert.InRange(puzzle.Count(v => v == 0), 1, 80);
        // A single solution is required only for levels above 0.
        if (level > 0) Assert.Equal(1, Solutions(puzzle));
    }

    [Fact]
    public void SetMatrixTellsTheProgress()
    {
        Sudoku sudoku = new Sudoku();
        sudoku.newGame(0);
        sudoku.solveGame();
        int[] solved = (int[])sudoku.Matrix.Clone();
        sudoku.restartGame();
        int[] blanks = Enumerable.Range(0, 81).Where(i => sudoku.Mask[i] == 0).ToArray();
        // Level 0 leaves 45 blanks, so one right colour gives 100 / 45 = 2 in integer division.
        Assert.Equal(45, blanks.Length);

        sudoku.setMatrix(blanks[0], solved[blanks[0]]);
        Assert.Equal("Done 2%", sudoku.GameStatus);
        sudoku.setMatrix(blanks[0], 0);
        // Clearing the only placed cell brings the status back to its start text.
        Assert.Equal("Select color and start to solve", sudoku.GameStatus);
        foreach (int i in blanks) sudoku.setMatrix(i, solved[i]);
        Assert.Equal("Winner :-)", sudoku.GameStatus);
        // This puts a wrong colour in the first blank: the second blank's right colour, or, if
        // that is the same, the next colour with 9 wrapping to 1.
        sudoku.setMatrix(blanks[0], solved[blanks[1]] == solved[blanks[0]] ? solved[blanks[0]] % 9 + 1 : solved[blanks[1]]);
        Assert.Equal(":-(", sudoku.GameStatus);

        sudoku.restartGame();
        Assert.Equal(sudoku.Mask, sudoku.Matrix);
    }

    [Fact]
    public void Sha1SumGivesFortyHexDigits()
    {
        // A fixed known digest for "abc" has to come back as 40 lowercase hex digits.
        Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", new sha1.toSha1().Sha1Sum("abc"));
    }
}
