// Stand-in for the ads data loader, whose server can't be had: a second after it starts, its load
// ends with no data, and each listener is told so once.
using System;
using System.Collections;
using UnityEngine;

public class AdsDataLoader : MonoBehaviour
{
    static event Action<bool> onLoad;
    public static void AddOnLoadListener(Action<bool> listener) => onLoad += listener;
    public static void RemoveOnLoadListener(Action<bool> listener) => onLoad -= listener;

    IEnumerator Start()
    {
        yield return new WaitForSecondsRealtime(1);
        onLoad?.Invoke(false);
    }
}
