/////////////////////////////////////////////////////////////////////////////////////
///
/// extensions so that you can write myobject.DestroyAPS and myobject.PlayEffect without 
/// having to call PoolingSystem.DestroyAPS and PoolingSystem.PlayEffect
///
/////////////////////////////////////////////////////////////////////////////////////

using UnityEngine;

/// <summary>
/// Each method only forwards its receiver to the matching static PoolingSystem method, so null or
/// unpooled objects behave as PoolingSystem handles them.
/// </summary>
public static class PoolingSystemExtensions
{
    public static void DestroyAPS(this GameObject myobject)
    {
        PoolingSystem.DestroyAPS(myobject);
    }

    public static void PlayEffect(this GameObject particleEffect, int particlesAmount)
    {
        PoolingSystem.PlayEffect(particleEffect, particlesAmount);
    }

    public static void PlaySound(this GameObject soundSource)
    {
        PoolingSystem.PlaySound(soundSource);
    }
}
