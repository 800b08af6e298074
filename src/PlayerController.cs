using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public Animator anim;

    public void Reset()
    {
        transform.position = Vector3.zero;
    }

    /// <summary>
    /// Called by the event at the end of the Death clip.
    /// </summary>
    public void DeathAnimationEnded()
    {
        GameController.state = "over";
    }
}
