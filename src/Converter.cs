/*
 * Static helpers that turn game quantities into display text or in-game prices: second counts
 * become localized day/hour/minute strings, large resource amounts become k/kk abbreviations, and
 * durations, resource counts and main ship level become credit, XP and coin amounts. The time
 * formatters take unit suffixes from ScriptLocalization.Interface and store each result in a
 * shared static string field before returning it. The credit curves are piecewise linear, with
 * constants that make adjacent segments meet at their boundaries. The remaining helpers count
 * ships per type, spell a number with letters from a seven-letter set, and reduce free text to an
 * uppercase string of whitelisted characters.
 */
using UnityEngine;
using I2.Loc;
using System;
using System.Collections.Generic;
using Assets.Scripts.PublicEnum;
using System.Linq;

public class Converter
{
    
    #region time, res convert

    static int CreditCost = 10;

    static int timeIntervalCostInSeconds = 60 * 60;

    /// <summary>
    /// Whitelist for ValidateText: any input character not found in this string is dropped.
    /// </summary>
    static string allowedChars = "AaBbCcDdEeFfGgHhIiJjKkLlMmNnOoPpQqRrSsTtUuVvWwXxYyZz0123456789! \"#$%&'()*+,-./;:<>=?@_\\";

    /// <summary>
    /// Holds the last timeFormat result and is overwritten on every call.
    /// </summary>
    static string result1;
    /// <summary>
    /// Above one day, seconds are dropped and days, hours and minutes are shown. For example, 90061
    /// gives d=1, then 3661 left gives h=1, then 61 left gives m=1. At exactly 86400 the test
    /// fails, so the else branch prints 24 hours, 0 minutes and 0 seconds.
    /// </summary>
    public static string timeFormat(int time)
    {
        if (time > (60 * 60 * 24))
        {
            int d = time / (60 * 60 * 24);
            time = time % (60 * 60 * 24);

            int h = time / (60 * 60);
            time = time % (60 * 60);

            int m = time / (60);
            result1 = d + ScriptLocalization.Interface.days + " " + h + ScriptLocalization.Interface.hours + " " + m + ScriptLocalization.Interface.minutes;
        }
        else
        {
            int h = time / (60 * 60);
            time = time % (60 * 60);

            int m = time / (60);
            time = time % (60);

            int s = time;
            result1 = h + ScriptLocalization.Interface.hours + " " + m + ScriptLocalization.Interface.minutes + " " + s + ScriptLocalization.Interface.seconds + "";
        }
       
        return result1;
    }

    /// <summary>
    /// Shared by timeFormatShort and timeFormatShortWithSeconds, so each call overwrites the
    /// other's last value.
    /// </summary>
    static string result2;
    /// <summary>
    /// Shows two units only. From one day up it shows days and hours, and below that hours and
    /// minutes, with seconds discarded. For example, 3725 gives 1 hour 2 minutes.
    /// </summary>
    public static string timeFormatShort(int seconds) {
        
        if (seconds >= (60 * 60 * 24))
        {
            int d = seconds / (60 * 60 * 24);
            seconds = seconds % (60 * 60 * 24);
            int h = seconds / (60 * 60);
            seconds = seconds % (60 * 60);

            result2 = d + ScriptLocalization.Interface.days + " " + h + ScriptLocalization.Interface.hours;
           
        }
        else
        {
            int h = seconds / (60 * 60);
            seconds = seconds % (60 * 60);
            int m = seconds / (60);
           
            result2 = h + ScriptLocalization.Interface.hours + " " + m + ScriptLocalization.Interface.minutes;
         
        }
        return result2;
    }

    /// <summary>
    /// Has three tiers. Under one hour it prints raw "m : s" with no zero padding or localized
    /// suffix, so 125 gives "2 : 5".
    /// </summary>
    internal static string timeFormatShortWithSeconds(int seconds)
    {
        
        if (seconds >= (60 * 60 * 24))
        {
            int d = seconds / (60 * 60 * 24);
            seconds = seconds % (60 * 60 * 24);
            int h = seconds / (60 * 60);
            seconds = seconds % (60 * 60);

            result2 = d + ScriptLocalization.Interface.days + " " + h + ScriptLocalization.Interface.hours;
        }
        else if (seconds >= (60 * 60))
        {
            
            int h = seconds / (60 * 60);
            seconds = seconds % (60 * 60);
            int m = seconds / (60);
            
            result2 = h + ScriptLocalization.Interface.hours + " " + m + ScriptLocalization.Interface.minutes;

        }
        else {
            int m = seconds / (60);
            seconds = seconds %  60;
            result2 = m + " : " + seconds + "";
        }
        return result2;
    }

    static string result3;
    /// <summary>
    /// Shortens by cutting digits rather than rounding, based on the digit count of the decimal
    /// text. 12999 has 5 digits and gives "12k", and 123456789 has 9 digits and gives "123kk".
    /// </summary>
    public static string resourseFormat(int amount) {
        
        string a = amount.ToString();
        
        if (a.Length < 5) {
            result3 = a;
        }
        else if (a.Length >= 5 && a.Length <= 8)
        {
            result3 = a.Substring(0, a.Length - 3) + "k";
        }
        else {
            result3 = a.Substring(0, a.Length - 6) + "kk";
        }
        return result3;
    }

    // credit common
    
