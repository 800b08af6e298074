/*
 * Runs the play area for one level: each frame it updates its list of wall spawners, and it can
 * animate, explode or clear the tagged walls, coins and powerups in the scene. StartLevel resets
 * the player, camera and pool state and then clears the previous run's objects. WinLevel and
 * LoseLevel hide the meters and empty the object pool. Walls are found by tag on every call, so
 * these methods act on whatever tagged objects exist at that moment.
 */
using UnityEngine;
using System.Collections;

public class Level : MonoBehaviour
{

    [HideInInspector]
    public System.Collections.Generic.List<WallSpawner> spawners;
    public GameObject deathFade, storyMeters, minuteMeters;

    void Awake()
    {
        // The list is created here, so Update can use it from the first frame.
        spawners = new System.Collections.Generic.List<WallSpawner>();
    }

    public virtual void Update()
    {
        for (int i = 0; i < spawners.Count; i++)
        {
            // Each spawner is stepped from here, once per frame, in list order.
            spawners[i].Update();
        }
    }

    public void PreExplodeWalls()
    {
        GameObject[] cubes = GameObject.FindGameObjectsWithTag("Cube");
        for (int i = 0; i < cubes.Length; i++)
        {
            var anim = cubes[i].GetComponent<Animator>();
            // Only sets the animator trigger; the Wall objects are not exploded here.
            anim.SetTrigger("Explode");
        }
    }

    public void ExplodeWalls()
    {
        GameObject[] walls = GameObject.FindGameObjectsWithTag("Wall");
        for (int i = 0; i < walls.Length; i++)
        {
            walls[i].GetComponent<Wall>().Explode();
        }
        CameraShake.instance.ShakeCamera(.1f, 1.5f, 1);
    }

    public IEnumerator ExplodeWallsOneByOne(float explosionWait)
    {
        // get walls
        GameObject[] walls = GameObject.FindGameObjectsWithTag("Wall");
        var wallScripts = new Wall[walls.Length];
        int numberOfWallsOnScreen = 0;
        for (int i = 0; i < walls.Length; i++)
        {
            wallScripts[i] = walls[i].GetComponent<Wall>();
            // Off-screen walls explode at once, and only visible walls are counted for the timed
            // sequence.
            if (!wallScripts[i].isVisible) wallScripts[i].Explode();
            else numberOfWallsOnScreen++;
        }

        // SORT ARRAY
        System.Array.Sort(wallScripts);

        //find explosion wait for onscreen walls
        explosionWait = explosionWait / numberOfWallsOnScreen;
        // The total time is spread over the visible walls and capped per wall: 2s over 8 walls
        // gives 0.25s each, while 2s over 4 gives 0.5s, capped to 0.4s.
        if (explosionWait > .4f) explosionWait = .4f;

        // Finds the index of the last visible wall in sorted order, so the final explosion gets
        // the stronger shake (.2 instead of .025).
        int lastOnscreenWall = 0;
        for (int i = 0; i < wallScripts.Length; i++)
        {
            if (!wallScripts[i].isVisible) continue;
            lastOnscreenWall = i;
        }
        // slowly set off the explosions
        for (int i = 0; i < wallScripts.Length; i++)
        {
            // Off-screen walls were already exploded in the first loop.
            if (!wallScripts[i].isVisible) continue;
            wallScripts[i].Explode();
            SFXController.instance.wallsSFX[0].Play();

            if (i == lastOnscreenWall) CameraShake.instance.ShakeCamera(.2f, 1, 1);
            else CameraShake.instance.ShakeCamera(.025f, 1, 1);
            yield return new WaitForSeconds(explosionWait);
        }
        StopCoroutine("ExplodeWallsOneByOne");
    }

    public void RemoveWalls()
    {
        // Stops any timed explosion sequence first, so it cannot act on walls that are being
        // removed.
        StopCoroutine("ExplodeWallsOneByOne");
        GameObject[] walls = GameObject.FindGameObjectsWithTag("Wall");
        for (int i = 0; i < walls.Length; i++)
        {
            walls[i].GetComponent<Wall>().Remove();
        }
    }

    public void RemoveObjects()
    {
        StopCoroutine("ExplodeWallsOneByOne");
        GameObject[] walls = GameObject.FindGameObjectsWithTag("Wall");
        for (int i = 0; i < walls.Length; i++)
        {
            walls[i].GetComponent<Wall>().Remove();
        }
        GameObject[] coins = GameObject.FindGameObjectsWithTag("CoinWall");
        for (int i = 0; i < coins.Length; i++)
        {
            // The tagged object's root is pooled, so its whole hierarchy goes back to the pool.
            ObjectPool.instance.PoolObject(coins[i].transform.root.gameObject);
        }
        GameObject[] pickups = GameObject.FindGameObjectsWithTag("Powerup");
        for (int i = 0; i < pickups.Length; i++)
        {
            ObjectPool.instance.PoolObject(pickups[i].transform.root.gameObject);
        }
    }

    public virtual void StartLevel()
    {
        deathFade.SetActive(false);

        GameController.instance.playerController.Reset();
        GameController.instance.playerAppearance.ResetPlayerAppearance();
        CameraController.instance.Reset();

        PickupSpawner.firstSpawn = true;



        // Clears the previous run's walls, coins and powerups before play resumes.
        RemoveObjects();

        Time.timeScale = 1;

        // Set on every start, so it is true only while soul 4 is selected.
        if (SaveLoad.mySaveFile.CURRENT_SELECTED_SOUL == 4)
            OrangeSoulAbility.shouldSpin = true;
        else OrangeSoulAbility.shouldSpin = false;

        GameObject.FindGameObjectWithTag("WallHolder").transform.rotation = Quaternion.identity;

        CameraShake.instance.ShakeCamera(.2f, 1, 1);
        // Spawns a pulse at the player's position, which Reset has just set.
        ObjectPool.instance.GetObjectForType("Pulse", false, GameController.instance.playerController.transform.position);
    }

    public virtual void WinLevel()
    {
        storyMeters.SetActive(false);
        minuteMeters.SetActive(false);

        ObjectPool.instance.EmptyObjectPool();
    }

    public virtual void LoseLevel()
    {
        storyMeters.SetActive(false);
        minuteMeters.SetActive(false);

        ObjectPool.instance.EmptyObjectPool();

        // Music volumes are restored unless this GameObject is named "BonusMode".
        if (name != "BonusMode")
        {
            SFXController.instance.bgPerc.volume = 0;
            SFXController.instance.bgMusic.volume = 1;
        }
    }
}
