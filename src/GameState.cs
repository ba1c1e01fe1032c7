/*
 * Holds small shared types: the market and game-state enums, a summary of the player's progress
 * and title, the version and build constants, and the table of aircraft codes.
 */
using System.Collections.Generic;

public enum eMarket { GOOGLE, AMAZON, APPLE, MAC, WIN }

public enum eGameState { MENU }

public class UserStat
{
    public int scenariosCompleted;
    public int starsAcquired;
    public int starsSum;
    public string title;
}

public static class DynamicBuildCode
{
    public const string VersionCode = "1.0";
    public const string BuildCode = "1";
}

public static class AircraftsData
{
    // Each aircraft code with the store item that sells it.
    public static readonly Dictionary<string, string> Aircraft = new Dictionary<string, string>
    {
        { "R340", "scenario1" }, { "RU145", "scenario6" }, { "RN123", "scenario7" }, { "RBJ30", "product8" },
        { "OG60", "product9" }, { "R380", "product_380" }, { "R138", "product_138" }, { "R47", "product_47" },
        { "R77", "product_77" }, { "R320", "product_320" },
    };
}
