using UnityEngine;

/// <summary>
/// Keeps one pickup on the field while playing, except in the bonus level.
/// </summary>
public class PickupSpawner : MonoBehaviour
{
    public static bool firstSpawn = true;

    public Vector3 firstSpawnPosition;

    private GameObject pickup;

    private void Update()
    {
        if (GameController.state != "playing" || GameController.mode == "bonus")
        {
            return;
        }

        if (pickup != null && pickup.activeSelf)
        {
            return;
        }

        // The first pickup of a level comes at a fixed point, later ones anywhere on screen.
        if (firstSpawn)
        {
            pickup = ObjectPool.instance.GetObjectForType("Pickup", false, firstSpawnPosition);
            firstSpawn = false;
        }
        else
        {
            pickup = ObjectPool.instance.GetObjectForType("Pickup", false, Vector3.zero);
            pickup.GetComponent<Pickup>().MovePosition();
        }
    }
}
