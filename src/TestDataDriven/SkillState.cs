/*
 * A pooled indicator for an active skill. The spawner takes one from its pool and binds it to the
 * skill's shared duration timer. Each timer change updates a radial cover and a countdown text.
 * When the duration runs out, the indicator unsubscribes and deactivates itself for reuse.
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
    public class SkillState : MonoBehaviour
    {
        public FloatText timeText;

        public Image coverImage;

        SkillManager.Datum datum;

        public void Init(string skillName)
        {
            datum = SkillManager.instance.skills[skillName];
            // Init runs on each reuse and Recycle unsubscribes, so a pooled instance watches one
            // timer at a time.
            datum.durationTime.AddObserver(UpdateValue);
            GetComponent<Image>().color = datum.color;
            coverImage.fillAmount = 1f;
            timeText.targetValue = datum.duration;
        }

        public void UpdateValue(float value)
        {
            // The cover shows the fraction left, so 3 s remaining of 12 gives 0.25.
            coverImage.fillAmount = value / datum.duration;
            timeText.targetValue = value;

            if (datum.isFinish)
            {
                Recycle();
            }
        }

        void Recycle()
        {
            datum.durationTime.RemoveObserver(UpdateValue);
            gameObject.SetActive(false);
        }
    }

    public class SkillStateSpawner : EzPool<SkillState, SkillStateSpawner>
    {
        public SkillState Spawn(string skillName)
        {
            SkillState state = Create();
            state.Init(skillName);
            return state;
        }
    }
}
