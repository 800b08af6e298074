using UnityEngine;

/// <summary>
/// Red powerups send coin walls and blue ones freeze time; PowerupGenerator applies them.
/// </summary>
public class Powerup : MonoBehaviour
{
    public bool isRed;

    /// <summary>
    /// A random place on screen, a unit in from its edges.
    /// </summary>
    public void MovePosition()
    {
        float height = ResizeToScreen.width * ResizeToScreen.aspectRatio;
        transform.position = new Vector3(Random.Range(1 - ResizeToScreen.width, ResizeToScreen.width - 1), Random.Range(1 - height, height - 1), 0);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Player"))
        {
            return;
        }

        if (isRed)
        {
            PowerupGenerator.redPowerupsCollected++;
        }
        else
        {
            PowerupGenerator.bluePowerupsCollected++;
        }
        ObjectPool.instance.PoolObject(gameObject);
    }
}
