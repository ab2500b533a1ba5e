/*
 * Keeps one shared game controller, reached through the static control field, that holds the
 * current level, clock, note mode, selected cell and the player's score. Starting, restarting,
 * solving and loading only set fields and then broadcast GAME_STATE_CHANGED, leaving the reaction
 * to whoever listens. The score and the saved game are written with BinaryFormatter into
 * Application.persistentDataPath, so that path must be set before Awake runs.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Persistent singleton holding the current game, its clock and mode, the player's score and
/// the saved game.
/// </summary>
public class GamePlay : MonoBehaviour {
    /// <summary>
    /// Set by the first instance to wake. Any later instance destroys its own object in Awake.
    /// Readers must not use this before that first Awake.
    /// </summary>
    public static GamePlay control;

    public NewSudoku mNewSudoku = new NewSudoku();

    /// <summary>
    /// [0] is an empty cell, [1] to [9] the nine colours of the board.
    /// </summary>
    public Color[] CUBE_COLORS = {
        Color.white,
        new Color(0.9f, 0.1f, 0.1f), new Color(1f, 0.55f, 0f), new Color(1f, 0.9f, 0.1f),
        new Color(0.2f, 0.75f, 0.2f), new Color(0.1f, 0.8f, 0.9f), new Color(0.15f, 0.3f, 0.9f),
        new Color(0.55f, 0.2f, 0.8f), new Color(1f, 0.45f, 0.7f), new Color(0.5f, 0.3f, 0.1f),
    };

    public LEVEL GameLevel = LEVEL.Beginner;
    public NEW_GAME_STATES NewGameState;
    public float PlayingTime;
    public bool NoteMode;
    public Score MyScore;

    private int selectedCube;

    /// <summary>
    /// Cell as row * 9 + column; setting it redraws the board.
    /// </summary>
    public int SelectedCube {
        get { return selectedCube; }
        set {
            selectedCube = value;
            Messenger.Broadcast(MESSAGES.REFRESH_GAME);
        }
    }

    public string FileToSavePath {
        get { return Path.Combine(Application.persistentDataPath, "savedGame.dat"); }
    }

    private string FileScorePath {
        get { return Path.Combine(Application.persistentDataPath, "score.dat"); }
    }

    void Awake() {
        // A duplicate returns before the score is read, so only the kept instance loads or creates
        // MyScore.
        if (control == null) {
            DontDestroyOnLoad(gameObject);
            control = this;
        } else if (control != this) {
            Destroy(gameObject);
            return;
        }

        if (File.Exists(FileScorePath)) {
            MyScore = (Score)read(FileScorePath);
        } else {
            // Without a score file, the player starts with a blank score whose rate prompt falls
            // due RATE_DELAY_DAYS, that is 3, days from now.
            MyScore = new Score();
            MyScore.askForRate = DateTime.Now.AddDays(RATE_DELAY_DAYS);
        }
    }

    public void Save() {
        write(FileScorePath, MyScore);
    }

    public void startGame(LEVEL level) {
        GameLevel = level;
        // The clock, the NEW state and the switch to the game screen are all set before the
        // broadcast, so listeners see them.
        PlayingTime = 0;
        NewGameState = NEW_GAME_STATES.NEW;
        GUIHelper.control.ActiveScreen = GUI_SCREENS.GAME;
        Messenger.Broadcast(MESSAGES.GAME_STATE_CHANGED);
    }

    public void restartCurrentGame() {
        NewGameState = NEW_GAME_STATES.CLEAN;
        PlayingTime = 0;
        Messenger.Broadcast(MESSAGES.GAME_STATE_CHANGED);
    }

    public void solveCurrentGame() {
        // Unlike a restart, this leaves PlayingTime as it was.
        NewGameState = NEW_GAME_STATES.SOLVE;
        Messenger.Broadcast(MESSAGES.GAME_STATE_CHANGED);
    }

    /// <summary>
    /// A finished or untouched game has nothing to resume, so its file is removed.
    /// </summary>
    public void saveCurrentGame() {
        GameData gd = mNewSudoku.getSerializableGameState();
        if (gd == null) {
            File.Delete(FileToSavePath);
        } else {
            write(FileToSavePath, gd);
        }
    }

    public void loadSavedGame() {
        // File.OpenRead throws when no saved game exists, so FileToSavePath must exist before this
        // call. The level and clock are restored before the LOAD broadcast.
        GameData gd = (GameData)read(FileToSavePath);
        GameLevel = gd.level;
        PlayingTime = gd.time;
        mNewSudoku.loadSavedGame(gd);
        NewGameState = NEW_GAME_STATES.LOAD;
        GUIHelper.control.ActiveScreen = GUI_SCREENS.GAME;
        Messenger.Broadcast(MESSAGES.GAME_STATE_CHANGED);
    }

    private const int RATE_DELAY_DAYS = 3;

    public void neverShowRateDialog() {
        // DateTime.MaxValue is never reached, so the prompt is never due again.
        MyScore.askForRate = DateTime.MaxValue;
        Save();
    }

    public void addRateDialogTimeToShow() {
        MyScore.askForRate = DateTime.Now.AddDays(RATE_DELAY_DAYS);
        Save();
    }

    private static void write(string path, object data) {
        // File.Create replaces any earlier file whole.
        using (FileStream file = File.Create(path)) {
            new BinaryFormatter().Serialize(file, data);
        }
    }

    private static object read(string path) {
        using (FileStream file = File.OpenRead(path)) {
            return new BinaryFormatter().Deserialize(file);
        }
    }
}

/// <summary>
/// The player's score: one entry a level, index level - 1, and the time the rate prompt is due.
/// </summary>
[Serializable]
public class Score {
    public ScoreData[] scoreData = { new ScoreData(), new ScoreData(), new ScoreData(), new ScoreData() };
    public DateTime askForRate;
}

[Serializable]
public class ScoreData {
    public float bestTime;
    public float allTime;
    public float lastGame;
    public int finishedGames;
}
