/*
 * Builds the game's object tree by hand, runs it frame by frame and drives it from typed commands,
 * returning a plain-text picture of the screen after each command. Build creates every root
 * inactive, wires the scripts' fields and then activates the roots in the order they were created,
 * so no Awake runs on a half-wired object. Run parses a command, finds its target among the
 * visible objects, sends it the messages that a touch or a key would produce, and for most
 * commands lets about 18 frames pass through Advance before printing. Show and its helpers walk
 * the same tree from roots. Visible and Clickable decide what counts as on screen and what may
 * take input while a dialog is open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine's part of loading the game's scene: builds the objects with their scripts and
/// wired fields, runs the frames, carries out typed commands and prints what the screen shows.
/// </summary>
public class Scene
{
    /// <summary>
    /// Printed after an unknown command. It lists the words that Run's switch accepts.
    /// </summary>
    public const string Commands = "commands: click NAME | tap ROW COL | key NAME | pick NAME ITEM | wait SECONDS | show | quit";
    /// <summary>
    /// Every frame advances game time by 1/30 s. The 0.6 s that most commands wait is therefore
    /// about 18 frames.
    /// </summary>
    const float FrameTime = 1f / 30f;

    readonly bool realTime;
    /// <summary>
    /// Only objects made without a parent go here. They are activated, walked by All and printed in
    /// this order, which is the order Build creates them.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();
    /// <summary>
    /// Build wires these so that Show, Clickable and the tap command can reach the header, the
    /// board, the colour buttons, the dialogs and the background without searching.
    /// </summary>
    public GameObject Header, MenuPanel1, MenuPanel2, ScoreGrid, Board, Colors, GameMenu, Dialogs, Background;
    /// <summary>
    /// Set by the quit command, or once Application.hasQuit turns true during Advance. It stops any
    /// Advance loop still running.
    /// </summary>
    public bool Quit;

    /// <summary>
    /// A fresh start: the engine is reset, files go to dataPath, and the scene runs its first
    /// frame. Frames run in real time only when realTime is set.
    /// </summary>
    public Scene(string dataPath, bool realTime)
    {
        this.realTime = realTime;
        // Comes before Build because every GameObject constructor adds itself to Engine.objects.
        Engine.Reset();
        Directory.CreateDirectory(dataPath);
        // Must be set before Build activates the roots, because GamePlay.Awake reads score.dat
        // from this path.
        Application.persistentDataPath = dataPath;
        Build();
        // Runs one frame so the first Show already reflects the scene after its first frame.
        Advance(FrameTime);
    }

    /// <summary>
    /// A root starts inactive, so AddComponent on it or on any child does not wake the new script.
    /// Awake waits until Build's final loop. A child only takes the given active flag, and stays
    /// dormant while its root is inactive.
    /// </summary>
    GameObject Obj(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent == null)
        {
            go.SetActive(false);
            roots.Add(go);
        }
        else
        {
            go.transform.parent = parent.transform;
            go.SetActive(active);
        }
        return go;
    }

    /// <summary>
    /// The collider is what the click command and Show's button list look for. An object without
    /// one can never be clicked.
    /// </summary>
    GameObject Button(string name, GameObject parent, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<UISprite>();
        go.AddComponent<Collider>();
        return go;
    }

    UILabel Label(string name, GameObject parent, string text)
    {
        UILabel label = Obj(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Every screen is a root with a GUIPanelListener. Only the main menu starts with mIsActive
    /// true. Visible hides everything under a listener whose mIsActive is false, even though the
    /// screen object itself stays active.
    /// </summary>
    GameObject Screen(string name, GUI_SCREENS screen)
    {
        GameObject go = Obj(name, null);
        go.AddComponent<UIPanel>();
        go.AddComponent<Animation>();
        GUIPanelListener listener = go.AddComponent<GUIPanelListener>();
        listener.mThisScreen = screen;
        listener.mIsActive = screen == GUI_SCREENS.MANIN_MENU;
        return go;
    }

    /// <summary>
    /// A prefab is not added to roots, so Find and Show never see it. Because isPrefab makes its
    /// whole subtree inactive in hierarchy, none of its scripts wake. Only copies made from it by
    /// scripts run.
    /// </summary>
    GameObject Prefab(string name)
    {
        GameObject go = new GameObject(name);
        go.isPrefab = true;
        return go;
    }

    void Build()
    {
        // The listeners come first, so that their Start registers before the controller's
        // scripts broadcast.
        Header = Obj("Header", null);
        // The holder's three button fields are filled over the course of Build. buttonSettings is
        // filled last, with GameMenu. Show reads all three for the header line.
        BackButtonHolder holder = Header.AddComponent<BackButtonHolder>();
        Label("HeaderLabel", Header, "").gameObject.AddComponent<HeaderLabelScript>();
        GameObject back = Button("Back", Header);
        back.AddComponent<ButtonGoBack>();
        holder.buttonBack = back.GetComponent<UISprite>();
        // Show reports Back as shown only while this alpha is above 0, so the header starts with
        // Back hidden.
        holder.buttonBack.alpha = 0f;
        holder.buttonHelp = Button("Help", Header);
        holder.buttonHelp.AddComponent<ButtonChangeGUI>().newScreen = GUI_SCREENS.HELP;

        GameObject menu = Screen("MainMenuScreen", GUI_SCREENS.MANIN_MENU);
        menu.AddComponent<ShowAds>();
        MenuPanel1 = Obj("MenuPanel1", menu);
        MenuPanel1.AddComponent<Animation>();
        MenuPanel2 = Obj("MenuPanel2", menu);
        MenuPanel2.AddComponent<Animation>();
        GameObject play = Button("Play", MenuPanel1);
        PlayButton playButton = play.AddComponent<PlayButton>();
        playButton.mPanelMenu1 = MenuPanel1;
        playButton.mPanelMenu2 = MenuPanel2;
        play.AddComponent<ButtonChangeGUI>().newScreen = GUI_SCREENS.SELECT_LEVEL;
        // This makes the command "key Return" reach Play without a click.
        play.AddComponent<UIButtonKeyBinding>().keyCode = KeyCode.Return;
        Button("Stats", MenuPanel1).AddComponent<ButtonChangeGUI>().newScreen = GUI_SCREENS.SCORE_TABLE;
        Button("MoreApps", MenuPanel1).AddComponent<MoreAppsButton>();
        // Starts inactive and is switched by the Language button's UIButtonActivate. Until then
        // Find cannot return it.
        GameObject languages = Button("LanguageList", MenuPanel2, false);
        languages.AddComponent<LanguageSelection>();
        Localization localization = languages.AddComponent<Localization>();
        localization.languages = new[] { new TextAsset("English"), new TextAsset("Deutsch") };
        localization.currentLanguage = "English";
        Button("Language", MenuPanel2).AddComponent<UIButtonActivate>().target = languages;

        GameObject levels = Screen("SelectLevelScreen", GUI_SCREENS.SELECT_LEVEL);
        // There is one StartGameButton per LEVEL value, named after the enum name, so for example
        // "click Beginner" starts that level.
        foreach (LEVEL level in Enum.GetValues(typeof(LEVEL)))
            Button(level.ToString(), levels).AddComponent<StartGameButton>().mLevel = level;
        GameObject resumeHolder = Obj("ResumeHolder", levels);
        // Starts inactive and is referenced by the holder's HolderResumeGameButton.
        GameObject resume = Button("Resume", resumeHolder, false);
        resume.AddComponent<ResumeGameButton>();
        resumeHolder.AddComponent<HolderResumeGameButton>().resumeButton = resume;

        GameObject stats = Screen("StatsScreen", GUI_SCREENS.SCORE_TABLE);
        ScoreGrid = Obj("ScoreGrid", stats);
        ScoreGrid.AddComponent<UIGrid>().maxPerLine = 2;
        // The score panel is a prefab. ScoreTableCreator receives it as a template and never as a
        // live object.
        ScoreGrid.AddComponent<ScoreTableCreator>().panel = ScorePanel();

        Label("HelpText", Screen("HelpScreen", GUI_SCREENS.HELP),
            "Fill every row, column and 3x3 group with the nine colours, each once.");

        GameObject game = Screen("GameScreen", GUI_SCREENS.GAME);
        Board = Obj("Board", game);
        SudokuGenerator generator = Board.AddComponent<SudokuGenerator>();
        // Tap and ShowBoard expect the generator to fill Board with exactly 81 children in
        // row-major order. Cell row 2, column 3 is child 2 * 9 + 3 = 21.
        generator.sudokuSquare = Cell();
        generator.parentSudokuSquare = Board;
        Colors = Obj("Colors", game);
        Colors.AddComponent<UIGrid>().maxPerLine = 5;
        // ColorButton returns a prefab, and the Colors grid lays out its copies five to a line.
        Colors.AddComponent<PanelGridHolder>().button = ColorButton();
        Button("Notes", game).AddComponent<ButtonChangeNodeMode>().panelObject = Colors;
        // Starts inactive. Because it is also holder.buttonSettings, the header line reports
        // whether it is shown.
        GameMenu = Button("GameMenu", game, false);
        UIPopupList gameMenu = GameMenu.AddComponent<UIPopupList>();
        // These strings are exactly what "pick GameMenu ITEM" must match, spaces included.
        gameMenu.items.AddRange(new[] { "New Game", "Solve", "Restart" });
        gameMenu.eventReceiver = GameMenu;
        GameMenu.AddComponent<PopUpMenu>().textUnderMenu = Label("MenuLabel", GameMenu, "Menu").gameObject;
        holder.buttonSettings = GameMenu;
        Label("Status", game, "").gameObject.AddComponent<GameStatusLabel>();
        Button("NewGame", game).AddComponent<RestartGame>();

        // A root of its own, because Show reads this UIPanel's alpha for the header line.
        Background = Obj("Background", null);
        Background.AddComponent<UIPanel>();
        Background.AddComponent<PanelAnimations>();

        // Clickable treats everything at or under this root as part of a dialog. That makes it the
        // only input target while GUIHelper.control.ActiveDialog is not NONE.
        Dialogs = Obj("Dialogs", null);
        DialogHolderScript dialogs = Dialogs.AddComponent<DialogHolderScript>();
        dialogs.exitDialog = Obj("ExitDialog", Dialogs, false);
        Label("ExitText", dialogs.exitDialog, "Do you want to quit?");
        Button("Exit", dialogs.exitDialog).AddComponent<ExitButtons>().buttonType = ExitButtons.BUTTON_TYPE.BUTTON_EXIT;
        Button("ExitBack", dialogs.exitDialog).AddComponent<ExitButtons>().buttonType = ExitButtons.BUTTON_TYPE.BUTTON_BACK;
        dialogs.rateDialog = Obj("RateDialog", Dialogs, false);
        Label("RateText", dialogs.rateDialog, "Do you like the game? Please rate it.");
        // One button per RateButtons.BUTTON_TYPE. BUTTON_RATE is named Rate, BUTTON_LATER is named
        // Later, and every other value is named Never.
        foreach (RateButtons.BUTTON_TYPE type in Enum.GetValues(typeof(RateButtons.BUTTON_TYPE)))
            Button(type == RateButtons.BUTTON_TYPE.BUTTON_RATE ? "Rate" : type == RateButtons.BUTTON_TYPE.BUTTON_LATER ? "Later" : "Never",
                dialogs.rateDialog).AddComponent<RateButtons>().buttonType = type;
        dialogs.winnerDialog = Obj("WinnerDialog", Dialogs, false);
        Label("WinnerText", dialogs.winnerDialog, "You won!");
        Label("BestTime", dialogs.winnerDialog, "").gameObject.AddComponent<WinnerDialogLables>().labelType = WinnerDialogLables.LABLE_TYPE.LABEL_BEST_SCORE;
        Label("YourTime", dialogs.winnerDialog, "").gameObject.AddComponent<WinnerDialogLables>().labelType = WinnerDialogLables.LABLE_TYPE.LABEL_YOUR_SCORE;
        Label("YourLevel", dialogs.winnerDialog, "").gameObject.AddComponent<WinnerDialogLables>().labelType = WinnerDialogLables.LABLE_TYPE.LABEL_YOUR_LEVEL;
        Button("WinnerRestart", dialogs.winnerDialog).AddComponent<ButtonWinnerRestart>().action = ButtonWinnerRestart.ACTION.RESTART;
        Button("WinnerNewGame", dialogs.winnerDialog).AddComponent<ButtonWinnerRestart>().action = ButtonWinnerRestart.ACTION.NEW_GAME;
        dialogs.resumeDialog = Obj("ResumeDialog", Dialogs, false);
        Label("ResumeText", dialogs.resumeDialog, "Continue the saved game?");
        GameObject resumeGame = Button("ResumeGame", dialogs.resumeDialog);
        resumeGame.AddComponent<ResumeGameButton>();
        // A click reaches every script on the object in the order they were added. One click
        // therefore runs ResumeGameButton first and then closes the dialog through ExitButtons.
        resumeGame.AddComponent<ExitButtons>().buttonType = ExitButtons.BUTTON_TYPE.BUTTON_BACK;
        GameObject resumeNew = Button("ResumeNewGame", dialogs.resumeDialog);
        ButtonChangeGUI toLevels = resumeNew.AddComponent<ButtonChangeGUI>();
        toLevels.newScreen = GUI_SCREENS.SELECT_LEVEL;
        // A second ButtonChangeGUI target, which differs from Play's only in ignoreSavedGame.
        toLevels.ignoreSavedGame = true;
        resumeNew.AddComponent<ExitButtons>().buttonType = ExitButtons.BUTTON_TYPE.BUTTON_BACK;

        // Created last, so its scripts wake after every other root's. Show and Clickable read
        // GUIHelper.control and GamePlay.control.
        GameObject controller = Obj("Controller", null);
        controller.AddComponent<GUIHelper>();
        controller.AddComponent<GamePlay>();
        controller.AddComponent<AdsInterstial>();
        controller.AddComponent<RateDialogChecker>();
        controller.AddComponent<iAdHelper>();

        // As a scene loads: every field is set before the first Awake.
        foreach (GameObject root in roots) root.SetActive(true);
    }

    /// <summary>
    /// Each part gets a UISprite because ShowBoard reads the tile's colour and sprite name, the
    /// border's colour and each note's alpha from these sprites.
    /// </summary>
    GameObject Cell()
    {
        GameObject cell = Prefab("Cell");
        cell.AddComponent<Collider>();
        NewSudokuCube cube = cell.AddComponent<NewSudokuCube>();
        cube.gameObjectTile = Obj("Tile", cell);
        cube.gameObjectBorder = Obj("Border", cell);
        cube.gameObjectSecondBorder = Obj("Border2", cell);
        cube.gameObjectAlert = Obj("Alert", cell);
        cube.smallNotes = new GameObject[9];
        // The notes are named Note1 to Note9. smallNotes[i] stands for note i + 1, as ShowBoard
        // prints it.
        for (int i = 0; i < 9; i++) cube.smallNotes[i] = Obj("Note" + (i + 1), cell);
        foreach (GameObject part in new[] { cube.gameObjectTile, cube.gameObjectBorder, cube.gameObjectSecondBorder, cube.gameObjectAlert }.Concat(cube.smallNotes))
            part.AddComponent<UISprite>();
        // ShowBoard marks a cell as given with '*' exactly when its tile's spriteName equals this
        // value.
        cube.spriteNameMaskTrue = "tile_given";
        cube.spriteNameMaskFalse = "tile";
        return cell;
    }

    GameObject ColorButton()
    {
        GameObject button = Prefab("ColorButton");
        // The background child is both the button's tween target and the selector's background.
        // ShowBoard detects note mode when that sprite becomes checkboxModeSprite.
        GameObject background = Obj("Background", button);
        background.AddComponent<UISprite>().spriteName = "button";
        button.AddComponent<UIButton>().tweenTarget = background;
        button.AddComponent<UICheckbox>();
        button.AddComponent<Collider>();
        ColorSelector selector = button.AddComponent<ColorSelector>();
        selector.backgroundSpriteObject = background;
        selector.buttonModeSprite = "button";
        selector.checkboxModeSprite = "checkbox";
        selector.deleteSprite = "delete";
        return button;
    }

    GameObject ScorePanel()
    {
        GameObject panel = Prefab("ScorePanel");
        // Show prefixes any label whose parent has a ScoreTableHolder with the parent's name.
        // Labels of several panels copied from this prefab are therefore told apart in the output.
        ScoreTableHolder holder = panel.AddComponent<ScoreTableHolder>();
        holder.LabelTitle = Label("Title", panel, "").gameObject;
        holder.LabelBestTime = Label("BestTime", panel, "").gameObject;
        holder.LabelLastGame = Label("LastGame", panel, "").gameObject;
        holder.LabelLastWins = Label("Wins", panel, "").gameObject;
        return panel;
    }

    /// <summary>Runs frames for that many seconds of game time, in real time where asked.</summary>
    public void Advance(float seconds)
    {
        // Runs whole frames of FrameTime while t < seconds. A duration shorter than one frame
        // still runs one frame, and zero runs none. Floating-point steps can add or drop a frame
        // at the end.
        for (float t = 0; t < seconds && !Quit; t += FrameTime)
        {
            Engine.Frame(FrameTime);
            // Sleeps 33 ms, because the cast truncates 33.3 ms.
            if (realTime) System.Threading.Thread.Sleep((int)(FrameTime * 1000));
            // Once the game has quit, Quit stays true and later Advance calls run no frames.
            Quit |= Application.hasQuit;
        }
    }

    /// <summary>Carries out one typed command and returns what the screen then shows, or an error.</summary>
    public string Run(string line)
    {
        // A null separator array splits on any whitespace. Empty entries from repeated spaces are
        // dropped.
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // A blank line prints nothing, not even the screen.
        if (words.Length == 0) return "";
        string error = null;
        switch (words[0])
        {
            case "click":
                // Exactly one name is accepted. Extra words make the target null, and the error
                // then repeats them.
                GameObject target = words.Length == 2 ? Find(words[1]) : null;
                // A click needs a present, enabled collider and an object that is clickable, which
                // includes not being blocked by an open dialog.
                if (target == null || !target.collider || !target.collider.enabled || !Clickable(target))
                {
                    error = "nothing to click named " + string.Join(" ", words.Skip(1));
                    break;
                }
                // Press, release, then click: the same sequence a tap would give.
                // DontRequireReceiver keeps objects without a handler from logging.
                target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                Advance(0.6f);
                break;
            case "tap":
                int row, col;
                // Rows and columns count from 0, so "tap 0 0" is the top-left cell and "tap 8 8"
                // the bottom-right one.
                if (words.Length != 3 || !int.TryParse(words[1], out row) || !int.TryParse(words[2], out col) || row < 0 || row > 8 || col < 0 || col > 8)
                    error = "usage: tap ROW COL, each 0 to 8";
                else if (Board.transform.childCount < 81 || !Clickable(Board.transform.GetChild(row * 9 + col).gameObject))
                    error = "the board is not shown";
                else
                {
                    Board.transform.GetChild(row * 9 + col).gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                    Advance(0.6f);
                }
                break;
            case "key":
                KeyCode key;
                // The key name is matched without regard to case, so "return" and "Return" both
                // work. None is refused.
                if (words.Length != 2 || !Enum.TryParse(words[1], true, out key) || key == KeyCode.None)
                {
                    error = "unknown key; keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode)).Skip(1));
                    break;
                }
                // The key is held down for exactly one frame and then released, so anything
                // polling the key sees one press.
                Engine.SetKey(key, true);
                Engine.Frame(FrameTime);
                Engine.SetKey(key, false);
                Advance(0.6f);
                break;
            case "pick":
                GameObject listObject = words.Length >= 3 ? Find(words[1]) : null;
                UIPopupList list = listObject != null && Clickable(listObject) ? listObject.GetComponent<UIPopupList>() : null;
                // All remaining words form the item, so "pick GameMenu New Game" selects "New
                // Game".
                string item = string.Join(" ", words.Skip(2));
                if (list == null) error = "no list named " + (words.Length > 1 ? words[1] : "");
                else if (!list.items.Contains(item)) error = "no item " + item + "; items: " + string.Join(", ", list.items);
                else
                {
                    // The list is clicked before its selection is set, as it would be when opened
                    // and chosen from.
                    listObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    list.selection = item;
                    Advance(0.6f);
                }
                break;
            case "wait":
                float seconds;
                // Parsed in the invariant culture, so "0.5" works under any locale. Negative
                // durations are refused.
                if (words.Length != 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    error = "usage: wait SECONDS";
                else Advance(seconds);
                break;
            case "show":
                // Does nothing here. The screen is printed by the return below.
                break;
            case "quit":
                Quit = true;
                // Returns before Show, so quitting prints nothing.
                return "";
            default:
                error = "unknown command " + words[0] + "; " + Commands;
                break;
        }
        // The newline makes an error end the way Show's last AppendLine does.
        return error != null ? error + "\n" : Show();
    }

    /// <summary>
    /// Depth-first in pre-order: a parent comes before its children, and children come in index
    /// order. This order decides which object Find returns first and the order of Show's lines.
    /// </summary>
    IEnumerable<GameObject> All(GameObject root)
    {
        yield return root;
        for (int i = 0; i < root.transform.childCount; i++)
            foreach (GameObject go in All(root.transform.GetChild(i).gameObject)) yield return go;
    }

    /// <summary>
    /// Only objects reachable from roots through child links appear here. Prefabs and any
    /// parentless object made later are never listed.
    /// </summary>
    IEnumerable<GameObject> AllObjects { get { return roots.SelectMany(All); } }

    GameObject Find(string name)
    {
        // Names repeat, for example BestTime in the winner dialog and in each score panel. The
        // first visible match in traversal order wins.
        return AllObjects.FirstOrDefault(go => go.name == name && Visible(go));
    }

    /// <summary>Active, and not on a screen that is hidden.</summary>
    bool Visible(GameObject go)
    {
        // Also false for prefabs and their children, and for destroyed objects.
        if (!go.activeInHierarchy) return false;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            GUIPanelListener screen = t.gameObject.GetComponent<GUIPanelListener>();
            // Any ancestor screen that is not active hides the object, however deep it sits.
            if (screen != null && !screen.mIsActive) return false;
        }
        return true;
    }

    /// <summary>An open dialog takes all input.</summary>
    bool Clickable(GameObject go)
    {
        bool inDialog = false;
        // True when the object is Dialogs itself or lies anywhere beneath it.
        for (Transform t = go.transform; t != null; t = t.parent) inDialog |= t.gameObject == Dialogs;
        // The object must be visible, and it must be in a dialog exactly when a dialog is open.
        // With the winner dialog up, only its buttons qualify. With no dialog open, dialog buttons
        // are refused even when they are active.
        return Visible(go) && inDialog == (GUIHelper.control.ActiveDialog != GUI_DIALOGS.NONE);
    }

    static string OneLine(string text)
    {
        // For example, "a\r\n\r\nb" becomes "a / b", because empty pieces are dropped.
        return string.Join(" / ", text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>What the screen shows.</summary>
    public string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("== screen " + GUIHelper.control.ActiveScreen + ", dialog " + GUIHelper.control.ActiveDialog + " ==");
        BackButtonHolder holder = Header.GetComponent<BackButtonHolder>();
        // Child 0 is HeaderLabel because Build creates it first under Header. Back's state is read
        // from its alpha, Help's and GameMenu's from activeSelf.
        s.AppendLine("header: " + Header.transform.GetChild(0).gameObject.GetComponent<UILabel>().text
            + " | Back " + (holder.buttonBack.alpha > 0 ? "shown" : "hidden")
            + " | Help " + (holder.buttonHelp.activeSelf ? "shown" : "hidden")
            + " | GameMenu " + (holder.buttonSettings.activeSelf ? "shown" : "hidden")
            + " | background alpha " + Background.GetComponent<UIPanel>().alpha.ToString("0.00"));
        // Every visible object is checked for a label, a popup list and an animation, in traversal
        // order.
        foreach (GameObject go in AllObjects.Where(Visible))
        {
            UILabel label = go.GetComponent<UILabel>();
            // Header labels are left out because the header line already shows them. Empty labels
            // are skipped.
            if (label != null && go.transform.parent != Header.transform && label.text != "")
            {
                string owner = go.transform.parent.gameObject.GetComponent<ScoreTableHolder>() != null ? go.transform.parent.gameObject.name + "." : "";
                s.AppendLine(owner + go.name + ": " + OneLine(label.text));
            }
            UIPopupList list = go.GetComponent<UIPopupList>();
            if (list != null) s.AppendLine(go.name + ": " + list.selection + " (" + string.Join(", ", list.items) + ")");
            Animation animation = go.GetComponent<Animation>();
            // Screens' own animations are not printed. Other objects, such as the menu panels,
            // show the name of the last animation played.
            if (animation != null && go.GetComponent<GUIPanelListener>() == null && animation.lastPlayed != null)
                s.AppendLine(go.name + ": " + animation.lastPlayed);
        }
        // The board is printed only when its screen is shown and all 81 cells exist.
        if (Visible(Board) && Board.transform.childCount == 81) ShowBoard(s);
        // Cells and colour buttons are left out of the button list because ShowBoard reports them
        // in its own form.
        s.AppendLine("buttons: " + string.Join(", ", AllObjects.Where(go => go.collider && go.collider.enabled && Clickable(go)
            && go.transform.parent != Board.transform && go.transform.parent != Colors.transform).Select(go => go.name)));
        return s.ToString();
    }

    /// <summary>
    /// Each cell prints four characters: a selection marker, a colour digit, a given mark and a
    /// conflict mark. A "| " follows columns 2 and 5, and a dashed line follows rows 2 and 5.
    /// </summary>
    void ShowBoard(StringBuilder s)
    {
        s.AppendLine("board ([ selected, + marked, * given, ! conflict):");
        string notes = "";
        for (int row = 0; row < 9; row++)
        {
            for (int col = 0; col < 9; col++)
            {
                NewSudokuCube cube = Board.transform.GetChild(row * 9 + col).gameObject.GetComponent<NewSudokuCube>();
                UISprite tile = cube.gameObjectTile.GetComponent<UISprite>();
                Color border = cube.gameObjectBorder.GetComponent<UISprite>().color;
                // Array.IndexOf matches colours exactly. A tile showing CUBE_COLORS[4] prints '4',
                // white prints '.', and any colour not in the table gives -1 and prints '?'.
                int colour = Array.IndexOf(GamePlay.control.CUBE_COLORS, tile.color);
                // A white border means selected and prints '['. Any other border with alpha above
                // 0 prints '+'. An invisible border prints a space.
                s.Append(border.Equals(Color.white) ? '[' : border.a > 0 ? '+' : ' ');
                s.Append(colour > 0 ? (char)('0' + colour) : colour == 0 ? '.' : '?');
                s.Append(tile.spriteName == cube.spriteNameMaskTrue ? '*' : ' ');
                s.Append(cube.gameObjectAlert.activeSelf ? '!' : ' ');
                // Notes are collected from every cell with a white border. More than one such cell
                // would merge their notes into one line.
                if (border.Equals(Color.white))
                {
                    for (int i = 0; i < 9; i++)
                        if (cube.smallNotes[i].GetComponent<UISprite>().color.a > 0) notes += " " + (i + 1);
                }
                if (col == 2 || col == 5) s.Append("| ");
            }
            s.AppendLine();
            if (row == 2 || row == 5) s.AppendLine(new string('-', 42));
        }
        if (notes != "") s.AppendLine("notes of the selected cell:" + notes);
        List<string> buttons = new List<string>();
        bool noteMode = false;
        for (int i = 0; i < Colors.transform.childCount; i++)
        {
            GameObject button = Colors.transform.GetChild(i).gameObject;
            ColorSelector selector = button.GetComponent<ColorSelector>();
            // Note mode is reported if any colour button's background shows the checkbox sprite.
            noteMode |= selector.backgroundSpriteObject.GetComponent<UISprite>().spriteName == selector.checkboxModeSprite;
            // myColor 0 is shown as delete. "off" means the UIButton is disabled, and "checked"
            // reflects the UICheckbox.
            buttons.Add(button.name + "=" + (selector.myColor == 0 ? "delete" : selector.myColor.ToString())
                + (button.GetComponent<UIButton>().isEnabled ? "" : " off")
                + (button.GetComponent<UICheckbox>().isChecked ? " checked" : ""));
        }
        s.AppendLine("colour buttons" + (noteMode ? " (notes)" : "") + ": " + string.Join(", ", buttons));
    }
}
