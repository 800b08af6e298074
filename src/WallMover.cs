using UnityEngine;

/// <summary>
/// Moves its object along movement while playing.
/// </summary>
public class WallMover : MonoBehaviour
{
    public Vector3 movement;
    public float speed;

    public virtual void Update()
    {
        if (GameController.state == "playing")
        {
            transform.Translate(movement * speed * Time.deltaTime);
        }
    }
}
