/*
 * Waits a span of real time, checking once per frame; Time.timeScale does not affect
 * Time.realtimeSinceStartup, so the wait still ends while the game is paused.
 */
using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
    public static IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
}
