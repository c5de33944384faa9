using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A damage number that rises from where it is spawned and fades out over lifetime, then goes
/// back to its pool.
/// </summary>
public class HurtText : MonoBehaviour
{
    public float lifetime = 1f;

    public float rise = 50f;

    Text text;

    Vector3 start;

    float time;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    public void Init(Vector3 position, float damage)
    {
        start = position;
        time = 0f;
        transform.position = position;
        text.text = "-" + Mathf.RoundToInt(damage);
        SetAlpha(1f);
    }

    void Update()
    {
        time += Time.deltaTime;
        float t = Mathf.Min(time / lifetime, 1f);
        transform.position = start + Vector3.up * (rise * t);
        SetAlpha(1f - t);
        if (time >= lifetime) gameObject.SetActive(false);
    }

    void SetAlpha(float alpha)
    {
        Color color = text.color;
        color.a = alpha;
        text.color = color;
    }
}
