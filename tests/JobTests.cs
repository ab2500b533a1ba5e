/*
 * Each test drives the game the way a player would, through Run's scripted steps (click, tap row
 * col, pick menu entry, key, wait seconds). Run returns a text dump of the scene after the last
 * step, and the asserts search that dump. Board state is read directly from Game, and controller
 * state from GamePlay.control. Outside calls such as ad requests and opened URLs are read from the
 * shared log. Restart brings the scene up again but keeps stored scores, the rate date and the
 * saved game, so the persistence tests call it between two runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, run through the scene as a user runs it.</summary>
public class JobTests : SceneTest
{
    [Fact]
    public void StartsOnTheMainMenu()
    {
        // "show" does nothing and only returns the dump, so this is the state right after the
        // scene starts.
        string shown = Run("show");
        Assert.Contains("== screen MANIN_MENU, dialog NONE ==", shown);
        // The dump lists each header button with its visibility; on the main menu only Help is up.
        Assert.Contains(" | Back hidden | Help shown | GameMenu hidden", shown);
        // The header must be none of the texts other screens use: empty, an mm:ss clock, Stats or
        // Select Level.
        Assert.DoesNotMatch(@"^(|\d\d:\d\d|Stats|Select Level)$", Header(shown));
        // The banner ad is requested as soon as the main menu opens.
        Assert.Contains("AppLovin: show banner", log.ToString());
    }

    [Fact]
    public void MainMenuButtonsOpenTheirScreens()
    {
        string shown = Run("click Play");
        Assert.Contains("screen SELECT_LEVEL", shown);
        // Play swaps the panels by playing a slide animation on each, left on the first and right
        // on the second.
        Assert.Equal("Anim to Left", scene.MenuPanel1.animation.lastPlayed);
        Assert.Equal("Anim to Right", scene.MenuPanel2.animation.lastPlayed);
        // Back returns to the main menu before each next button, and Run performs its steps in
        // order.
        Assert.Contains("screen SCORE_TABLE", Run("click Back", "click Stats"));
        Assert.Contains("screen HELP", Run("click Back", "click Help"));

        // Staying five seconds on the main menu lets the more-apps cache request go out, which
        // must come before the show request.
        Run("click Back", "wait 5");
        Assert.Contains("Chartboost: cache more apps", log.ToString());
        Run("click MoreApps");
        Assert.Contains("Chartboost: show more apps", log.ToString());
    }

    [Fact]
    public void StartsAGameAtALevel()
    {
        string shown = Run("click Play", "click Moderate");
        Assert.Contains("screen GAME", shown);
        Assert.Contains("Status: Moderate / Select a blank space, place the right color", shown);
        Assert.Equal(LEVEL.Moderate, GamePlay.control.GameLevel);
        // A 9×9 board makes 81 cells, and there are ten colour buttons: the nine colours plus
        // COLOR_9, which erases. Button COLOR_i places colour i+1.
        Assert.Equal(81, scene.Board.transform.childCount);
        Assert.Equal(10, scene.Colors.transform.childCount);
        Assert.Contains("COLOR_0=1, COLOR_1=2", shown);
        // Past its first character, a given cell reads as its colour and a star (mask 4 gives "4*
        // "), and a blank reads ".  ".
        for (int r = 0; r < 9; r++)
            for (int c = 0; c < 9; c++)
                Assert.Equal(Game.Mask[r, c] == 0 ? ".  " : Game.Mask[r, c] + "* ", Cell(shown, r, c).Substring(1));

        // A copy keeps the first puzzle, since NewGame changes the mask's content in place of the
        // old one.
        int[,] first = (int[,])Game.Mask.Clone();
        Run("click NewGame");
        Assert.Equal(81, scene.Board.transform.childCount);
        Assert.NotEqual(first.Cast<int>(), Game.Mask.Cast<int>());
    }

    [Fact]
    public void SelectsACellByTappingIt()
    {
        Run("click Play", "click Beginner");
        int[] blank = FirstBlank();
        string shown = Run("tap " + blank[0] + " " + blank[1]);
        // SelectedCube is the flat row-major index, e.g. row 2, column 4 gives 2*9+4 = 22.
        Assert.Equal(blank[0] * 9 + blank[1], GamePlay.control.SelectedCube);
        // "[" marks the selected cell, and "." that it is still blank.
        Assert.StartsWith("[.", Cell(shown, blank[0], blank[1]));
        for (int i = 0; i < 9; i++)
        {
            if (i == blank[1]) continue;
            // Selecting a blank marks every filled cell of its row with '+'; empty ones keep a
            // space.
            Assert.Equal(Game.Matrix[blank[0], i] > 0 ? '+' : ' ', Cell(shown, blank[0], i)[0]);
        }

        // The colour to tap is the given to the right of the blank, wrapping from column 8 to 0,
        // or else the first given on the board.
        int colour = Game.Mask[blank[0], (blank[1] + 1) % 9] > 0 ? Game.Mask[blank[0], (blank[1] + 1) % 9] : Game.Mask.Cast<int>().First(v => v > 0);
        // IndexOf finds the first given of that colour in row-major order; index 12, for example,
        // is tapped as "1 3".
        int index = Array.IndexOf(Game.Mask.Cast<int>().ToArray(), colour);
        shown = Run("tap " + index / 9 + " " + index % 9);
        for (int r = 0; r < 9; r++)
            for (int c = 0; c < 9; c++)
                if (r * 9 + c != index) Assert.Equal(Game.Matrix[r, c] == colour ? '+' : ' ', Cell(shown, r, c)[0]);
    }

    [Fact]
    public void PlacesAndErasesColours()
    {
        Run("click Play", "click Beginner");
        int[] blank = FirstBlank();
        // Game.Save holds the solved board, so right is the colour that belongs in the blank.
        int right = Game.Save[blank[0], blank[1]];
        string shown = Run("tap " + blank[0] + " " + blank[1], "click " + ColorButton(right));
        int blanks = Game.Mask.Cast<int>().Count(v => v == 0);
        // Progress is 100 divided by the blank count in integer division, e.g. 45 blanks gives
        // "Done 2%" after one right colour.
        Assert.Contains("Status: Beginner / Done " + 100 / blanks + "%", shown);
        // A placed colour shows with no star, unlike a given.
        Assert.Equal("[" + right + "  ", Cell(shown, blank[0], blank[1]));

        // Putting the colour of a given from the same row into the blank makes a row conflict.
        int wrong = Enumerable.Range(0, 9).Select(c => Game.Mask[blank[0], c]).First(v => v > 0);
        shown = Run("click " + ColorButton(wrong));
        Assert.Equal("[" + wrong + " !", Cell(shown, blank[0], blank[1]));
        // The clashing given also gets the "!" mark, next to its star.
        Assert.Equal(wrong + "*!", Cell(shown, blank[0], Enumerable.Range(0, 9).First(c => Game.Mask[blank[0], c] == wrong)).Substring(1));

        // COLOR_9 erases the placed colour and leaves the cell blank again.
        shown = Run("click COLOR_9");
        Assert.Equal("[.  ", Cell(shown, blank[0], blank[1]));

        int given = Array.FindIndex(Game.Mask.Cast<int>().ToArray(), v => v > 0);
        // Clicking another colour on a given (colour % 9 + 1, so 9 wraps to 1) must leave the
        // given unchanged in Matrix.
        shown = Run("tap " + given / 9 + " " + given % 9, "click " + ColorButton(Game.Mask[given / 9, given % 9] % 9 + 1));
        Assert.Equal(Game.Mask[given / 9, given % 9], Game.Matrix[given / 9, given % 9]);

        int full = MostUsedColour();
        // Once every cell of the most used colour is filled, its button is shown as off.
        shown = Place(colour => colour == full);
        Assert.Contains(ColorButton(full) + "=" + full + " off", shown);
    }

    [Fact]
    public void NoteModeTogglesTheSelectedCellsNotes()
    {
        Run("click Play", "click Beginner");
        int[] blank = FirstBlank();
        // In note mode a colour click toggles a note instead of placing it: COLOR_2 notes colour 3
        // and COLOR_6 notes colour 7.
        string shown = Run("tap " + blank[0] + " " + blank[1], "click Notes", "click COLOR_2", "click COLOR_6");
        // Noted colours of the selected cell show as checked buttons.
        Assert.Contains("colour buttons (notes): COLOR_0=1, COLOR_1=2, COLOR_2=3 checked", shown);
        Assert.Contains("notes of the selected cell: 3 7", shown);
        Assert.Equal("[.  ", Cell(shown, blank[0], blank[1]));

        // Clicking a noted colour again removes that note.
        shown = Run("click COLOR_2");
        Assert.Contains("notes of the selected cell: 7", shown);
        // The eraser in note mode clears all notes of the cell, so no button stays checked.
        shown = Run("click COLOR_9");
        Assert.DoesNotContain("notes of the selected cell", shown);
        Assert.DoesNotContain("checked", shown);

        // COLOR_4 notes colour 5, and leaving note mode keeps the note.
        shown = Run("click COLOR_4", "click Notes");
        Assert.Contains("colour buttons: COLOR_0=1", shown);
        Assert.DoesNotContain("checked", shown);
        // The third index of Notes is the colour itself, not the button number.
        Assert.True(Game.Notes[blank[0], blank[1], 5]);
    }

    [Fact]
    public void GameMenuSolvesRestartsAndStartsAnew()
    {
        // The main-menu header is kept to compare with the header after solving.
        string title = Header(Run("show"));
        Run("click Play", "click Hard");
        int[] blank = FirstBlank();
        // Colour 1 goes into the blank whether or not it is right, so Solve must overwrite a
        // placed cell.
        Run("tap " + blank[0] + " " + blank[1], "click COLOR_0");
        // "pick" chooses an entry from the named menu. Solve copies the solution into Matrix, ends
        // the game, and brings the header back to the main-menu text.
        string shown = Run("pick GameMenu Solve");
        Assert.Equal(Game.Save.Cast<int>(), Game.Matrix.Cast<int>());
        Assert.True(Game.GameFinished);
        Assert.Equal(title, Header(shown));

        // Restart drops every placed colour back to the givens and the game is no longer finished.
        Run("pick GameMenu Restart");
        Assert.Equal(Game.Mask.Cast<int>(), Game.Matrix.Cast<int>());
        Assert.False(Game.GameFinished);

        int[,] mask = (int[,])Game.Mask.Clone();
        // New Game keeps the level, sets the state to NEW, and brings a different puzzle.
        Run("pick GameMenu New Game");
        Assert.Equal(NEW_GAME_STATES.NEW, GamePlay.control.NewGameState);
        Assert.Equal(LEVEL.Hard, GamePlay.control.GameLevel);
        Assert.NotEqual(mask.Cast<int>(), Game.Mask.Cast<int>());
    }

    [Fact]
    public void FinishingAGameShowsTheWinnerAndKeepsTheScore()
    {
        // Waiting three seconds gives the game a nonzero playing time.
        Run("click Play", "click Beginner", "wait 3");
        Solve();
        string shown = Run("show");
        Assert.Contains("dialog WINNER", shown);
        float time = GamePlay.control.PlayingTime;
        string clock = Clock(time);
        // On the first win at a level, best time and this game's time are both the clock text of
        // PlayingTime.
        Assert.Contains("BestTime: " + clock, shown);
        Assert.Contains("YourTime: " + clock, shown);
        Assert.Contains("YourLevel: Beginner", shown);

        Restart();
        // scoreData[0] is the Beginner level; the win and its time survive Restart.
        Assert.Equal(1, GamePlay.control.MyScore.scoreData[0].finishedGames);
        Assert.Equal(time, GamePlay.control.MyScore.scoreData[0].bestTime);

        Run("click Play", "click Beginner");
        Solve();
        // WinnerRestart closes the dialog and resets the board, and the second win has already
        // been counted.
        shown = Run("click WinnerRestart");
        Assert.Contains("dialog NONE", shown);
        Assert.Equal(Game.Mask.Cast<int>(), Game.Matrix.Cast<int>());
        Assert.Equal(2, GamePlay.control.MyScore.scoreData[0].finishedGames);
        Run("click NewGame");
        Solve();
        // WinnerNewGame starts a new game at the same level.
        Run("click WinnerNewGame");
        Assert.Equal(NEW_GAME_STATES.NEW, GamePlay.control.NewGameState);
    }

    [Fact]
    public void HeaderShowsTheClockAndTheScreen()
    {
        // The header clock shows playing time as mm:ss, here after five seconds of waiting.
        Assert.Contains("header: 00:05", Run("click Play", "click Expert", "wait 5"));
        Assert.Contains("Status: Expert / Select a blank space", Run("show"));
        Assert.Contains("header: Stats", Run("click Back", "click Stats"));
        Assert.Contains("header: Select Level", Run("click Back", "click Play"));

        // A standalone UILabel with a GameTimeLabel shows the time with hours.
        GamePlay.control.PlayingTime = 3725f;
        GameObject clock = new GameObject("Clock");
        UILabel label = clock.AddComponent<UILabel>();
        clock.AddComponent<GameTimeLabel>();
        Run("click Expert");
        // The header's label script is switched off, so the assert reads the time only through the
        // new label.
        scene.Header.GetComponentsInChildren<HeaderLabelScript>()[0].enabled = false;
        // PlayingTime is set again after the game starts so the frame begins from 3725 s, which is
        // 1 h 2 min 5 s, and the half-second frame adds 0.5.
        GamePlay.control.PlayingTime = 3725f;
        Engine.Frame(0.5f);
        Assert.Equal("01:02:05", label.text);
        Assert.Equal(3725.5f, GamePlay.control.PlayingTime, 2);
    }

    [Fact]
    public void BackClosesDialogsAsksToExitAndSavesTheGame()
    {
        // Escape on the main menu opens the exit dialog and a second Escape closes it; the Back
        // button opens it too.
        Assert.Contains("dialog EXIT", Run("key Escape"));
        Assert.Contains("dialog NONE", Run("key Escape"));
        Assert.Contains("dialog EXIT", Run("click Back"));
        Run("click ExitBack", "click Play", "click Beginner");
        int[] blank = FirstBlank();
        Run("tap " + blank[0] + " " + blank[1], "click COLOR_0");
        // Leaving a game with a placed colour goes back to the menu and writes the save file.
        Assert.Contains("screen MANIN_MENU", Run("click Back"));
        Assert.True(File.Exists(GamePlay.control.FileToSavePath));
    }

    [Fact]
    public void ResumesTheSavedGame()
    {
        // The two-second wait gives the saved game a positive playing time.
        Run("click Play", "click Hard", "wait 2");
        int[] blank = FirstBlank();
        // This places colour 4, then notes colour 2 in the same cell.
        Run("tap " + blank[0] + " " + blank[1], "click COLOR_3", "click Notes", "click COLOR_1");
        int[,] board = (int[,])Game.Matrix.Clone();
        Run("click Back");
        float time = GamePlay.control.PlayingTime;

        Restart();
        // After Restart the saved game makes Play ask to resume.
        Assert.Contains("dialog RESUME", Run("click Play"));
        // ResumeNewGame leads to level select, where a Resume button is added to the levels.
        Assert.Contains("buttons: Back, Beginner, Moderate, Hard, Expert, Resume", Run("click ResumeNewGame"));
        Assert.Contains("dialog RESUME", Run("click Back", "click Play"));
        string shown = Run("click ResumeGame");
        Assert.Contains("screen GAME, dialog NONE", shown);
        Assert.Contains("Status: Hard / Done", shown);
        Assert.Equal(LEVEL.Hard, GamePlay.control.GameLevel);
        Assert.Equal(board.Cast<int>(), Game.Matrix.Cast<int>());
        Assert.True(Game.Notes[blank[0], blank[1], 2]);
        // Playing time comes back within one second of the time saved.
        Assert.InRange(GamePlay.control.PlayingTime, time, time + 1f);

        Run("pick GameMenu Solve");
        // Loading the save after a solve and then erasing a cell must not bring up any dialog.
        GamePlay.control.loadSavedGame();
        Assert.Contains("dialog NONE", Run("tap " + blank[0] + " " + blank[1], "click COLOR_9"));
    }

    [Fact]
    public void StatsShowFourLevelsKeptAcrossRuns()
    {
        // Stats has one panel per level, PANEL_0 for Beginner through PANEL_3 for Expert; a level
        // with no win shows "--:--".
        string shown = Run("click Stats");
        Assert.Contains("PANEL_0.Title: Beginner", shown);
        Assert.Contains("PANEL_3.Title: Expert", shown);
        Assert.Contains("PANEL_1.BestTime: --:--", shown);
        Assert.Contains("PANEL_1.Wins: 0", shown);
        // The four panels must sit at four different positions.
        Assert.Equal(4, Enumerable.Range(0, 4).Select(i => scene.ScoreGrid.transform.GetChild(i).position).Distinct().Count());

        Run("click Back", "click Play", "click Moderate");
        Solve();
        float time = GamePlay.control.PlayingTime;
        Restart();
        shown = Run("click Stats");
        string clock = Clock(time);
        // After Restart the Moderate win shows in PANEL_1 as best and last time, and Beginner
        // stays at zero wins.
        Assert.Contains("PANEL_1.BestTime: " + clock, shown);
        Assert.Contains("PANEL_1.LastGame: " + clock, shown);
        Assert.Contains("PANEL_1.Wins: 1", shown);
        Assert.Contains("PANEL_0.Wins: 0", shown);
    }

    [Fact]
    public void RatePromptComesOnceItsTimeHasCome()
    {
        // At first the rate prompt is set more than a day ahead, so returning from Help shows
        // nothing.
        Assert.True(GamePlay.control.MyScore.askForRate > DateTime.Now.AddDays(1));
        Assert.Contains("dialog NONE", Run("click Help", "click Back"));

        // A rate date in the past makes the next return from Help show the rate dialog, and Later
        // pushes the date over a day out.
        GamePlay.control.MyScore.askForRate = DateTime.Now.AddMinutes(-1);
        Assert.Contains("dialog RATE", Run("click Help", "click Back"));
        Assert.Contains("dialog NONE", Run("click Later"));
        Assert.True(GamePlay.control.MyScore.askForRate > DateTime.Now.AddDays(1));

        GamePlay.control.MyScore.askForRate = DateTime.Now.AddMinutes(-1);
        // Rate opens the store page and sets the date to DateTime.MaxValue, which stays after
        // Restart, so the prompt never comes again; Never does the same.
        Run("click Help", "click Back", "click Rate");
        Assert.Contains("OpenURL: market://details?id=", log.ToString());
        Assert.Equal(DateTime.MaxValue, GamePlay.control.MyScore.askForRate);
        Restart();
        Assert.Equal(DateTime.MaxValue, GamePlay.control.MyScore.askForRate);

        GamePlay.control.MyScore.askForRate = DateTime.Now.AddMinutes(-1);
        Run("click Help", "click Back", "click Never");
        Assert.Equal(DateTime.MaxValue, GamePlay.control.MyScore.askForRate);
    }

    [Fact]
    public void ExitDialogQuitsOrCloses()
    {
        Assert.Contains("dialog NONE", Run("click Back", "click ExitBack"));
        Run("click Back", "click Exit");
        // Exit quits, and the scene records the quit.
        Assert.True(scene.Quit);

        Restart();
        GameObject popup = new GameObject("Popup");
        popup.SetActive(false);
        // An AndroidInputScript with a given popup toggles it on each Escape.
        new GameObject("Input").AddComponent<AndroidInputScript>().exitPopUp = popup;
        Run("key Escape");
        Assert.True(popup.activeSelf);
        Run("key Escape");
        Assert.False(popup.activeSelf);
    }

    [Fact]
    public void InterstitialWaitsAndFallsBackToAppLovin()
    {
        // The interstitial is preloaded at start, but leaving a game shows none before nextShowIn
        // has passed.
        Assert.Contains("AppLovin: preload interstitial", log.ToString());
        Run("click Play", "click Beginner");
        Assert.Contains("AppLovin: hide banner", log.ToString());
        Run("click Back");
        Assert.DoesNotContain("AppLovin: show interstitial", log.ToString());

        // nextShowIn is private, so reflection moves it into the past.
        FieldInfo next = typeof(AdsInterstial).GetField("nextShowIn", BindingFlags.Instance | BindingFlags.NonPublic);
        next.SetValue(AdsInterstial.instance, DateTime.Now.AddSeconds(-1));
        Run("click Stats", "click Back");
        Assert.Contains("AppLovin: show interstitial", log.ToString());
        // The log is cleared so the second check sees only new lines.
        log.GetStringBuilder().Clear();
        Run("click Stats", "click Back");
        Assert.Contains("ADS: show later", log.ToString());
        Assert.DoesNotContain("AppLovin: show interstitial", log.ToString());
        // Showing an ad pushes nextShowIn more than 55 s ahead, so the next try within that time
        // is only logged as "show later".
        Assert.True((DateTime)next.GetValue(AdsInterstial.instance) > DateTime.Now.AddSeconds(55));
    }

    [Fact]
    public void LanguagePickerSetsTheLanguage()
    {
        string shown = Run("click Language");
        // The list shows the current language, then the choices in parentheses.
        Assert.Contains("LanguageList: English (English, Deutsch)", shown);
        Run("pick LanguageList Deutsch");
        Assert.Equal("Deutsch", Localization.instance.currentLanguage);
    }

    [Fact]
    public void ButtonsGreyOutActivateAndTakeKeys()
    {
        Run("click Play", "click Beginner");
        // The first colour button's background sprite takes CUBE_COLORS[1], turns grey once the
        // game is solved, and gets its colour back on restart.
        UISprite background = scene.Colors.transform.GetChild(0).GetChild(0).gameObject.GetComponent<UISprite>();
        Assert.Equal(GamePlay.control.CUBE_COLORS[1], background.color);
        Run("pick GameMenu Solve");
        Assert.Equal(Color.grey, background.color);
        Run("pick GameMenu Restart");
        Assert.Equal(GamePlay.control.CUBE_COLORS[1], background.color);

        Assert.Equal(10, Enumerable.Range(0, 10).Select(i => scene.Colors.transform.GetChild(i).position).Distinct().Count());
        // The ten buttons sit at distinct positions, and Return on the main menu acts like Play.
        Assert.Contains("screen SELECT_LEVEL", Run("click Back", "key Return"));
    }
}
