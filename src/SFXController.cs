/*
 * Singleton holding the game's audio sources in groups; other scripts reach them through instance
 * to play, stop or retune sounds. Start applies the stored mute flags. MuteAllAudio and MuteMusic
 * each toggle their mute state, icon and stored flag together.
 */
using UnityEngine;

public class SFXController : MonoBehaviour
{
    public static SFXController instance;
    public AudioSource[] sfx;
    public AudioSource[] wallsSFX;
    public AudioSource[] buttonSFX;
    public AudioSource[] pickupMelody;
    public AudioSource[] shopSFX;
    public AudioSource[] playerExplosionSFX;
    public GameObject musicIconOff;
    public GameObject sfxIconOff;
    private bool sfxMute;
    public AudioSource bgMusic;
    public AudioSource bgPerc;
    private bool musicMute;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // The toggles flip from the unmuted starting state, so one call here turns a stored 1 into
        // muted.
        if (PlayerPrefs.GetInt(GameController.MUTE_MUSIC) == 1)
        {
            MuteMusic();
        }

        if (PlayerPrefs.GetInt(GameController.MUTE_SFX) == 1)
        {
            MuteAllAudio();
        }
    }

    public void PlayAudioByID(int iD)
    {
        // iD indexes the sfx array only.
        sfx[iD].Play();
    }

    public void StopAudioByID(int iD)
    {
        sfx[iD].Stop();
    }

    public void MuteAllAudio()
    {
        sfxMute = !sfxMute;
        sfxIconOff.SetActive(!sfxIconOff.activeSelf);

        // Every effect group is muted with the same flag; the background tracks are left to
        // MuteMusic.
        for (int i = 0; i < sfx.Length; i++)
        {
            sfx[i].mute = sfxMute;
        }

        for (int i = 0; i < wallsSFX.Length; i++)
        {
            wallsSFX[i].mute = sfxMute;
        }

        for (int i = 0; i < buttonSFX.Length; i++)
        {
            buttonSFX[i].mute = sfxMute;
        }

        for (int i = 0; i < pickupMelody.Length; i++)
        {
            pickupMelody[i].mute = sfxMute;
        }

        for (int i = 0; i < shopSFX.Length; i++)
        {
            shopSFX[i].mute = sfxMute;
        }

        for (int i = 0; i < playerExplosionSFX.Length; i++)
        {
            playerExplosionSFX[i].mute = sfxMute;
        }

        // Stored flag follows the mute state: 1 means muted, 0 unmuted.
        if (sfxMute)
        {
            PlayerPrefs.SetInt(GameController.MUTE_SFX, 1);
        }
        else
        {
            PlayerPrefs.SetInt(GameController.MUTE_SFX, 0);
        }
    }

    public void MuteMusic()
    {
        musicMute = !musicMute;
        // Music mute covers only the two background tracks.
        bgMusic.mute = musicMute;
        bgPerc.mute = musicMute;
        musicIconOff.SetActive(!musicIconOff.activeSelf);

        if (musicMute)
        {
            PlayerPrefs.SetInt(GameController.MUTE_MUSIC, 1);
        }
        else
        {
            PlayerPrefs.SetInt(GameController.MUTE_MUSIC, 0);
        }
    }
}
