using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// While playing, fades its Graphic in from minAlpha to maxAlpha and out again, over duration
/// each way. Stop puts back the colour it had before Play.
/// </summary>
public class TweenFade : MonoBehaviour
{
    public float duration = 0.5f;

    public float minAlpha = 0f;

    public float maxAlpha = 1f;

    Graphic graphic;

    Color color;

    bool playing;

    float time;

    void Awake()
    {
        graphic = GetComponent<Graphic>();
    }

    public void Play()
    {
        if (!playing) color = graphic.color;
        playing = true;
        time = 0f;
        SetAlpha(minAlpha);
    }

    public void Stop()
    {
        if (!playing) return;
        playing = false;
        graphic.color = color;
    }

    void Update()
    {
        if (!playing) return;

        time += Time.deltaTime;
        // 0 to 1 and back every two durations.
        float phase = time / duration % 2f;
        float t = phase <= 1f ? phase : 2f - phase;
        SetAlpha(minAlpha + (maxAlpha - minAlpha) * t);
    }

    void SetAlpha(float alpha)
    {
        Color c = graphic.color;
        c.a = alpha;
        graphic.color = c;
    }
}
