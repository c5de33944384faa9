/*
 * Shows one buff's icon, whether it is active, a radial fill for its progress and its remaining
 * time as m:ss text. Awake builds a table of 720 preformatted strings once, shared by all
 * instances, so Update looks text up each frame instead of formatting it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffProgressIcon : MonoBehaviour
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Image background;

    [SerializeField]
    private Image fill;

    [SerializeField]
    private Text timeText;

    [SerializeField]
    private int buffId;

    private static string[] timeStrs;

    public void Init(int id)
    {
        buffId = id;

        //UI
        icon.sprite = BaseManager<BuffManager>.instance.GetBuffSprite(buffId);

        // Registers for later changes, then calls the handler with the current value so the
        // initial state shows immediately.
        BaseManager<BuffManager>.instance.GetBuffState(buffId).AddObserver(OnBuffStateChange);
        OnBuffStateChange(BaseManager<BuffManager>.instance.GetBuffState(buffId).Value);
    }

    void OnBuffStateChange(bool isBuffOn)
    {
        background.gameObject.SetActive(isBuffOn);
    }

    private void Update()
    {
        // The fill shows one minus the reported progress: 0.25 gives 0.75.
        fill.fillAmount = 1 - BaseManager<BuffManager>.instance.GetBuffProgress(buffId);
        timeText.text = SecToTimeStr(BaseManager<BuffManager>.instance.GetBuffRemainTime(buffId));
    }

    private void Awake() {
        if (timeStrs == null) {
            // One entry per second for twelve minutes, 0:00 through 11:59; index 125 gives 2:05.
            timeStrs = new string[60 * 12];

            for (int i = 0; i < timeStrs.Length; i++)
            {
                var min = i / 60;
                var sec = i % 60;
                timeStrs[i] = string.Format("{0}:{1:D2}", min, sec);
            }

            // The last slot is overwritten, so any remaining time of 719 seconds or more, after
            // clamping, reads x:xx.
            timeStrs[timeStrs.Length - 1] = "x:xx";
        }
    }

    private string SecToTimeStr(float sec) {
        // Negative times clamp to 0:00 and fractions are floored, so 59.9 seconds shows 0:59.
        int index = Mathf.Clamp(Mathf.FloorToInt(sec), 0, timeStrs.Length - 1);
        return timeStrs[index];
    }
}
