/*
 * A UI button for one skill, named by its observable name, that casts the skill on the target.
 * Through the Observer base it watches the skill's cooldownTime. Its cover appears on click and
 * shrinks with the cooldown until the cooldown reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

namespace TestDataDriven
{
    public class SkillButton : Observer<float>
    {
        public string skillName { get { return observableName; } }

        public GameObject target;

        public Text text;

        public Button button;

        public Image cover;

        SkillManager.Datum datum;

        protected override ObservableProperty<float> FindObservableProperty()
        {
            // skillName must be a key in SkillManager's skills, which are built in its Initialize.
            return SkillManager.instance.skills[skillName].cooldownTime;
        }

        protected override void Awake()
        {
            text.text = skillName;
            button.onClick.AddListener(OnClick);
            datum = SkillManager.instance.skills[skillName];
            button.GetComponent<Image>().color = datum.color;
            // At start the cover shows only if the skill is still cooling down.
            cover.gameObject.SetActive(!datum.isCooldown);
            // base.Awake runs after datum and the cover are set up, and UpdateValue reads both.
            base.Awake();
        }

        public override void UpdateValue(float value)
        {
            if (cover.gameObject.activeSelf)
            {
                // Fill is remaining over total cooldown, so 5 s left of a 20 s cooldown gives
                // 0.25.
                cover.fillAmount = value / datum.cooldown;
                if (value <= 0f)
                {
                    cover.gameObject.SetActive(false);
                }
            }
        }

        public void OnClick()
        {
            // Casting resets cooldownTime to the full cooldown, and the reopened cover then tracks
            // it back down.
            Skill.Cast(target, skillName);
            cover.gameObject.SetActive(true);
        }
    }
}
