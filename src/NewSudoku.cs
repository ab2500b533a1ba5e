/*
 * Holds a 9x9 Sudoku game where matrix is the board in play, mask holds the given clues and save
 * holds the full solution, all indexed [x, y] with 0 for a blank. newGame picks a stored puzzle of
 * the requested level, shuffles lines within their bands, relabels digits and then fixes the
 * clues. restartGame and solveGame replace the board, and loadSavedGame takes arrays from a
 * GameData. setMatrix, newGame, restartGame and solveGame run checkAfterChange, which recounts
 * filled cells, rebuilds the status text and conflict flags, may mark the game finished and
 * broadcasts REFRESH_GAME. setColor is the move entry point and records scores on a win, while
 * getSerializableGameState packs the state into GameData.
 */
using UnityEngine;
using System;
using System.Linq;

public class NewSudoku {

    public AudioSource audioSource;

    /// <summary>
    /// These array properties return the live arrays, so a caller that writes into them changes the
    /// game without any recheck.
    /// </summary>
    public bool[,] VisibleErrors {
        get {
            return visibleErrors;
        }
    }

    /// <summary>
    /// Counts per value 0 to 9 from the last checkAfterChange; index 0 counts the blank cells.
    /// </summary>
    public int[] UsedColors {
        get {
            return usedColors;
        }
    }

    public bool[, ,] Notes {
        get {
            return notes;
        }
    }

    public bool GameFinished {
        get {
            return gameFinished;
        }
    }

    public string GameStatus {
        get {
            return gameStatus;
        }
    }

    public int[,] Mask {
        get {
            return mask;
        }
    }

    public int[,] Save {
        get {
            return save;
        }
    }

    public int[,] Matrix {
        get {
            return matrix;
        }
    }

    /// <summary>
    /// Writes a cell without looking at mask and then recounts; setColor is the caller that keeps
    /// clue cells from being overwritten.
    /// </summary>
    public void setMatrix(int X, int Y, int color) {
        matrix[X, Y] = color;
        checkAfterChange();
    }

    /// <summary>
    /// Toggles one note flag, where color indexes the third dimension, which has room for values 0
    /// to 9.
    /// </summary>
    public void changeNote(int X, int Y, int color) {
        notes[X, Y, color] = !notes[X, Y, color];
    }

    /// <summary>
    /// Clears all ten note slots of the cell, slot 0 included.
    /// </summary>
    public void clearNotes(int X, int Y) {
        for (int i = 0 ; i < 10 ; i++) {
            notes[X, Y, i] = false;
        }
    }

    private bool gameFinished;
    /// <summary>
    /// Level of the loaded puzzle, set by newGame and loadSavedGame and written into GameData when
    /// saving.
    /// </summary>
    private LEVEL sudokuLevel;

    private void clearVisibleErrors() {
        visibleErrors = new bool[9, 9];
    }

    /// <summary>
    /// True when the last check found at least one pair of equal values sharing a row, column or
    /// group.
    /// </summary>
    public bool isErroNow {
        get {
            return errorNow;
        }
    }

    //------------
    // Check errors
    //------------
    private void checkVisibleErrors() {
        // Starts from an all-false grid so flags from an earlier check do not linger.
        clearVisibleErrors();

        for (int i = 0 ; i < 9 ; i++) {
            for (int j = 0 ; j < 9 ; j++) {
                checkErrorForPosition(i, j);
            }
        }

    }

    /// <summary>
    /// Flags this cell and every other cell holding the same value in its row, column or 3x3 group,
    /// and skips blank cells. Each clashing pair is found twice, once from each side, which only
    /// sets the same flags again.
    /// </summary>
    private void checkErrorForPosition(int pozX, int pozY) {
        int color = matrix[pozX, pozY];
        int squareNr = getGroupId(pozX, pozY);
        if (color == 0) {
            return;
        }

        for (int i = 0 ; i < 9 ; i++) {
            for (int j = 0 ; j < 9 ; j++) {
                if (pozX == i && pozY == j) {
                    continue;
                }
                if (i == pozX || j == pozY || getGroupId(i, j) == squareNr) {
                    if (color == matrix[i, j]) {
                        visibleErrors[pozX, pozY] = true;
                        visibleErrors[i, j] = true;
                        errorNow = true;
                    }
                }
            }
        }
    }

