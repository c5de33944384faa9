/*
 * Switches the bottom area between a skill list and a reward list so that exactly one is visible.
 * The button for the list already on screen is disabled, which leaves only the other one
 * pressable. The bottom strip sprite in AdaptLayout is swapped to match, and Start opens the skill
 * list first.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class BottomSwitch : MonoBehaviour
{
    [SerializeField]
    private Button skillButtonScrollViewButton;

    [SerializeField]
    private Button rewardButtonScrollViewButton;

    [SerializeField]
    private GameObject skillButtonScrollView;

    [SerializeField]
    private GameObject rewardButtonScrollView;

    [SerializeField]
    private Sprite bottomSwitchToOnSkillShow;

    [SerializeField]
    private Sprite bottomSwitchToOnRewardShow;

    [SerializeField]
    private AdaptLayout adaptLayout;

    private void Start()
    {
        OnClickedSwitchButton(true);
    }

    [SkipRename]
    public void OnClickedSwitchButton(bool showSkill)
    {
        skillButtonScrollViewButton.interactable = !showSkill;
        rewardButtonScrollViewButton.interactable = showSkill;

        skillButtonScrollView.SetActive(showSkill);
        rewardButtonScrollView.SetActive(!showSkill);

        if (showSkill)
        {
            adaptLayout.BottomChangeSprite(bottomSwitchToOnSkillShow);
        }
        else
        {
            adaptLayout.BottomChangeSprite(bottomSwitchToOnRewardShow);
        }
    }
}