    public static int TimeToCredit(int timeInSeconds)
    {
        int result = 0;

        // Credits rise linearly within each range, and the segments join. At 3600,
        // 0.010734463*3540+2 rounds to 40, which is the next segment's base, and at 86400,
        // 0.0057971017*82800+40 gives 520. For example, 1800s gives 20.68, which rounds to 21.
        if (timeInSeconds <= 60) { result = timeInSeconds > 0 ? 2 : 0; }
        if (timeInSeconds > 60 && timeInSeconds <= 3600) { result = (Mathf.RoundToInt((0.010734463f * (timeInSeconds - 60)) + 2));}
        if (timeInSeconds > 3600 && timeInSeconds <= 86400) { result = (Mathf.RoundToInt((0.0057971017f * (timeInSeconds - 3600)) + 40)); }
        if (timeInSeconds > 86400) { result = (Mathf.RoundToInt((0.0028549384f * (timeInSeconds - 86400)) + 520));}

        return result;
    }

    /// <summary>
    /// Computes XP as (0.75+0.75*level^0.25)^log10(seconds), truncated to int. At level 1 the base
    /// is 1.5, so 1000s gives 1.5^3=3.375, which becomes 3.
    /// </summary>
    public static int TimeToXP(int timeInSeconds, int restrictionLevel)
    {
        int result = 0;
        float a = Mathf.Pow(restrictionLevel, 0.25f);
        float b = Mathf.Log10(timeInSeconds);

        result = (int)Mathf.Pow(0.75f + 0.75f * a , b);

        return result;
    }

    /// <summary>
    /// Uses the same piecewise scheme as TimeToCredit. The boundaries meet at 2500→3, 25000→20 and
    /// 250000→100, and any positive count up to 250 costs 1.
    /// </summary>
    public static int ResourceToCredit(int count)
    {
        int result = 0;
        
        if (count <= 250) { result = count > 0 ? 1 : 0; }
        if (count > 250 && count <= 2500) { result = (Mathf.RoundToInt((0.0008888889f * (count - 250)) + 1)); }
        if (count > 2500 && count <= 25000) { result = (Mathf.RoundToInt((0.0007555556f * (count - 2500)) + 3)); }
        if (count > 25000 && count <= 250000) { result = (Mathf.RoundToInt((0.00035555556f * (count - 25000)) + 20)); }
        if (count > 250000) { result = (Mathf.RoundToInt((0.00026666667f * (count - 250000)) + 100)); }

        return result;
    }

    /// <summary>
    /// Digits come out least significant first, using base 7 over the array order shown. For
    /// example, 9 gives 9%7=2 ('C'), then 9/7=1 ('B'), so the result is "CB", and 0 gives "A".
    /// </summary>
    internal static string numberToExelChars(int number)
    {
        string output = String.Empty;
        char[] chars = new char[] { 'A', 'B', 'C', 'D', 'F', 'E', 'G' };

        output += chars[number % chars.Length]; // Остаток - наименее значимый разряд

        while (number >= chars.Length)
        {
            number /= chars.Length; // Исключаем этот разряд из числа
            output += chars[number % chars.Length];
        }

        return output;
    }

    /// <summary>
    /// Finds the main ship controller by exact type in BuildManager's list. Level 1 pays 0, and
    /// higher levels pay 25*2^(level-1), so level 3 gives 100.
    /// </summary>
    internal static int AttackToCoins()
    {
        int result = 0;
        AbstractEconomicsObjectController MainShip = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(MainShipController)));
        result = MainShip.Model.Level == 1 ? 0 : (int)(Mathf.Pow(2, MainShip.Model.Level - 1) * 25);
        return result;
    }

    /// <summary>
    /// Uses the same level curve as AttackToCoins but with base 50, so level 3 gives 200.
    /// </summary>
    internal static int AttackWormHoleToCoins()
    {
        int result = 0;
        AbstractEconomicsObjectController MainShip = BuildManager.buildingObjectControllList.Find(item => item.GetType().Equals(typeof(MainShipController)));
        result = MainShip.Model.Level == 1 ? 0 : (int)(Mathf.Pow(2, MainShip.Model.Level - 1) * 50);
        return result;
    }

    /// <summary>
    /// Each ShipType is taken as its integer value and counted at index value-1, so the values must
    /// lie in 1..6. For example, [1,1,3] gives [2,0,1,0,0,0].
    /// </summary>
    internal static int[] QueueToArrayFleet(List<ShipType> waveDefender)
    {
        int[] result = new int[6];
        foreach (int item in waveDefender)
        {
            result[item-1]++;
        }

        return result;
    }

    

    internal static string ValidateText(string lastTxt)
    {
        string result = string.Empty;
        List<char> j = new List<char>();
        char[] i = lastTxt.ToCharArray();
        for (int g = 0; g < i.Length; g++)
        {
            if (allowedChars.Contains(i[g])) {
                // Only the first 30 allowed characters are kept, and later ones are skipped even
                // if valid. Uppercasing happens after this filter.
                if (j.Count < 30) {
                    j.Add(i[g]);
                }
            }
        }
        result = new string(j.ToArray()).ToUpper();
        
        Debug.Log(lastTxt + " - " + result);

        return result;
    }

    /// <summary>
    /// Under one hour it shows minutes plus one, so 59s shows 1 minute and 125s shows 3. From one
    /// hour up it shows hours and whole minutes without the extra one.
    /// </summary>
    internal static string timeFormatExtraShort(int seconds)
    {
        string result = string.Empty;

        if (seconds >= (60 * 60))
        {
            int h = seconds / (60 * 60);
            seconds = seconds % (60 * 60);
            int m = seconds / (60);

            result = h + ScriptLocalization.Interface.hours + " " + m + ScriptLocalization.Interface.minutes;

        }
        else { int m = seconds / (60); seconds = seconds % 60; result = (m +1) + ScriptLocalization.Interface.minutes; }
        return result;
    }


    #endregion

}
