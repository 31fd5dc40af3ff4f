/// <summary>
/// A role's trial state, kept in its saved beTry (an ObscuredInt, 0 before any trial). PanelTryUseRole
/// offers the trial only while beTry is CanTry, then counts beTry up past it.
/// </summary>
public static class TryState
{
    public const int CanTry = 0;//还可以试用
}
