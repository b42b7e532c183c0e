/*
 * Small integer helpers: a power by repeated multiplication and a minimum scan over a list of
 * longs.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MathUtils
{
    public static long IntPow(long baseNum,long exp)
    {
        long value = 1;

        // An exp of zero or below returns 1; overflow wraps in the default unchecked context.
        for (long i = 0; i < exp; i++) 
        {
            value *= baseNum;
        }

        return value;
    }

    public static long GetMinimum(List<long> list) 
    { 
        // Null or empty input yields 0.
        if(list == null || list.Count == 0) return 0;

        long min = list[0];
       

        for(int i = 1; i < list.Count;i++)
        {
            if(list[i] < min)
            {
                min = list[i];
            }
        }

        return min;
    }
}
