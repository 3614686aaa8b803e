using UnityEngine;

/// <summary>The level's sounds, one AudioSource each, played and stopped by name.</summary>
public class SoundManager : MonoBehaviour {
    public enum Sound { FireSound, SILLYLAUGH, ALIEN_KEEPING_HOSTAGE, SLOWMO }

    public AudioSource Fire;
    public AudioSource SillyLaugh;
    public AudioSource AlienKeepingHostage;
    public AudioSource SlowMo;

    /// <summary>The scene's SoundManager, or null when the scene has none.</summary>
    public static SoundManager GetInstance () {
        return FindObjectOfType<SoundManager>();
    }

    public void Play (Sound sound) {
        AudioSource source = Source(sound);
        if (source) {
            source.Play();
        }
    }

    public void StopSound (Sound sound) {
        AudioSource source = Source(sound);
        if (source) {
            source.Stop();
        }
    }

    AudioSource Source (Sound sound) {
        switch (sound) {
            case Sound.FireSound: return Fire;
            case Sound.SILLYLAUGH: return SillyLaugh;
            case Sound.ALIEN_KEEPING_HOSTAGE: return AlienKeepingHostage;
            default: return SlowMo;
        }
    }
}
