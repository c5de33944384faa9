/*
 * Floating +$ label that follows the path SaleWoolGainTextPool gives for its life fraction and
 * fades out over totalLifeTime seconds after being enabled, then deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaleWoolGainText : MonoBehaviour
{
    private float startTime;
    private RectTransform rectTransform;

    [SerializeField]
    private Text text;

    [SerializeField]
    private float totalLifeTime = 1.5f;

    private void OnEnable()
    {
        rectTransform = GetComponent<RectTransform>();
        startTime = Time.time;
        // Runs at once so the first frame shows the start position and full opacity rather than
        // the previous run's last state.
        Update();
    }

    private void Update()
    {
        if (startTime + totalLifeTime > Time.time)
        {
            // 0.75 seconds into a 1.5 second life gives 0.5, halfway along the path at half alpha.
            float _lifeRate = (Time.time - startTime) / totalLifeTime;
            rectTransform.position = Singleton<SaleWoolGainTextPool>.instance.GetPositionByLifeRate(_lifeRate);
            text.color = text.color.NewA(1 - _lifeRate);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void SetGainAmount(double newGain)
    {
        text.text = "+$" + Digit.Format(newGain, 3);
    }
}
