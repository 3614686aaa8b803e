// Plain stand-in for the tween library the game uses: scale tweens of localScale, run frame by frame
// by a hidden object that is kept across scene loads.
using System.Collections.Generic;
using UnityEngine;

public class LTDescr
{
    internal GameObject target;
    internal Vector3 from, to;
    internal float time, elapsed;
    internal bool pingPong;

    /// <summary>Goes back and forth until cancelled.</summary>
    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static void cancel(GameObject target)
    {
        tweens.RemoveAll(tween => tween.target == target);
    }

    public static LTDescr scale(GameObject target, Vector3 to, float time)
    {
        if (!runner)
        {
            tweens.Clear();
            runner = new GameObject("LeanTween").AddComponent<LeanTween>();
            DontDestroyOnLoad(runner);
        }
        LTDescr tween = new LTDescr { target = target, from = target.transform.localScale, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            tween.elapsed += Time.deltaTime;
            float k = tween.time > 0 ? tween.elapsed / tween.time : 1f;
            if (tween.pingPong)
            {
                k %= 2f;
                if (k > 1f) k = 2f - k;
            }
            else if (k >= 1f)
            {
                k = 1f;
                tweens.Remove(tween);
            }
            if (tween.target) tween.target.transform.localScale = Vector3.Lerp(tween.from, tween.to, k);
        }
    }
}
