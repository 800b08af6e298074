using UnityEngine;

/// <summary>
/// While alive, walls cannot kill the player; the first wall to touch it starts the continue.
/// </summary>
public class Shield : MonoBehaviour
{
    public static bool isAlive;

    public void ActivateShield()
    {
        isAlive = true;
        gameObject.SetActive(true);
    }

    public void DeactivateShield()
    {
        isAlive = false;
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // MinuteMode handles the continue.
        if (isAlive && other.CompareTag("Wall") && GameController.state == "playing")
        {
            GameController.state = "startContinueWait";
        }
    }
}
