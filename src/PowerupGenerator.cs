/*
 * Runs minute-mode powerups. While the clock runs it places a red or blue powerup every ten
 * seconds, the first after five, sooner with combos. It also acts on pickups counted in the static
 * red and blue counters. A red pickup sends a coin wall from a side other than the last one. A
 * blue pickup starts a freeze that eases the time scale and music pitch down, holds for five
 * seconds per pickup, then eases them back to 1.
 */
using UnityEngine;

public class PowerupGenerator : MonoBehaviour
{
    public static float nextPowerupTime = 5;
    public static int redPowerupsCollected = 0;
    public static int bluePowerupsCollected = 0;

    Vector3 topPosition = new Vector3(0, 12.5f, 0);
    Vector3 bottomPosition = new Vector3(0, -13f, 0);
    Vector3 leftPosition = new Vector3(-19f, 0, 0);
    Vector3 rightPosition = new Vector3(19f, 0, 0);

    int r;
    int lastR = -1;
    bool freezing = false;
    float freezeTime = 0f;
    float singleFreezeLength = 5f;

    private void Update()
    {
        // Red pickups are handled before the state check, so they spawn even when not playing, one
        // per frame.
        if (redPowerupsCollected > 0)
        {
            HandleRedPowerup();
            redPowerupsCollected--;
        }

        if (GameController.state != "playing")
        {
            return;
        }

        // A freeze keeps easing after the clock ends; the blue pickup and spawn steps below need a
        // running clock.
        if (freezing)
        {
            HandleFreeze();
        }

        if (Clock.state != "started")
        {
            return;
        }

        if (bluePowerupsCollected > 0)
        {
            Freeze();
            bluePowerupsCollected--;
        }

        PowerupGenerationHandler();
    }

    void HandleRedPowerup()
    {
        // When a last side exists, the new side comes from the other axis. After top or bottom (0,
        // 1) only left or right (2, 3) can follow, and the reverse. The loop also rules out
        // repeating the same side.
        do
        {
            if (lastR == 0 || lastR == 1)
            {
                r = Random.Range(2, 4);
            }
            else if (lastR == 2 || lastR == 3)
            {
                r = Random.Range(0, 2);
            }
            else
            {
                r = Random.Range(0, 4);
            }
        } while (r == lastR);


        if (r == 0)
        {
            ObjectPool.instance.GetObjectForType("Coin Wall Top", false, topPosition);
        }
        else if (r == 1)
        {
            ObjectPool.instance.GetObjectForType("Coin Wall Bottom", false, bottomPosition);
        }
        else if (r == 2)
        {
            ObjectPool.instance.GetObjectForType("Coin Wall Left", false, leftPosition);
        }
        else if (r == 3)
        {
            ObjectPool.instance.GetObjectForType("Coin Wall Right", false, rightPosition);
        }
        lastR = r;
    }

    void Freeze()
    {
        freezing = true;
        // Adds to any time left, so two blue pickups give ten seconds.
        freezeTime += singleFreezeLength;
        SFXController.instance.buttonSFX[8].Stop();
        SFXController.instance.pickupMelody[9].pitch = 0.75f;
    }

    void HandleFreeze()
    {

        if (freezeTime > 0)
        {
            // Each frame takes 0.05 off the time scale and 0.025 off the music pitch, reaching
            // about 0.5 and 0.75 after ten frames.
            if (Time.timeScale > 0.5f)
            {
                Time.timeScale -= 0.05f;
                SFXController.instance.bgMusic.pitch -= 0.025f;
                SFXController.instance.bgPerc.pitch -= 0.025f;
            }   
            
            // deltaTime is scaled, so at a time scale of 0.5 five seconds of freeze last about ten
            // real seconds.
            freezeTime -= Time.deltaTime;

            // Starts the warning sound about 1.15 seconds before the freeze ends, unless it is
            // already playing.
            if (freezeTime < 1.15 && !SFXController.instance.buttonSFX[8].isPlaying)
            {
                SFXController.instance.buttonSFX[8].Play();
            }
        }
        else
        {

            // Eases back up at the same rate, then snaps to exactly 1 and resets the pitches.
            if (Time.timeScale < 1f)
            {
                Time.timeScale += 0.05f;
                SFXController.instance.bgMusic.pitch += 0.025f;
                SFXController.instance.bgPerc.pitch += 0.025f;
            }
            else
            {
                freezeTime = 0;
                Time.timeScale = 1;
                freezing = false;

                SFXController.instance.bgMusic.pitch = 1;
                SFXController.instance.bgPerc.pitch = 1;
                SFXController.instance.pickupMelody[9].pitch = 1;
            }
        }
    }

    void PowerupGenerationHandler()
    {
        if (nextPowerupTime > 0)
        {
            nextPowerupTime -= Time.deltaTime;
        }
        else
        {
            CreatePowerup();
            // The next powerup comes ten seconds later; combos in ComboCounter shorten the wait.
            nextPowerupTime = 10;
        }
    }

    void CreatePowerup()
    {
        // Integer Random.Range excludes 11, so rand runs from 0 to 10: 8 of the 11 values give red
        // and 3 give blue.
        int rand = Random.Range(0, 11);
        //rand <= 7: Red POWERUP
        float redSpawnRate = 8;
        if (rand < redSpawnRate) //red > blue
        {
            ObjectPool.instance.GetObjectForType("Powerup_Red", false, Vector3.zero).GetComponent<Powerup>().MovePosition();
        }
        //rand >= 8: Freeze
        else
        {
            ObjectPool.instance.GetObjectForType("Powerup_Blue", false, Vector3.zero).GetComponent<Powerup>().MovePosition();
        }
    }

    public void StartGame()
    {
        redPowerupsCollected = 0;
        bluePowerupsCollected = 0;
        freezing = false;
        freezeTime = 0;
        nextPowerupTime = 5;
    }
}
