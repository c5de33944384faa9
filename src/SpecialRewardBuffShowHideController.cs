/*
 * At start, creates generateCount BuffProgressIcon children and initializes each with its index.
 * Every checkInterval seconds of real time, if a rewarded video is ready, it offers a random buff
 * that is not yet enabled through the special buff button. Each offer also plays a sound and logs
 * an analytics event.
 */
using Beebyte.Obfuscator;
using System.Collections.Generic;
using UnityEngine;

public class SpecialRewardBuffShowHideController : MonoBehaviour {
    private float lastCheckTime;
	
	[SerializeField]
    private SpecialRewardBuffButton specialBuffButton;

	[SerializeField]
	private BuffProgressIcon prefab;

    [SerializeField]
    private float checkInterval = 90;

    [SerializeField]
    private float specialBuffShowTime = 5;

	[SerializeField]
	private int generateCount = 4;

	private void Start() {
		// Real time keeps the interval running even when the time scale changes.
		lastCheckTime = Time.realtimeSinceStartup;

		for (int i = 0; i < generateCount; i++) {
			BuffProgressIcon buffProgressIcon = Instantiate(prefab);
			
			buffProgressIcon.transform.parent = this.transform;
			// Assigning the parent keeps the world scale, so the local scale is reset to one
			// afterwards.
			buffProgressIcon.transform.localScale = Vector3.one;
			
			buffProgressIcon.Init(i);
		}
	}

	private void Update() {
		if (Time.realtimeSinceStartup >= lastCheckTime + checkInterval) {
			// The timer resets even when no video is ready, so the next try waits a full interval.
			lastCheckTime = Time.realtimeSinceStartup;

			if (EzAds.IsRewardedVideoReady()) {
				ShowRandomUnenabledSpecialBuffButton();
			}
		}
	}

	private void ShowRandomUnenabledSpecialBuffButton() {
		List<int> buffs = BaseManager<BuffManager>.instance.GetUnenabledBuffs();

		if (buffs.Count > 0) {
			// Random.Range with int arguments excludes the maximum, so the index runs from 0 to
			// Count - 1.
			int buff = buffs[Random.Range(0, buffs.Count)];

			specialBuffButton.Init(buff);

			BaseManager<AudioManager>.instance.PlaySound("AdsBuff");

			EzAnalytics.LogEvent("AdsBuffX2", BaseManager<BuffManager>.instance.GetRewardName(buff), "Ask");
		}
	}
}