    //------------
    // Debug methods
    //------------
    private void debugMatrix(string debugText) {
        string s = string.Empty;
        // Prints with y running from 8 down to 0, so y grows upward, with a space after x = 2 and
        // x = 5 to separate the groups.
        for (int y = 8 ; y >= 0 ; y--) {
            for (int x = 0 ; x < 9 ; x++) {
                s += matrix[x, y];
                if (x == 2 || x == 5) {
                    s += " ";
                }
            }
            s += "\n";
        }
        Debug.Log(debugText + " :\n" + s);
    }

    private void debugMatrixAsString(string debugText) {
        string s = string.Empty;
        string s1 = string.Empty;
        // Builds two 81-character lines for matrix and save with y as the outer loop, so each
        // character position is y * 9 + x.
        for (int y = 0 ; y < 9 ; y ++) {
            for (int x = 0 ; x < 9 ; x ++) {
                s += matrix[x, y];
                s1 += save[x, y];
            }
        }

        Debug.Log(debugText + " :\n" + s + "\n" + s1);
    }

    private int[,] matrix = new int[9, 9];
    private int[,] mask = new int[9, 9];
    private int[,] save = new int[9, 9];
    private bool errorNow = false;

    /// <summary>
    /// Shown until the first checkAfterChange overwrites it.
    /// </summary>
    private string gameStatus = "Select color and start to solve";

    private int[] countSquares = { 36, 36, 34, 32, 31, 30 };

    /// <summary>
    /// Pencil marks per cell; the third index is the value, from 0 to 9.
    /// </summary>
    private bool[, ,] notes = new bool[9, 9, 10];
    private bool[,] visibleErrors = new bool[9, 9];
    private int[] usedColors = new int[10];

    private int getGroupId(int x, int y) {
        // Numbers the 3x3 groups 0 to 8 as x / 3 plus three times y / 3 with integer division; for
        // example (4, 7) gives 1 + 3 * 2 = 7.
        return Mathf.FloorToInt(x / 3) + 3 * Mathf.FloorToInt(y / 3);
    }

    public void solveGame() {
        // Cloning gives matrix its own copy, so later writes to matrix leave the solution in save
        // intact.
        matrix = (int[,])save.Clone();
        notes = new bool[9, 9, 10];
        // Because gameFinished is set before checkAfterChange, that check returns at once unless
        // DEVELOPER_OPTIONS.alwaysWin is on, leaving the status text, used counts and refresh
        // broadcast as they were.
        gameFinished = true;
        checkAfterChange();
    }

    public void refreshBoard() {
        checkAfterChange();
    }

    public void restartGame() {
        // Copying mask drops every player entry and keeps only the clues.
        matrix = (int[,])mask.Clone();
        notes = new bool[9, 9, 10];
        gameFinished = false;
        checkAfterChange();
    }

