/*
 * Plays and stops the game's sounds: one scene object holds an AudioSource per sound and picks the
 * source by enum value. Other code reaches it through GetInstance, which caches a SoundManager
 * found in the scene, and Start keeps that object alive across scene loads. Play checks the
 * player's sound setting before starting anything, but StopSound and StopAllSounds ignore that
 * setting. Some sounds are skipped while already playing, and the rest restart on every call.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager INSTANCE;

    /// <summary>
    /// Each value is matched to one source field by the switch statements below, and a value with
    /// no case in a switch is ignored there. For example, StopSound has no case for HITIMPACT,
    /// FireSound or the flesh hits.
    /// </summary>
    public enum Sound
    {
        MENU_BG,
        ENDLESS_BG,
        COMPLETE,
        ZombieScream,
         SMGRELOAD,
        BG_MUSIC2,
        GUNRELOAD,
        COIN,
        PANIC,
        ZOOMON,
        ZOOMIN,
        ZOOMOFF,
        HITIMPACT,
        ButtonPress,
        FireSound,
        COPTER,
        SLOWMO,
        FleshHit1,
        FleshHit2,
        FleshHit3,
        MissionTypeUnlockSound,
        TRUCK_MOVING_SOUND,
        TRUCK_ENGINE_SOUND
    }

    /// <summary>
    /// Play and StopSound call these without a null check, while StopAllSounds tests each one
    /// first.
    /// </summary>
    public AudioSource TRUCK_ENGINE_SOUND, TRUCK_MOVING_SOUND, MenusBG, EndlessBG, BGMusic2, GunReload, Complete, zombieScream, coin, ZoomOn, ZoomIn, ZoomOff, HitImpact, typeSound, ButtonPress,FireSound,MissionTypeUnlockSound,SMGRELOAD,copter,SlowMo,FleshHit1,FleshHit2,FleshHit3;


    /// <summary>
    /// Fills INSTANCE on the first call, or again after the cached object is destroyed, because
    /// Unity's == null is true for destroyed objects. Returns null if no SoundManager exists in the
    /// loaded scenes.
    /// </summary>
    public static SoundManager GetInstance()
    {
        if (INSTANCE == null)
        {
            INSTANCE = FindObjectOfType<SoundManager>();
        }
        return INSTANCE;
    }

    private void Start()
    {
        // Keeps this object and its child sources through scene changes, so music started in one
        // scene keeps playing in the next.
        DontDestroyOnLoad(gameObject);
    }
    public void Play(Sound sound)
    {
        // Sounds start only while the player's sound setting is on.
        if (!PreferenceManager.getSoundStatus()) return;
        switch (sound)
        {
            // The isPlaying guard makes a repeat request a no-op rather than restarting the clip
            // from its start, so background music called again on each screen is not cut off.
            case Sound.MENU_BG:
                if (!MenusBG.isPlaying) { MenusBG.Play(); }
                break;
            case Sound.BG_MUSIC2:
                if (!BGMusic2.isPlaying) { BGMusic2.Play(); }
                break;
            case Sound.COMPLETE:
                if (!Complete.isPlaying) { Complete.Play(); }
                break;
            case Sound.COIN:
                if (!coin.isPlaying) { coin.Play(); }
                break;
            case Sound.ZOOMON:
                if (!ZoomOn.isPlaying) { ZoomOn.Play(); }
                break;
            case Sound.ZOOMIN:
                if (!ZoomIn.isPlaying) { ZoomIn.Play(); }
                break;
            case Sound.ZOOMOFF:
                if (!ZoomOff.isPlaying) { ZoomOff.Play(); }
                break;
            case Sound.HITIMPACT:
                    // No guard here: calling Play on an AudioSource that is already playing
                    // restarts it, so a rapid hit cuts the previous impact short.
                    HitImpact.Play();
                break;
            case Sound.GUNRELOAD:
                if (!GunReload.isPlaying) { GunReload.Play(); }
                break;
            case Sound.ButtonPress:  
                    ButtonPress.Play();
                break;
            case Sound.FireSound:
                FireSound.Play();
                break;
            case Sound.COPTER:
                copter.Play();
                break;
            case Sound.SLOWMO:
                SlowMo.Play();
                break;
            case Sound.ZombieScream:
                zombieScream.Play();
                break;
            case Sound.FleshHit1:
                FleshHit1.Play();
                break;
            case Sound.FleshHit2:
                FleshHit2.Play();
                break;
            case Sound.FleshHit3:
                FleshHit3.Play();
                break;
            case Sound.ENDLESS_BG:
                EndlessBG.Play();
                break;
            case Sound.MissionTypeUnlockSound:
                MissionTypeUnlockSound.Play();
                break;
            case Sound.SMGRELOAD:
                SMGRELOAD.Play();
                break;
            case Sound.TRUCK_ENGINE_SOUND:
                TRUCK_ENGINE_SOUND.Play();
                break;
            case Sound.TRUCK_MOVING_SOUND:
                TRUCK_MOVING_SOUND.Play();
                break;
        }
    }

    public void StopSound(Sound sound)
    {
        // The sound setting is not checked, so sounds started before the player switched sound off
        // can still be stopped.
        switch (sound)
        {
            case Sound.MENU_BG:
                    MenusBG.Stop();
                break;
            case Sound.COMPLETE:
                    Complete.Stop();
                break;
            case Sound.BG_MUSIC2:
                    BGMusic2.Stop();
                break;
            case Sound.COIN:
                    coin.Stop();
                break;
            case Sound.ZOOMON:
                    ZoomOn.Stop();
                break;
            case Sound.ZOOMIN:
                    ZoomIn.Stop();
                break;
            case Sound.ZOOMOFF:
                    ZoomOff.Stop();
                break;
            case Sound.COPTER:
                copter.Stop();
                break;
            case Sound.SLOWMO:
                SlowMo.Stop();
                break;
            case Sound.TRUCK_ENGINE_SOUND:
                TRUCK_ENGINE_SOUND.Stop();
                break;
            case Sound.TRUCK_MOVING_SOUND:
                TRUCK_MOVING_SOUND.Stop();
                break;
            case Sound.ZombieScream:
                zombieScream.Stop();
                break;
        }
    }

    public void StopAllSounds()
    {
            // Unity's bool conversion skips unassigned or destroyed sources. Only these eleven
            // sources are stopped; the truck, fire, reload and flesh-hit sources are left as they
            // are.
            if (MenusBG) { MenusBG.Stop(); }
            if (Complete) { Complete.Stop(); }
            if (BGMusic2) { BGMusic2.Stop(); }
            if (coin) { coin.Stop(); }
            if (ZoomOn) { ZoomOn.Stop(); }
            if (ZoomIn) { ZoomIn.Stop(); }
            if (ZoomOff) { ZoomOff.Stop(); }
            if (ButtonPress) { ButtonPress.Stop(); }
            if (copter) { copter.Stop(); }
            if (SlowMo) { SlowMo.Stop(); }
            if (EndlessBG) { EndlessBG.Stop(); }
    }

    public void StopAllAlienAnimationSounds()
    {
    }
}
