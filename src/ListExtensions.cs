/*
 * Extension helpers for List<T>: picking a random element, removing nulls in place, and reading
 * the final element.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions
{
    public static T RandomItem<T>(this List<T> list)
    {
        if (list.Count == 0)
        {
            return default(T);
        }
        // Integer Random.Range excludes its max, so the index stays within 0..Count-1.
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    public static int CheckEmptyItems<T>(this List<T> list)
    {
        int removedItems = 0;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == null)
            {
                list.RemoveAt(i);
                // Step back so the element that shifted into slot i is checked too.
                i--;
                removedItems++;
            }
        }
        return removedItems;
    }

    public static T LastItem<T>(this List<T> list)
    {
        // An empty list throws here, unlike RandomItem.
        return list[list.Count - 1];
    }

}
