/*
 * Formats numbers into short strings with a letter suffix for each power of a thousand. Values
 * under 100000 stay as plain digits and 100000 to 999999 use K. Each further group of three digits
 * up to 10^33 uses the next suffix, with the scaled value rounded by RoundToSignificantFigures.
 * The ConvertNumberSix overloads pick the suffix from the Suffixes table instead of a chain of
 * ranges.
 */
using UnityEngine;

public static class NumberLetterConverter
{
    /// <summary>
    /// In the float version, K values are truncated to whole thousands and larger ones keep 3
    /// significant figures, e.g. 123456 gives "123K" and 1234567 becomes 1.234567, rounded to
    /// "1.23M".
    /// </summary>
    public static string ConvertNumber(float number)
    {
        if (number >= Mathf.Pow(10,5) && number < Mathf.Pow(10,6)) //centeral
        {
            return Mathf.FloorToInt(number / Mathf.Pow(10,3)).ToString() + "K";
        }else if (number >= Mathf.Pow(10, 6) && number < Mathf.Pow(10, 9)) //million
        {
            return RoundToSignificantFigures(number / Mathf.Pow(10, 6), 3).ToString() + "M";
        }
        else if (number >= Mathf.Pow(10, 9) && number < Mathf.Pow(10, 12)) //billion
        {
            return RoundToSignificantFigures(number / Mathf.Pow(10, 9), 3).ToString() + "B";
        }
        else if (number >= Mathf.Pow(10, 12) && number < Mathf.Pow(10, 15)) //trillion
        {
            return RoundToSignificantFigures(number / Mathf.Pow(10, 12), 3).ToString() + "T";
        }
        else if (number >= Mathf.Pow(10, 15) && number < Mathf.Pow(10, 18)) //Quadrilion
        {
            return RoundToSignificantFigures(number / Mathf.Pow(10, 15), 3).ToString() + "Qa";
        }
        else if (number >= Mathf.Pow(10, 18) && number < Mathf.Pow(10, 21)) //Quintillion
        {
            return RoundToSignificantFigures(number / Mathf.Pow(10, 18), 3).ToString() + "Qi";
        }
        else if (number >= Mathf.Pow(10, 21) && number < Mathf.Pow(10, 24)) //Sextillion
        {
            return RoundToSignificantFigures(number / Mathf.Pow(10, 21), 3).ToString() + "Sx";
        }
        else if (number >= Mathf.Pow(10, 24) && number < Mathf.Pow(10, 27)) //Septillion
        {
            return RoundToSignificantFigures(number / Mathf.Pow(10, 24), 3).ToString() + "Sp";
        }
        else if (number >= Mathf.Pow(10, 27) && number < Mathf.Pow(10, 30)) //Octillion
        {
            return RoundToSignificantFigures(number / Mathf.Pow(10, 27), 3).ToString() + "Oc";
        }
        else if (number >= Mathf.Pow(10, 30) && number < Mathf.Pow(10, 33)) //Nonillion
        {
            return RoundToSignificantFigures(number / Mathf.Pow(10, 30), 3).ToString() + "No";
        }
        else
        {
            // Reached below 100000, at or above 10^33, and for negatives, which print all their
            // digits, e.g. 99999 stays "99999".
            return number.ToString();
        }
    }

    /// <summary>
    /// The double version floors the input first, and every suffix, K included, keeps 6 significant
    /// figures. For example, 1234567.9 floors to 1234567 and becomes "1.23457M", while 123456
    /// becomes "123.456K".
    /// </summary>
    public static string ConvertNumberDouble(double num)
    {
        double number = System.Math.Floor(num);
        if (number >= System.Math.Pow(10, 5) && number < System.Math.Pow(10, 6)) //Special case
        {
            return RoundToSignificantFigures(number / System.Math.Pow(10, 3), 6).ToString() + "K";
        }
        else if (number >= System.Math.Pow(10, 6) && number < System.Math.Pow(10, 9)) //million
        {
            return RoundToSignificantFigures(number / System.Math.Pow(10, 6), 6).ToString() + "M";
        }
        else if (number >= System.Math.Pow(10, 9) && number < System.Math.Pow(10, 12)) //billion
        {
            return RoundToSignificantFigures(number / System.Math.Pow(10, 9), 6).ToString() + "B";
        }
        else if (number >= System.Math.Pow(10, 12) && number < System.Math.Pow(10, 15)) //trillion
        {
            return RoundToSignificantFigures(number / System.Math.Pow(10, 12), 6).ToString() + "T";
        }
        else if (number >= System.Math.Pow(10, 15) && number < System.Math.Pow(10, 18)) //Quadrilion
        {
            return RoundToSignificantFigures(number / System.Math.Pow(10, 15), 6).ToString() + "Qa";
        }
        else if (number >= System.Math.Pow(10, 18) && number < System.Math.Pow(10, 21)) //Quintillion
        {
            return RoundToSignificantFigures(number / System.Math.Pow(10, 18), 6).ToString() + "Qi";
        }
        else if (number >= System.Math.Pow(10, 21) && number < System.Math.Pow(10, 24)) //Sextillion
        {
            return RoundToSignificantFigures(number / System.Math.Pow(10, 21), 6).ToString() + "Sx";
        }
        else if (number >= System.Math.Pow(10, 24) && number < System.Math.Pow(10, 27)) //Septillion
        {
            return RoundToSignificantFigures(number / System.Math.Pow(10, 24), 6).ToString() + "Sp";
        }
        else if (number >= System.Math.Pow(10, 27) && number < System.Math.Pow(10, 30)) //Octillion
        {
            return RoundToSignificantFigures(number / System.Math.Pow(10, 27), 6).ToString() + "Oc";
        }
        else if (number >= System.Math.Pow(10, 30) && number < System.Math.Pow(10, 33)) //Nonillion
        {
            return RoundToSignificantFigures(number / System.Math.Pow(10, 30), 6).ToString() + "No";
        }
        else
        {
            return number.ToString();
        }
    }

