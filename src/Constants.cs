/// <summary>
/// Shared strings: scene names for scene loading, keys for values read and written through
/// PlayerPrefs, such as coins, showAds and lastPlayedDay, and the shop title in English and
/// Spanish.
/// </summary>
public class Constants
{
    public static string mainMenuLvlName = "mainMenu";
    public static string optionsMenuLvlName = "options";
    public static string storeMenuLvlName = "tienda";
    public static string loadingScreenLvlName = "loadingScreen";
    public static string creditsLvvName = "credits";
    public static string storyLvlName = "history";
    public static string mainLvlName = "lvlSelect";


    /// <summary>
    /// Renaming a key leaves values saved under the old key unread.
    /// </summary>
    public static string nextLevelKeyName = "nextLvl";
    public static string loadHistoryKeyName = "verHistoria";
    public static string coinsKeyName = "coins";
    public static string curDoorKeyName = "curDoor";
    public static string showAdsKeyName = "showAds";
    public static string curItem = "curItem";

    public static string lastPlayedDay = "lastPlayedDay";

    public static string shopTitle_en = "Shop";
    public static string shopTitle_es = "Tienda";
}
