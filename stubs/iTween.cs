// Stand-in for the iTween animation asset: a small replacement for PunchScale and Hash, written
// from the game's calls. A tween is a script on its target, as in iTween.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType
    {
        loop
    }

    Vector3 baseScale, punch;
    float time, elapsed;
    bool looped;

    /// <summary>
    /// Pairs of name and value.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Swells the target's scale by x and y and back over time seconds, again and again when looped.
    /// </summary>
    public static void PunchScale(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.baseScale = target.transform.localScale;
        tween.punch = new Vector3((float)args["x"], (float)args["y"], 0f);
        tween.time = (float)args["time"];
        tween.looped = args["loopType"] is LoopType.loop;
        tween.elapsed = 0f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed >= time && !looped)
        {
            transform.localScale = baseScale;
            Destroy(this);
            return;
        }
        elapsed %= time;
        transform.localScale = baseScale + punch * (float)Math.Sin(Math.PI * elapsed / time);
    }
}
