/// <summary>
/// Event names for Messenger; listeners and senders match on these string keys.
/// </summary>
public static class MESSAGES
{
    public static string GUI_CHANGED = "GUI_CHANGED";
    public static string GUI_DIALOG_CHANGED = "GUI_DIALOG_CHANGED";
    public static string GAME_STATE_CHANGED = "GAME_STATE_CHANGED";
    public static string REFRESH_GAME = "REFRESH_GAME";
}
