/*
 * Small helpers that copy between arrays and hash sets and subtract one set from another.
 */
using System.Collections.Generic;
public static class ConversionUtil
{
    public static T[] HashSetToArray<T>(HashSet<T> hashSet)
    {
        T[] array = new T[hashSet.Count];
        hashSet.CopyTo(array);
        return array;
    }

    public static HashSet<T> ArrayToHashSet<T>(T[] array)
    {
        return new HashSet<T>(array);
    }
    /// <summary>
    /// Mutates and returns ogHash itself rather than a new set; entries absent from ogHash are
    /// skipped.
    /// </summary>
    public static HashSet<T> HashRemoval<T>(HashSet<T> ogHash, HashSet<T> removeHash)
    {
        foreach(T newVal in removeHash)
        {
            if (ogHash.Contains(newVal))
            {
                ogHash.Remove(newVal);
            }
        }
        return ogHash;
    }
}
