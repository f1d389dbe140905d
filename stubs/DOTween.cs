// Stand-in for DOTween: a punch moves nothing and calls OnComplete's action once its time has passed.
using System;
using System.Linq;
using UnityEngine;

namespace DG.Tweening;

public class Tweener : MonoBehaviour
{
    internal float end;
    Action complete;

    /// <summary>
    /// Returns nothing here, whereas DOTween's OnComplete returns the tween so calls can chain.
    /// </summary>
    public void OnComplete (Action action) => complete = action;

    void Update ()
    {
        if (Time.time >= end) {
            enabled = false;
            complete?.Invoke ();
        }
    }
}

public static class ShortcutExtensions
{
    public static Tweener DOPunchScale (this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
    {
        Tweener tween = target.gameObject.AddComponent<Tweener> ();
        tween.end = Time.time + duration;
        return tween;
    }

    public static Tweener DOPunchPosition (this Transform target, Vector3 punch, float duration) => target.DOPunchScale (punch, duration);

    public static void DOKill (this Transform target)
    {
        foreach (Tweener tween in target.gameObject.components.OfType<Tweener> ()) {
            tween.enabled = false;
        }
    }
}
