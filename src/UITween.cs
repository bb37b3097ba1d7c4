/*
 * Shows and hides panels by a shared name. On Awake, each instance records its starting local
 * position and registers in a static list. The static calls act on every live panel with that
 * name: they either tween its scale to one or zero, or set its scale and position at once. The
 * tweens run on unscaled time, so they play while the game is paused.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>A UI panel that shows (scale one) and hides (scale zero) by its tween name.</summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public float duration = 0.3f;
    /// <summary>The second place the panel can stand, for SetTweenTarget.</summary>
    public Vector3 targetPosition;

    private Vector3 showPosition;
    private Tween running;
    private static readonly List<UITween> all = new List<UITween>();

    void Awake()
    {
        showPosition = transform.localPosition;
        all.Add(this);
    }

    void OnDestroy()
    {
        all.Remove(this);
    }

    static void ForEach(string name, System.Action<UITween> action)
    {
        // Drops destroyed panels first, and loops over a copy so the list may change during the
        // loop.
        all.RemoveAll(t => t == null);
        foreach (UITween t in all.ToArray())
        {
            if (t.tweenName == name)
            {
                // Kills a running tween first, so an older hide still playing can't fight a new
                // show.
                if (t.running != null) t.running.Kill();
                action(t);
            }
        }
    }

    public static void ShowTween(string name)
    {
        ForEach(name, t => t.running = t.transform.DOScale(Vector3.one, t.duration).SetUpdate(true));
    }

    public static void HideTween(string name)
    {
        ForEach(name, t => t.running = t.transform.DOScale(Vector3.zero, t.duration).SetUpdate(true));
    }

    public static void SetTweenShow(string name)
    {
        ForEach(name, t => { t.transform.localPosition = t.showPosition; t.transform.localScale = Vector3.one; });
    }

    public static void SetTweenHide(string name)
    {
        ForEach(name, t => t.transform.localScale = Vector3.zero);
    }

    public static void SetTweenTarget(string name)
    {
        ForEach(name, t => { t.transform.localPosition = t.targetPosition; t.transform.localScale = Vector3.one; });
    }
}
