/*
 * Timed reward button that appears when Init is called and hides after displayTime real-time
 * seconds, or on a click, showing a countdown meanwhile. Start builds a shared table of countdown
 * strings once and hides the object, so it stays hidden until Init.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class SpecialRewardBuffButton : RewardBuffButton
{
    [SerializeField]
    private Text remainClickTime;

    private static string[] remainClickTimeStrs;

    private float endDisplayTime;

    [SerializeField]
    private float displayTime = 5;

    [SerializeField]
    private int decimalPlace = 1;
    [SerializeField]
    private int decimalPower = 60;

    private void Start()
    {
        if (remainClickTimeStrs == null)
        {
            // decimalPower to the power decimalPlace, 60 by default, gives the entries per second;
            // displayTime 5 gives ceil(6 * 60) = 360 entries.
            remainClickTimeStrs = new string[Mathf.CeilToInt((displayTime + 1) * Mathf.Pow(decimalPower, decimalPlace))];

            for (int i = 0; i < remainClickTimeStrs.Length; i++)
            {
                // Each entry shows its whole second, so index 300 reads 00:05.
                var sec = i / Mathf.CeilToInt(Mathf.Pow(decimalPower, decimalPlace));
                remainClickTimeStrs[i] = string.Format("00:{0:00}", sec);
            }
        }

        gameObject.SetActive(false);
    }

    public override void Init(int id)
    {
        base.Init(id);
        endDisplayTime = Time.realtimeSinceStartup + displayTime;
        gameObject.SetActive(true);
        Update();
    }

    private void Update()
    {
        int index = Mathf.FloorToInt((endDisplayTime - Time.realtimeSinceStartup) * Mathf.Pow(decimalPower, decimalPlace));
        // The upper clamp is displayTime * 60 = 300, so the text never passes 00:05 and the index
        // stays inside the table.
        index = Mathf.Clamp(index, 0, Mathf.CeilToInt(displayTime * Mathf.Pow(decimalPower, decimalPlace)));

        remainClickTime.text = remainClickTimeStrs[index];

        if (Time.realtimeSinceStartup >= endDisplayTime)
        {
            gameObject.SetActive(false);
        }
    }

    [SkipRename]
    public override void OnClickedRewardBuffButton()
    {
        base.OnClickedRewardBuffButton();

        // The button hides right after any click, whether or not a video was shown.
        endDisplayTime = Time.realtimeSinceStartup;

        gameObject.SetActive(false);
    }
}
