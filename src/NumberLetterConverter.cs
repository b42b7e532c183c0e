using UnityEngine;

public static class NumberLetterConverter
{
    public static string ConvertNumber(float number)
    {
        if (number >= Mathf.Pow(10,5) && number < Mathf.Pow(10,6)) //centeral
        {
            return Mathf.FloorToInt(number / Mathf.Pow(10,3)).ToString() + "K";
        }else if (number >= Mathf.Pow(10, 6) && number < Mathf.Pow(10, 9)) //million
        {
            float process = RoundToSignificantFigures(number / Mathf.Pow(10, 6), 3);


            return process.ToString() + "M";
        }
        else if (number >= Mathf.Pow(10, 9) && number < Mathf.Pow(10, 12)) //billion
        {
            float process = RoundToSignificantFigures(number / Mathf.Pow(10, 9), 3);

            return process.ToString() + "B";
        }
        else if (number >= Mathf.Pow(10, 12) && number < Mathf.Pow(10, 15)) //trillion
        {
            float process = RoundToSignificantFigures(number / Mathf.Pow(10, 12), 3);

            return process.ToString() + "T";
        }
        else if (number >= Mathf.Pow(10, 15) && number < Mathf.Pow(10, 18)) //Quadrilion
        {
            float process = RoundToSignificantFigures(number / Mathf.Pow(10, 15), 3);

            return process.ToString() + "Qa";
        }
        else if (number >= Mathf.Pow(10, 18) && number < Mathf.Pow(10, 21)) //Quintillion
        {
            float process = RoundToSignificantFigures(number / Mathf.Pow(10, 18), 3);

            return process.ToString() + "Qi";
        }
        else if (number >= Mathf.Pow(10, 21) && number < Mathf.Pow(10, 24)) //Sextillion
        {
            float process = RoundToSignificantFigures(number / Mathf.Pow(10, 21), 3);

            return process.ToString() + "Sx";
        }
        else if (number >= Mathf.Pow(10, 24) && number < Mathf.Pow(10, 27)) //Septillion
        {
            float process = RoundToSignificantFigures(number / Mathf.Pow(10, 24), 3);

            return process.ToString() + "Sp";
        }
        else if (number >= Mathf.Pow(10, 27) && number < Mathf.Pow(10, 30)) //Octillion
        {
            float process = RoundToSignificantFigures(number / Mathf.Pow(10, 27), 3);

            return process.ToString() + "Oc";
        }
        else if (number >= Mathf.Pow(10, 30) && number < Mathf.Pow(10, 33)) //Nonillion
        {
            float process = RoundToSignificantFigures(number / Mathf.Pow(10, 30), 3);

            return process.ToString() + "No";
        }
        else
        {
            return number.ToString();
        }
    }

    public static string ConvertNumberDouble(double num)
    {
        double number = System.Math.Floor(num);
        if (number >= System.Math.Pow(10, 5) && number < System.Math.Pow(10, 6)) //Special case
        {
            double process = RoundToSignificantFigures(number / System.Math.Pow(10, 3), 6);

            return process.ToString() + "K";
        }
        else if (number >= System.Math.Pow(10, 6) && number < System.Math.Pow(10, 9)) //million
        {
            double process = RoundToSignificantFigures(number / System.Math.Pow(10, 6), 6);


            return process.ToString() + "M";
        }
        else if (number >= System.Math.Pow(10, 9) && number < System.Math.Pow(10, 12)) //billion
        {
            double process = RoundToSignificantFigures(number / System.Math.Pow(10, 9), 6);

            return process.ToString() + "B";
        }
        else if (number >= System.Math.Pow(10, 12) && number < System.Math.Pow(10, 15)) //trillion
        {
            double process = RoundToSignificantFigures(number / System.Math.Pow(10, 12), 6);

            return process.ToString() + "T";
        }
        else if (number >= System.Math.Pow(10, 15) && number < System.Math.Pow(10, 18)) //Quadrilion
        {
            double process = RoundToSignificantFigures(number / System.Math.Pow(10, 15), 6);

            return process.ToString() + "Qa";
        }
        else if (number >= System.Math.Pow(10, 18) && number < System.Math.Pow(10, 21)) //Quintillion
        {
            double process = RoundToSignificantFigures(number / System.Math.Pow(10, 18), 6);

            return process.ToString() + "Qi";
        }
        else if (number >= System.Math.Pow(10, 21) && number < System.Math.Pow(10, 24)) //Sextillion
        {
            double process = RoundToSignificantFigures(number / System.Math.Pow(10, 21), 6);

            return process.ToString() + "Sx";
        }
        else if (number >= System.Math.Pow(10, 24) && number < System.Math.Pow(10, 27)) //Septillion
        {
            double process = RoundToSignificantFigures(number / System.Math.Pow(10, 24), 6);

            return process.ToString() + "Sp";
        }
        else if (number >= System.Math.Pow(10, 27) && number < System.Math.Pow(10, 30)) //Octillion
        {
            double process = RoundToSignificantFigures(number / System.Math.Pow(10, 27), 6);

            return process.ToString() + "Oc";
        }
        else if (number >= System.Math.Pow(10, 30) && number < System.Math.Pow(10, 33)) //Nonillion
        {
            double process = RoundToSignificantFigures(number / System.Math.Pow(10, 30), 6);

            return process.ToString() + "No";
        }
        else
        {
            return number.ToString();
        }
    }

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
    
    private static readonly string[] Suffixes = { "", "K", "M", "B", "T", "Qa", "Qi", "Sx", "Sp", "Oc", "No" };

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
        long roundedNumber = (long)(number / System.Math.Pow(10, (suffixIndex - 1) * 3));
        showNumber = roundedNumber;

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

        double roundedNumber = number / System.Math.Pow(10, (suffixIndex - 1) * 3);
        showNumber = roundedNumber;

        return Suffixes[suffixIndex];
    }
}
