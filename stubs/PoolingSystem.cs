// Plain stand-in for the object pooling library the game uses: a pooled object is put away by
// deactivating it and brought out by activating it; null is ignored.
using UnityEngine;

public class PoolingSystem : MonoBehaviour
{
    public static void DestroyAPS(GameObject myobject)
    {
        if (myobject) myobject.SetActive(false);
    }

    /// <summary>Brings the effect out and emits that many particles on its ParticleSystem.</summary>
    public static void PlayEffect(GameObject particleEffect, int particlesAmount)
    {
        if (!particleEffect) return;
        particleEffect.SetActive(true);
        ParticleSystem particles = particleEffect.GetComponentInChildren<ParticleSystem>();
        if (particles) particles.Emit(particlesAmount);
    }

    /// <summary>Brings the sound out and plays its AudioSource.</summary>
    public static void PlaySound(GameObject soundSource)
    {
        if (!soundSource) return;
        soundSource.SetActive(true);
        AudioSource source = soundSource.GetComponentInChildren<AudioSource>();
        if (source) source.Play();
    }
}
