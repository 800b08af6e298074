/*
 * While playing, sets its animator state's normalized time from the shared counter in
 * SyncedAnimationMatrix, so every client shows the same frame. For example, a count of 60 of 120
 * gives time 0.5.
 */
using UnityEngine;

public class SyncedAnimationClient : MonoBehaviour
{
    public Animator anim;
    public string animToSync;
    public float animationSpeedModifier = 1;

    private void Start()
    {

    }

    private void Update()
    {
        if (GameController.state != "playing")
        {
            return;
        }

        anim.Play(animToSync, -1, SyncedAnimationMatrix.animCount / SyncedAnimationMatrix.maxAnimCount * animationSpeedModifier);
    }
}