    /// <summary>
    /// Each entry holds an 81-character puzzle in which '.' marks a blank, its 81-digit solution
    /// and a level; fillMatrixWithSudokuString reads both strings nine characters at a time.
    /// </summary>
    private sudokuString[] hardcodedPuzzles = { new sudokuString(".1...749....184.35.5..3.17.3.759...6521...9..9..3..51.2..84...1..4..2..9.75.63...", "613257498792184635458639172387591246521476983946328517239845761864712359175963824", LEVEL.Beginner),
            new sudokuString("3....2....58.93.1...4.81.....1.469....7...4....651.2.....17.3...8.93.14....2....5", "319752684658493712274681593821346957537829461946517238465178329782935146193264875", LEVEL.Expert),
            new sudokuString("17...4.6.........858.1.......4.276..9..8.3..7..346.9.......6.316.........3.5...96", "179384562342695178586172349854927613961853427723461985295746831618239754437518296", LEVEL.Hard),
            new sudokuString("...3.4..9.6...12....7.......5.....8...1.2.6...4.....7.......1....38...4.2..5.9...", "128364759465971238397258416752496381831725694946183572589647123673812945214539867", LEVEL.Moderate),
            new sudokuString("2..67...37.34..6.....352.17.72..91....81.47..16...7.8.....1..94.29...5..81..43.76", "241678953753491628986352417372869145598134762164527389637215894429786531815943276", LEVEL.Beginner),
            new sudokuString(".23..8.1...9.62..3.6.5..72.3.6...2.81..3..4.7.5.28..6...1.4..722..6.7...47..215..", "723498615519762843864513729346179258182356497957284361631845972295637184478921536", LEVEL.Beginner),
            new sudokuString("...67..41957..1.6...4.589....3.6..248415.....72...43..4...3.1.6...7.54.3.1.4...82", "238679541957341268164258937593167824841523679726984315479832156682715493315496782", LEVEL.Beginner),
            new sudokuString("8...26.93.26.19...9..5..28...2.8.34...39.18..48..7..516..7....2.753...6..9...47.5", "857426193326819574941537286712685349563941827489273651634758912175392468298164735", LEVEL.Beginner),
            new sudokuString("2.7..6..5..81..67.36.2....948..3.7...9.4.7.2...1.9.45..2.7.5.1.6...1.2.7..3.29..4", "217946835948153672365278149482531796596487321731692458824765913659314287173829564", LEVEL.Beginner),
            new sudokuString("35...7..2.8.....61....3.58...2.4...9...2.37..4...6..5....5..92..65..9...9.41.....", "356817492287495361149632587532748619691253748478961253713584926865329174924176835", LEVEL.Moderate),
            new sudokuString("..81.2..3...43..5.4..9....6.8....5.2....54.1...6.297..6.2..7...34.....6..7...69..", "958162473167438259423975186784613592239754618516829734692587341345291867871346925", LEVEL.Moderate),
            new sudokuString(".7..5216.2.3..1......8....5..1.6...34..97.5...9......4..24..73..4...6...9.8....4.", "874352169253691487619847325721564893486973512395128674562489731147236958938715246", LEVEL.Moderate),
            new sudokuString(".82..1......7...527....3.8..4....8.3.93.5642....23.5....9.4.2..46...2..55..39....", "982561734634789152751423986245917863193856427876234519319645278468172395527398641", LEVEL.Moderate),
            new sudokuString(".8..53.1.3.5...7....74.9....3....46....1..2.5.26.35..1.5..7...987.9.....9...1..2.", "289753614345681792617429583531297468798164235426835971152376849873942156964518327", LEVEL.Moderate),
            new sudokuString("...5.......3..61.8412.8....14....8...3.....4...5....26....2.9875.97..3.......9...", "678591234953246178412387659147652893236978541895413726364125987589764312721839465", LEVEL.Hard),
            new sudokuString("8.6.2.74..13.76...........3..1..8...28..9..56...3..8..9...........28.63..68.3.9.7", "856923741413576298729814563391658472284197356675342819932765184147289635568431927", LEVEL.Hard),
            new sudokuString("...2....1.4...8..5.9..4...642...3.6...7...8...5.7...436...8..9.2..9...1.7....6...", "576239481142678935893541276421893567367415829958762143615384792234957618789126354", LEVEL.Hard),
            new sudokuString("26.8.......3..6.2...71....614....3.....4156....2...4717....98...8...12.7.2..87.63", "265893714413756928897124536148672359379415682652938471731269845586341297924587163", LEVEL.Hard),
            new sudokuString(".3.6...8.6.815...4.......2...2..3..7..37918..8..2..1...8.......9...726.8.5...6.4.", "435627981628159374791438526162583497543791862879264135286945713914372658357816249", LEVEL.Hard),
            new sudokuString("2..1.7..553..2..1.......8..7..246...3.5.......2......11..57..3.8...1..27..78.....", "248167395536928714971453862719246583385791246624385971192574638853619427467832159", LEVEL.Expert),
            new sudokuString("...4..8.....3.....38..7..4947..2.3..9.......5..5.4..9669..8..57.....4.....7..5...", "561492873749358261382176549476529318918637425235841796694283157153764982827915634", LEVEL.Expert),
            new sudokuString("..72.69..9.1...4.6.........1..584..2.9.....8.8..3.7..4.........5.9...2.1..29.36..", "457236918931875426268149753176584392394621587825397164613452879549768231782913645", LEVEL.Expert),
            new sudokuString(".6.7..3..4..1.96..9......8.........7..9.2.1..5.........3......6..18.2..4..8..4.5.", "165748329482139675973256481326481597849527163517693248234975816751862934698314752", LEVEL.Expert),
            new sudokuString("15...........7...2.....395.27.38..1....4.5....8..17.93.982.....4...5...........46", "157892634639574182842163957276389415913425768584617293398246571461758329725931846", LEVEL.Expert) };

