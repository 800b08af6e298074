using UnityEngine;

/// <summary>
/// Returns walls and coin walls that have crossed the screen to the pool, by their root. The box is a
/// little larger than all spawn points (split walls start 45 out).
/// </summary>
public class WallRemover : MonoBehaviour
{
    public float marginX = 40f;
    public float limitY = 48f;

    private void Update()
    {
        GameObject[] walls = GameObject.FindGameObjectsWithTag("Wall");
        for (int i = 0; i < walls.Length; i++)
        {
            if (IsOutside(walls[i]))
            {
                walls[i].GetComponent<Wall>().Remove();
            }
        }

        GameObject[] coins = GameObject.FindGameObjectsWithTag("CoinWall");
        for (int i = 0; i < coins.Length; i++)
        {
            if (IsOutside(coins[i]))
            {
                ObjectPool.instance.PoolObject(coins[i].transform.root.gameObject);
            }
        }
    }

    bool IsOutside(GameObject obj)
    {
        Vector3 position = obj.transform.position;
        return Mathf.Abs(position.x) > ResizeToScreen.width + marginX || Mathf.Abs(position.y) > limitY;
    }
}
