/*
 * Random picks from arrays, a null-skipping Contains and a child list for transforms.
 */
using UnityEngine;

public static class ArrayExtensions
{
    /// <summary>
    /// Integer Random.Range excludes its upper bound, so indices run 0..Length-1; an empty array
    /// throws.
    /// </summary>
    public static T RandomItem<T>(this T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }

    public static T[] RandomArray<T>(this T[] array, int count)
    {
        var result = new T[count];

        for (var i = 0; i < count; i++)
            if (count < array.Length)
            {
                var x = array.RandomItem();

                while (System.Array.IndexOf(result, x, 0, i) >= 0) x = array.RandomItem();
                result[i] = x;
            }
            else
            {
                result[i] = array.RandomItem();
            }

        return result;
    }

    public static T[] RandomArray<T>(this T[] array, int count, bool canRepeat)
    {
        var result = new T[count];

        for (var i = 0; i < count; i++)
            if (count < array.Length)
            {
                var x = array.RandomItem();

                if (!canRepeat)
                    while (System.Array.IndexOf(result, x, 0, i) >= 0)
                        x = array.RandomItem();
                result[i] = x;
            }
            else
            {
                result[i] = array.RandomItem();
            }

        return result;
    }

    public static bool Contains<T>(this T[] array, T obj)
    {
        for (var i = 0; i < array.Length; i++)
            if (array[i] != null && array[i].Equals(obj))
                return true;

        return false;
    }

    public static Transform[] Childs(this Transform transform)
    {
        // Child 0 is skipped, so the result holds childCount - 1 transforms; at least one child is
        // needed.
        var result = new Transform[transform.childCount - 1];
        for (var i = 1; i < transform.childCount; i++) result[i - 1] = transform.GetChild(i);
        return result;
    }
}