    /// <summary>
    /// Pairs a puzzle string with its solution string and level.
    /// </summary>
    private class sudokuString {
        public string matrix;
        public string solved;
        public LEVEL level;

        public sudokuString(string newMatrix, string newSolved, LEVEL newLevel) {
            matrix = newMatrix;
            solved = newSolved;
            level = newLevel;
        }
    }

    public void newGame(LEVEL level) {
        sudokuLevel = level;
        gameFinished = false;
        // Fresh arrays are needed because fillMatrixWithSudokuString writes only the clue cells
        // into matrix and relies on every other cell being 0.
        matrix = new int[9, 9];
        mask = new int[9, 9];
        save = new int[9, 9];
        notes = new bool[9, 9, 10];

        loadFromString(level);

        checkAfterChange();
    }

    private void checkAfterChange() {
        // Once the game is finished the board is no longer checked, unless
        // DEVELOPER_OPTIONS.alwaysWin is set.
        if (gameFinished && !DEVELOPER_OPTIONS.alwaysWin) {
            return;
        }
        int totalBlank = 0;
        int totalComplete = 0;
        bool somethingWrong = false;
        // Recreated on each check so the counts start at zero; matrix values index it directly, so
        // they must stay within 0 to 9.
        usedColors = new int[10];

        // Only cells with mask 0 are counted: totalBlank is how many the player must fill,
        // totalComplete how many are filled, and somethingWrong records whether any filled one
        // differs from save.
        for (int i = 0 ; i < 9 ; i++) {
            for (int j = 0 ; j < 9 ; j++) {
                if (mask[i, j] == 0) {
                    totalBlank++;
                    if (matrix[i, j] != 0) {
                        totalComplete++;
                        if (matrix[i, j] != save[i, j]) {
                            somethingWrong = true;
                        }
                    }
                }
                usedColors[matrix[i, j]]++;
            }
        }

        string statusText = string.Empty;
        // The label comes from GamePlay.control.GameLevel, not from sudokuLevel, and a level
        // outside these four cases leaves it empty.
        switch (GamePlay.control.GameLevel) {
            case LEVEL.Beginner:
                statusText = "Beginner";
                break;
            case LEVEL.Expert:
                statusText = "Expert";
                break;
            case LEVEL.Hard:
                statusText = "Hard";
                break;
            case LEVEL.Moderate:
                statusText = "Moderate";
                break;
        }
        gameStatus = statusText;
        gameStatus += "\r\n\r\n";

        // A full board holding a wrong value shows a sad face and does not finish the game; only a
        // full and correct board sets gameFinished.
        if (somethingWrong && totalComplete == totalBlank) {
            gameStatus += ":-(";
        } else if (totalComplete == 0) {
            gameStatus += "Select a blank space, place the right color";
        } else if (totalComplete == totalBlank) {
            gameStatus += "Done";
            gameFinished = true;
        } else {
            // The percentage uses integer division before FloorToInt; 20 of 50 blanks filled gives
            // 2000 / 50 = 40, shown as Done 40%.
            gameStatus += "Done " + Mathf.FloorToInt(100 * totalComplete / totalBlank) + "%";
        }

        // Error flags are rebuilt only when some entry differs from the solution, and then mark
        // value clashes anywhere on the board, clues included; a wrong value that clashes with
        // nothing gets no flag.
        clearVisibleErrors();
        errorNow = false;

        if (somethingWrong) {
            checkVisibleErrors();
        }

        // Every check that gets past the early return ends with this broadcast, so listeners are
        // told after each counted change.
        Messenger.Broadcast(MESSAGES.REFRESH_GAME);

    }

