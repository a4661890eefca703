// Stand-in for the NGUI widget library (not NGUI itself): the widgets and tweens that the game's
// scripts call, with those members only.
using System;
using UnityEngine;

public class UISlider : MonoBehaviour
{
    float current;

    public float value
    {
        get => current;
        set => current = Math.Clamp(value, 0f, 1f);
    }
}

public class UILabel : MonoBehaviour
{
    public string text { get; set; }
}

public class UIButton : MonoBehaviour
{
    public string normalSprite { get; set; }
}

// While enabled, springs its localPosition to target in unscaled time, so it moves while the game
// is frozen; then disables itself.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, 1f - MathF.Exp(-strength * Time.unscaledDeltaTime));
        if ((transform.localPosition - target).magnitude < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}

// While enabled, turns localEulerAngles from `from` to `to` over duration seconds; then disables
// itself.
public class TweenRotation : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    float factor;

    public void ResetToBeginning()
    {
        factor = 0;
        transform.localEulerAngles = from;
    }

    void Update()
    {
        factor += Time.deltaTime / duration;
        transform.localEulerAngles = Vector3.Lerp(from, to, factor);
        if (factor >= 1)
            enabled = false;
    }
}
