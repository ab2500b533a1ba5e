/// <summary>
/// Holds a global developer flag, alwaysWin, which starts out true.
/// </summary>
public static class DEVELOPER_OPTIONS
{
    public static bool alwaysWin = true;

}