    private void loadFromString(LEVEL level) {
        // Draws random indices until one has the wanted level, so each puzzle of that level is
        // equally likely to be chosen.
        int random = 0;
        do {
            random = UnityEngine.Random.Range(0, hardcodedPuzzles.Length);
        } while (hardcodedPuzzles[random].level != level);
        Debug.Log("Loading level " + level + " at " + random);
        fillMatrixWithSudokuString(hardcodedPuzzles[random]);
    }

    private void fillMatrixWithSudokuString(sudokuString sudoku) {
        // Reads both strings into [i, j] with i = position / 9 and j = position % 9; a '.' leaves
        // the cell at 0, and digits become values by subtracting '0', so '7' becomes 7.
        for (int i = 0 ; i < 9 ; i++) {
            for (int j = 0 ; j < 9 ; j++) {
                char r = sudoku.matrix[i * 9 + j];
                char l = sudoku.solved[i * 9 + j];

                if (r != '.') {
                    matrix[i, j] = r - '0';
                }

                save[i, j] = l - '0';

            }
        }

        //swaping
        for (int gk = 0 ; gk < 9 ; gk += 3) {
            // For each band of three first-index lines, three times swaps two distinct lines of
            // that band in both matrix and save; lines stay inside their band, so every row,
            // column and group keeps the same set of values and the solution stays valid.
            for (int times = 0 ; times < 3 ; times++) {
                int x1 = UnityEngine.Random.Range(0, 3);
                int x2;
                do {
                    x2 = UnityEngine.Random.Range(0, 3);
                } while (x2 == x1);

                x1 += gk;
                x2 += gk;

                for (int z = 0 ; z < 9 ; z++) {
                    int a = matrix[x1, z];
                    int b = save[x1, z];

                    matrix[x1, z] = matrix[x2, z];
                    save[x1, z] = save[x2, z];

                    matrix[x2, z] = a;
                    save[x2, z] = b;
                }
            }
        }

        // Applies the same band-limited swaps to the second index.
        for (int gk = 0 ; gk < 9 ; gk += 3) {
            for (int times = 0 ; times < 3 ; times++) {
                int y1 = UnityEngine.Random.Range(0, 3);
                int y2;
                do {
                    y2 = UnityEngine.Random.Range(0, 3);
                } while (y2 == y1);

                y1 += gk;
                y2 += gk;

                for (int z = 0 ; z < 9 ; z++) {
                    int a = matrix[z, y1];
                    int b = save[z, y1];

                    matrix[z, y1] = matrix[z, y2];
                    save[z, y1] = save[z, y2];

                    matrix[z, y2] = a;
                    save[z, y2] = b;
                }
            }
        }

        // replacing variables
        for (int gk = 0 ; gk < 30 ; gk++) {
            // Thirty times swaps two distinct digits from 1 to 9 throughout save and in the
            // non-blank cells of matrix, so clues and solution stay consistent and blanks stay 0.
            int x1 = UnityEngine.Random.Range(1, 10);
            int x2;
            do {
                x2 = UnityEngine.Random.Range(1, 10);
            } while (x2 == x1);

            for (int i = 0 ; i < 9 ; i++) {
                for (int j = 0 ; j < 9 ; j++) {
                    if (save[i, j] == x1) {
                        save[i, j] = x2;
                        if (matrix[i, j] > 0) {
                            matrix[i, j] = x2;
                        }
                    } else if (save[i, j] == x2) {
                        save[i, j] = x1;
                        if (matrix[i, j] > 0) {
                            matrix[i, j] = x1;
                        }
                    }
                }
            }
        }

        // From here on the non-zero cells of matrix are the clues, and mask is a separate copy of
        // them.
        mask = (int[,])matrix.Clone();
    }

    public void doHelp() {
        // Gives no hint once the game is finished.
        if (gameFinished) {
            return;
        }
        int x;
        int y;
        // Keeps drawing random cells while the cell is filled and correct, so it stops at a blank
        // or a wrong entry; clue cells always match save and are never chosen.
        do {
            x = UnityEngine.Random.Range(0, 9);
            y = UnityEngine.Random.Range(0, 9);
        } while (matrix[x, y] != 0 && matrix[x, y] == save[x, y]);

        // Places the solution value through the normal move path, so a hint that completes the
        // board also triggers the win handling.
        setColor(x, y, save[x, y], false);
    }