    /// <summary>
    /// Multiplies num by 10^(n - Ceiling(Log10|num|)), rounds and divides back; zero returns at
    /// once because Log10(0) is not finite. For 123.456 and n=3, Ceiling(Log10) is 3 and the power
    /// is 0, giving 123.
    /// </summary>
    public static float RoundToSignificantFigures(float num, int n)
    {
        if (num == 0)
        {
            return 0;
        }

        double d = System.Math.Ceiling(System.Math.Log10(System.Math.Abs(num)));
        int power = n - (int)d;

        double magnitude = System.Math.Pow(10, power);
        double shifted = System.Math.Round(num * magnitude);
        return (float)(shifted / magnitude);
    }
    /// <summary>
    /// Same rounding using Floor(Log10) and n-1: for 1.234567 with n=6 the power is 5, 123456.7
    /// rounds to 123457, and the result is 1.23457.
    /// </summary>
    public static double RoundToSignificantFigures(double num, int n)
    {
        if (num == 0)
        {
            return 0;
        }

        double d = System.Math.Floor(System.Math.Log10(System.Math.Abs(num)));
        double power = n - 1 - d;

        double magnitude = System.Math.Pow(10, power);
        double shifted = System.Math.Round(num * magnitude);
        return shifted / magnitude;
    }
    
    /// <summary>
    /// Index i is the suffix for 10^(3i), so index 1 is thousands and index 10, the last, is 10^30.
    /// </summary>
    private static readonly string[] Suffixes = { "", "K", "M", "B", "T", "Qa", "Qi", "Sx", "Sp", "Oc", "No" };

    /// <summary>
    /// Below 100000 the number is returned as is. Otherwise Log10/3, truncated, picks the suffix,
    /// and the value is divided by 1000 to that power and printed with up to 6 significant digits;
    /// 1234567 gives index 2 and "1.23457M". The index is capped at the last suffix.
    /// </summary>
    public static string ConvertNumberSix(long number)
    {
        if (number < 100000)
        {
            return number.ToString();
        }

        int suffixIndex = (int)(System.Math.Log10(number) / 3);
        if (suffixIndex >= Suffixes.Length)
        {
            suffixIndex = Suffixes.Length - 1;
        }

        return (number / System.Math.Pow(10, suffixIndex * 3)).ToString("G6") + Suffixes[suffixIndex];
    }

    /// <summary>
    /// Splits the number into a scaled value and a suffix for callers that format the value
    /// themselves; below 100000 the suffix is empty and showNumber equals the input.
    /// </summary>
    public static string ConvertNumberSix(long number, out long showNumber)
    {
        if (number < 100000)
        {
            showNumber = number;
            return "";
        }

        int suffixIndex = (int)(System.Math.Log10(number) / 3);
        if (suffixIndex >= Suffixes.Length)
        {
            suffixIndex = Suffixes.Length - 1;
        }
        // Divides by one power of a thousand less than the suffix stands for, and the cast
        // truncates: 1234567 gives showNumber 1234 with "M", and 123456 gives 123456 with "K".
        showNumber = (long)(number / System.Math.Pow(10, (suffixIndex - 1) * 3));

        return Suffixes[suffixIndex];
    }

    public static string ConvertNumberSix(double number, out double showNumber)
    {
        if (number < 100000)
        {
            showNumber = number;
            return "";
        }

        int suffixIndex = (int)(System.Math.Log10(number) / 3);
        if (suffixIndex >= Suffixes.Length)
        {
            suffixIndex = Suffixes.Length - 1;
        }

        // Same scaling without truncation, so 1234567 gives 1234.567 with "M".
        showNumber = number / System.Math.Pow(10, (suffixIndex - 1) * 3);

        return Suffixes[suffixIndex];
    }
}
