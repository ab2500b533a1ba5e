/*
 * A Unity component that, on each GAME_STATE_CHANGED message, makes sure the 81 board cells exist
 * and are initialised. It then tells GamePlay.control.mNewSudoku to start, clear, solve or recheck
 * the game according to NewGameState. The cell objects are created from sudokuSquare under
 * parentSudokuSquare on the first message and reused after that.
 */
using UnityEngine;
using System.Collections.Generic;

public class SudokuGenerator : MonoBehaviour {

	public GameObject sudokuSquare;
	public GameObject parentSudokuSquare;
	private List<GameObject> objects = new List<GameObject>();

	private System.DateTime showAdsAfter;

	// Use this for initialization
	void Start () {
		Messenger.AddListener(MESSAGES.GAME_STATE_CHANGED, generateSudoku);
	}

	private void generateSudoku() {
		// The first call creates the cells, and later calls fetch them from objects, which stores
		// them at x * 9 + y.
		bool firstInit = (objects.Count == 0);

		GameObject gmc;

		for (int x = 0 ; x < 9 ; x++) {
			for (int y = 0 ; y < 9 ; y++) {
				if (firstInit) {
					gmc = (GameObject)Instantiate(sudokuSquare, getPosition(x, y), Quaternion.identity);
					gmc.transform.parent = parentSudokuSquare.transform;
					objects.Add(gmc);
				} else {
					gmc = objects[x*9+y];
				}

				gmc.GetComponent<NewSudokuCube>().InitPozition(x, y);
			}
		}
		
		if (GamePlay.control.NewGameState == NEW_GAME_STATES.NEW) {
			GamePlay.control.mNewSudoku.newGame (GamePlay.control.GameLevel);
		} else if (GamePlay.control.NewGameState == NEW_GAME_STATES.CLEAN) {
			GamePlay.control.mNewSudoku.restartGame ();
		} else if (GamePlay.control.NewGameState == NEW_GAME_STATES.SOLVE) {
			GamePlay.control.mNewSudoku.solveGame ();
		} else if (GamePlay.control.NewGameState == NEW_GAME_STATES.LOAD){
			GamePlay.control.mNewSudoku.refreshBoard();
		} 
	}

	/// <summary>
	/// Places cells 0.5625 apart starting from -2.25 and pushes the outer bands 0.1 further out; x
	/// = 0 gives -2.35, x = 4 gives 0 and x = 8 gives 2.35.
	/// </summary>
	public static Vector3 getPosition (int x, int y)
	{
		float bufferX = 0;
		float bufferY = 0;
		if (x < 3) {
			bufferX = - 0.1F;
		}
		if (x >= 6) {
			bufferX = 0.1F;
		}
		if (y < 3) {
			bufferY = 0 - 0.1F;
		}
		if (y >= 6) {
			bufferY = 0.1F;
		}
		return new Vector3 (-2.25F + 0.5625f * x + bufferX, -2.25f + 0.5625f * y + bufferY);
	}


	// Update is called once per frame
	void Update () {

	}

}
