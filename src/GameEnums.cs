/// <summary>
/// Enums naming dialogs, screens, difficulty levels and new-game modes; LEVEL starts at 1, so code
/// that indexes by level subtracts one.
/// </summary>
public enum GUI_DIALOGS {
    NONE = 0,
    EXIT = 1,
    RATE = 2,
    WINNER = 3,
    IN_APP_PURCHASE = 4,
    RESUME = 5,
}

public enum GUI_SCREENS {
    MANIN_MENU = 0,
    SELECT_LEVEL = 1,
    SCORE_TABLE = 2,
    HELP = 3,
    GAME = 4,
}

public enum LEVEL {
    Beginner = 1,
    Moderate = 2,
    Hard = 3,
    Expert = 4,
}

public enum NEW_GAME_STATES {
    NEW = 0,
    CLEAN = 1,
    SOLVE = 2,
    LOAD = 3,
}
