/*
 * Integer panel identifiers from none to select-player.
 */
using UnityEngine;

public class UiPanelID
{

    public const int Panel_NONE = 0;
    public const int Panel_MainMenu = 1;
    public const int Panel_GameRun = 2;
    public const int Panel_SelectPlayer = 3;  
}
