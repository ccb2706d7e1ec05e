/*
 * Holds game state in static fields shared across scenes. Credit, level and chips event number are
 * written to PlayerPrefs. Only level and event number are read back here, so credit starts at 0
 * until something sets it.
 */
using UnityEngine;

public class GLOBAL
{
    public static string stringToShare = "";

    private static long totalcredit;

    #region Properties
    public static long totalCredit
    {
        get
        {
            return totalcredit;
        }
        set
        {
            totalcredit = value;
            // The long credit is cast to int before saving, so values beyond the int range are
            // stored truncated while the field keeps the full value.
            PlayerPrefs.SetInt("GameMoneyForSlot", (int)totalcredit);
        }
    }

    public static float CurrentWin = 0;

    public static int selectedLine = 0;
    public static int selectedbetIndex = 0;
    public static int selectedbet = 0;
    public static int selectedTheme = 0;

    public static int freeSpin = 0;
    public static int autoSpin = 0;

    public static bool isSceneLoading = false;
    #endregion
    public static bool isFreeSpinRunning;
    public static int chipsInFreeSpin;

    public static int getLevelNumber()
    {
        // Defaults to level 1 when nothing has been saved.
        return PlayerPrefs.GetInt("GameLevelForSlot", 1);
    }
    public static void setLevelNumber(int value)
    {
        Debug.Log("Here to set level number " + value);
        PlayerPrefs.SetInt("GameLevelForSlot", value);
    }

    public static  int getChipsSlotEventNumber()
    {
        // Defaults to 0 when nothing has been saved.
        return PlayerPrefs.GetInt("ChipsSlotEventNumber", 0);
    }
    public static void setChipsSlotEventNumber(int value)
    {
        PlayerPrefs.SetInt("ChipsSlotEventNumber", value);
    }

}
