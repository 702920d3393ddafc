/*
 * Keeps one WaitForSeconds per duration in a static dictionary keyed by the float value, so
 * GetWaitForSeconds(0.5f) returns the same object every time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 协程等待对象的缓存：同一时长共用一个 WaitForSeconds，免得每次 new
/// </summary>
public static class Yielders
{
    private static readonly Dictionary<float, WaitForSeconds> waitForSecondsDictionary = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds GetWaitForSeconds(float seconds)
    {
        WaitForSeconds waitForSeconds;
        // Keys match by exact float equality, so 0.1f and a computed 0.1000001f get separate
        // entries; entries are never removed.
        if (!waitForSecondsDictionary.TryGetValue(seconds, out waitForSeconds))
        {
            waitForSeconds = new WaitForSeconds(seconds);
            waitForSecondsDictionary.Add(seconds, waitForSeconds);
        }
        return waitForSeconds;
    }
}
