/*
 * Binds a UI button to one named skill of the current map. Init fills in the name and icon,
 * subscribes to the skill's level, the skill's cost and the global DCoins value, and then applies
 * each value once. A level change sets the level label, the progress bar and the normal or special
 * sprites. Cost and coin changes decide whether the button works, which toggles a mask and starts
 * or stops a looping arrow tween. A click plays a sound chosen by that state and then always
 * requests the upgrade.
 */
using Beebyte.Obfuscator;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SkillButton : MonoBehaviour {
	[SerializeField]
	private Image background;

	[SerializeField]
	private Text skillNameText;
	[SerializeField]
	private Text skilLevelText;

	[SerializeField]
	private Text skillCostText;

	[SerializeField]
	private Image skillProgress;
	[SerializeField]
	private Image skillProgressFill;
	private string skillName;

	/// <summary>
	/// Each specialLevelInterval levels form one progress cycle; with 25, the last level of each
	/// cycle is 24, 49, 74 and so on.
	/// </summary>
	[SerializeField]
	private int specialLevelInterval = 25;
	[SerializeField]
	private Image skillIcon;

	[SerializeField]
	private Sprite normalBackground;

	[SerializeField]
	private Sprite specialBackground;

	[SerializeField]
	private Image levelTextBg;

	[SerializeField]
	private Sprite normalLevelBackground;

	[SerializeField]
	private Sprite specialLevelBackground;
	
	[SerializeField]
	private Image arrowImage;

	[SerializeField]
	private Sprite normalArrow;

	[SerializeField]
	private Sprite specialArrow;

	/// <summary>
	/// Captured in Awake so the arrow can be returned to this position after its tween is killed.
	/// </summary>
	private Vector3 arrowImageStartPos;

	[SerializeField]
	private Vector2 moveRange;

	[SerializeField]
	private float moveTime;

	[SerializeField]
	private GameObject buttonMask;

	/// <summary>
	/// Remembers whether the button currently works, so SetButtonInteractable starts the tween only
	/// on a change from false to true and stops it only on a change from true to false.
	/// </summary>
	private bool buttonWork;

	private void Awake() {
		arrowImageStartPos = arrowImage.rectTransform.localPosition;
	}

	public void Init(string skillName) {
		this.skillName = skillName;
		
		skillNameText.text = Localization.GetText(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetRawSkillNameInCurrentMap(skillName));
		skillIcon.sprite = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetSkillIconBySkillName(skillName);

		BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel(skillName).AddObserver(OnSkillLevelChange);
		BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillCost(skillName).AddObserver(OnSkillCostChange);

		// Forced false so the cost check below treats this as a fresh start and starts the arrow
		// loop if coins cover the cost.
		buttonWork = false;
		OnSkillLevelChange(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel(skillName).Value);
		OnSkillCostChange(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillCost(skillName).Value);

		ObservableProperty<double>.GetGlobal("DCoins").AddObserver(OnCoinChange);

		OnCoinChange(ObservableProperty<double>.GetValue("DCoins"));
	}

	private void OnDestroy() {
		// If Init never ran, there is no skill name and no observers to remove.
		if (string.IsNullOrEmpty(skillName)) {
			return;
		}
		BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel(skillName).RemoveObserver(OnSkillLevelChange);
		BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillCost(skillName).RemoveObserver(OnSkillCostChange);
		ObservableProperty<double>.GetGlobal("DCoins").RemoveObserver(OnCoinChange);
	}

	private bool ShowProgress(int level) {
		return BaseManager<CurrentMapFarmFactorySkillManager>.instance.NotMaxLevel(level) && BaseManager<CurrentMapFarmFactorySkillManager>.instance.ShowSkillProgress(skillName);
	}

	private bool IsSpecialLevel(int level, bool showProgress) {
        // Level 0 is always special. Any other level is special only when it is the last of its
        // interval and progress is shown; with interval 25, level 49 gives 49 % 25 = 24, which
        // equals 25 - 1.
        return level == 0 || (level % specialLevelInterval == specialLevelInterval - 1 && showProgress);
	}

	private bool IsSpecialLevel(int level) {
		bool showProgress = ShowProgress(level);
		return IsSpecialLevel(level, showProgress);
	}

	public void OnSkillLevelChange(int value) {
		if (value == 0) {
			skilLevelText.text = "NEW";
		}
		else if (BaseManager<CurrentMapFarmFactorySkillManager>.instance.NotMaxLevel(value)) {
			skilLevelText.text = "Lv." + value;
		}
		else {
			skilLevelText.text = "MAX";
		}

		bool showProgress = ShowProgress(value);

		skillProgress.gameObject.SetActive(showProgress);

		if (IsSpecialLevel(value)) {
			background.sprite = specialBackground;
			levelTextBg.sprite = specialLevelBackground;
			arrowImage.sprite = specialArrow;
		}
		else {
			background.sprite = normalBackground;
			levelTextBg.sprite = normalLevelBackground;
			arrowImage.sprite = normalArrow;
		}

		// The fill shows progress within the current interval; level 30 with interval 25 gives 5 /
		// 25 = 0.2.
		skillProgressFill.fillAmount = (float)(value % specialLevelInterval) / specialLevelInterval;

		RefreshArrowImageShowHide();
	}

	private void RefreshArrowImageShowHide() {
		bool showUp = BaseManager<CurrentMapFarmFactorySkillManager>.instance.NotMaxLevel(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel(skillName));
		bool affordable = ObservableProperty<double>.GetValue("DCoins") >= BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillCost(skillName).Value;

		// The arrow shows only while the skill can still level up and the coins cover the cost.
		arrowImage.gameObject.SetActive(showUp && affordable);
	}

	public void OnSkillCostChange(double value) {
		// A negative cost stands for the maximum: it shows Max and can never make the button
		// interactable.
		if (value >= 0) {
			skillCostText.text = "$" + Digit.Format(value, 3);
		}
		else {
			skillCostText.text = "Max";
		}

		SetButtonInteractable(value >= 0 && value <= ObservableProperty<double>.GetValue("DCoins"));
	}

	[SkipRename]
	public void OnClickedSkillButton() {
		// buttonWork chooses only the sound; UpgradeSkill is called whether or not the button
		// works.
		if (buttonWork) {
			if (IsSpecialLevel(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillLevel(skillName))) {

				BaseManager<AudioManager>.instance.PlaySound("upgrade2");
			}
			else {

				BaseManager<AudioManager>.instance.PlaySound("upgrade1");
			}
		}
		else {

			BaseManager<AudioManager>.instance.PlaySound("error");
		}


		BaseManager<CurrentMapFarmFactorySkillManager>.instance.UpgradeSkill(skillName);
	}

	private void OnCoinChange(double value) {
		double cost = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillCost(skillName).Value;
		// Uses the same rule as OnSkillCostChange, but with the new coin value; a cost of 100 is
		// enabled by 120 coins and disabled by 80.
		bool interactive = cost >= 0 && value >= cost;

		SetButtonInteractable(interactive);

		RefreshArrowImageShowHide();
	}

	private void SetButtonInteractable(bool interactable) {
		if (interactable) {
			if (!buttonWork) {
				// Loops without end, moving the arrow's anchor to moveRange and back, each way
				// taking moveTime.
				arrowImage.rectTransform.DOAnchorPos(moveRange, moveTime).SetEase(Ease.InOutCubic).SetLoops(-1, LoopType.Yoyo);
			}
		}
		else {
			if (buttonWork) {
				// The tween is killed first; otherwise it would keep overwriting the reset
				// position.
				arrowImage.rectTransform.DOKill();
				arrowImage.rectTransform.localPosition = arrowImageStartPos;
			}
		}
		
		buttonWork = interactable;
		buttonMask.SetActive(!interactable);
	}
}
