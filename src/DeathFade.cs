using UnityEngine;

/// <summary>
/// Sits on the death fade; its clip's event ends the level once the fade is shown.
/// </summary>
public class DeathFade : MonoBehaviour
{
    public void FadeEnded()
    {
        GameController.state = "reset";
    }
}
