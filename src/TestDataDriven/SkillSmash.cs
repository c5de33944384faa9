/*
 * A skill that deals its effect value as damage to its own role and stops that role attacking
 * until the duration ends.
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
    [Beebyte.Obfuscator.Skip]
    public class SkillSmash : Skill
    {
        protected override void OnCast()
        {
            role.OnHit(datum.effecity);
            // Freezing makes Role.AutoAttack return early, so the action bar also stops filling.
            role.freezing = true;
        }

        protected override void OnFinish()
        {
            role.freezing = false;
        }
    }
}