    //Set a color on the Sudoku Table

    public void setColor(int X, int Y, int color, bool itsJustNote) {


        // Moves are ignored once the game is finished, unless DEVELOPER_OPTIONS.alwaysWin is set.
        if (gameFinished && !DEVELOPER_OPTIONS.alwaysWin) {
            return;
        }
        // In note mode a positive color toggles that note, while color 0 clears all notes of the
        // cell.
        if (itsJustNote) {
            if (color > 0)
                notes[X, Y, color] = !notes[X, Y, color];
            else
                clearNotes(X, Y);
        } else if (mask[X, Y] == 0) {
            // Only cells without a clue can take a value; setMatrix runs checkAfterChange, which
            // broadcasts the refresh and may set gameFinished.
            setMatrix(X, Y, color);

            if (gameFinished) {
                GUIHelper.control.ActiveDialog = GUI_DIALOGS.WINNER;

                // Turns LEVEL into a zero-based index into scoreData, so Beginner = 1 gives 0.
                int lvl = (int)GamePlay.control.GameLevel - 1;
                GamePlay.control.MyScore.scoreData[lvl].lastGame = GamePlay.control.PlayingTime;
                GamePlay.control.MyScore.scoreData[lvl].finishedGames++;

                // A bestTime of 0 means no record yet, so the first win at a level always sets it.
                if (GamePlay.control.MyScore.scoreData[lvl].bestTime == 0 || GamePlay.control.MyScore.scoreData[lvl].bestTime > GamePlay.control.PlayingTime) {
                    GamePlay.control.MyScore.scoreData[lvl].bestTime = GamePlay.control.PlayingTime;
                }

                GamePlay.control.Save();

            }
            // Returns here because checkAfterChange has already broadcast REFRESH_GAME; note
            // changes and taps on clue cells fall through to the broadcast below.
            return;
        }

        Messenger.Broadcast(MESSAGES.REFRESH_GAME);
    }

    public GameData getSerializableGameState() {
        // A finished game gives null, so there is nothing to resume.
        if (gameFinished) {
            return null;
        }

        //test for new game - no changes are made
        bool sameAs = mask.Rank == matrix.Rank && Enumerable.Range(0, mask.Rank).All(dimension => mask.GetLength(dimension) == matrix.GetLength(dimension)) && mask.Cast<int>().SequenceEqual(matrix.Cast<int>());
        if (sameAs) {
            bool hasNotation = false;
            for (int i = 0 ; i < 9 ; i++) {
                for (int j = 0 ; j < 9 ; j++) {
                    for (int k = 0 ; k < 10 ; k++) {
                        if (notes[i, j, k]) {
                            hasNotation = true;
                        }
                    }
                }
            }

            // Only a board identical to the clues with not a single note set gives null here.
            if (!hasNotation) {
                return null;
            }
        }

        // GameData gets the same array instances as this object, not copies, so later moves also
        // change any GameData that is still held.
        return new GameData { time = GamePlay.control.PlayingTime, level = sudokuLevel, mask = mask, matrix = matrix, notes = notes, save = save };
    }

    /// <summary>
    /// Does not rerun the checks; the LOAD state in SudokuGenerator calls refreshBoard for that.
    /// </summary>
    public void loadSavedGame(GameData gd) {
        // Adopts the GameData arrays as its own, so the GameData and this game share them
        // afterwards.
        sudokuLevel = gd.level;
        gameFinished = false;
        mask = gd.mask;
        matrix = gd.matrix;
        notes = gd.notes;
        save = gd.save;
    }
}
/// <summary>
/// Serializable snapshot of a game in progress; time is the playing time read from
/// GamePlay.control.
/// </summary>
[Serializable]
public class GameData {
    public float time;
    public LEVEL level;
    public int[,] matrix;
    public int[,] mask;
    public int[,] save;
    public bool[, ,] notes;
}
