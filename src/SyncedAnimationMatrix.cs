/*
 * Shared frame counter for synced animations: it rises by one each frame, not by time, and wraps
 * to 0 after passing maxAnimCount.
 */
using UnityEngine;

public class SyncedAnimationMatrix : MonoBehaviour
{
    public static float animCount = 0;
    public static float maxAnimCount = 120;

    // Update is called once per frame
    void Update()
    {
        if (animCount > maxAnimCount)
        {
            animCount = 0;
        }
        else
        {
            animCount++;
        }
    }
}
