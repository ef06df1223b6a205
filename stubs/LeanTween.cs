// Replacement for the asset-store LeanTween library, written from its callers: moveX on a
// RectTransform with setEase and setDelay. A hidden object's Update drives the tweens with the
// frames' time; each ends exactly at its target. The spring curve is this file's own.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    linear,
    easeSpring
}

public class LTDescr
{
    internal RectTransform rect;
    internal float from, to, time, delay, elapsed;
    internal bool begun;
    internal LeanTweenType ease = LeanTweenType.linear;

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    /// <summary>Moves on by the frame's time; false once the tween is over.</summary>
    internal bool Step(float deltaTime)
    {
        if (!rect) return false;
        elapsed += deltaTime;
        if (elapsed < delay) return true;
        if (!begun)
        {
            begun = true;
            from = rect.anchoredPosition3D.x;
        }
        float t = time > 0f ? (elapsed - delay) / time : 1f;
        float k = t >= 1f ? 1f : ease == LeanTweenType.easeSpring ? 1f - (float)(Math.Cos(t * Math.PI * 2.5) * Math.Exp(-5.0 * t)) : t;
        Vector3 p = rect.anchoredPosition3D;
        rect.anchoredPosition3D = new Vector3(from + (to - from) * k, p.y, p.z);
        return t < 1f;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static Driver driver;

    class Driver : MonoBehaviour
    {
        void Update() { tweens.RemoveAll(tween => !tween.Step(Time.deltaTime)); }
    }

    public static LTDescr moveX(RectTransform rectTrans, float to, float time)
    {
        if (!driver)
        {
            tweens.Clear();
            var go = new GameObject("~LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<Driver>();
        }
        var tween = new LTDescr { rect = rectTrans, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }
}
