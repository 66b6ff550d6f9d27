/*
 * Wraps PlayerPrefs so the UI scripts can read and write the sound and music settings and adjust
 * saved running totals. The two toggles store 0 for on and 1 for off, and a missing key reads as
 * 0, so both start on. Each Set method adds its argument to the current stored value rather than
 * replacing it, and clamps the sum at zero.
 */
using UnityEngine;

public static class Constants   {

     public static bool isSoundOn(){
        // 0 means on, which is also the default when the key has never been written.
        if (PlayerPrefs.GetInt("sound") == 0) { return true; }else return false;
    }

    public static bool isMusicOn(){
        if (PlayerPrefs.GetInt("music") == 0) { return true; }else return false;
    }

    public static void setMusic(int val){
        PlayerPrefs.SetInt("music", val);
    }

    public static void setSound(int val){
        PlayerPrefs.SetInt("sound", val);
    }

    public static int GetTotalMissile()
    {
        return PlayerPrefs.GetInt("TotalMissile", 3);
    }

    public static void SetTotalMissile(int val)
    {
        // The argument is a change, not a new total: stored 3 plus -5 gives -2, which is clamped
        // to 0.
        int temp = GetTotalMissile() + val;
        if (temp <= 0)
        {
            temp = 0;
        }
        PlayerPrefs.SetInt("TotalMissile", temp);
    }


    public static int GetTotalCash()
    {
        return PlayerPrefs.GetInt("TotalCash", 0);
    }

    public static void SetTotalCash(int val)
    {
        int temp = GetTotalCash() + val;
        if (temp <= 0)
        {
            temp = 0;
        }
        PlayerPrefs.SetInt("TotalCash", temp);
    }

    public static int GetTotalScore()
    {
        return PlayerPrefs.GetInt("TotalCash", 0);
    }

    public static void SetTotalScore(int val)
    {
        int temp = GetTotalScore() + val;
        if (temp <= 0)
        {
            temp = 0;
        }
        PlayerPrefs.SetInt("TotalCash", temp);
    }
 }
