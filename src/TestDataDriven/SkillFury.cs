/*
 * A skill that raises the role's attack speed by a percentage for its duration and lights a glow
 * on the role's child named Holo. The same modifier instance is added on cast and removed on
 * finish, so the removal matches what was added.
 */
using System;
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
    public class SkillFury : Skill
    {
        private Transform holo;

        StateModifier modifier;

        protected override void OnCast()
        {
            if (modifier == null)
            {
                // Built once per component from the effect value at cast time; with the default
                // factors this is 10 at level 0 and 120 at level 1.
                modifier = new StateModifier(StateModifier.Type.PercentAdd, datum.effecity);
            }
            role.datum.atkSpdGlobalFactor.AddModifier(modifier);

            // The role needs a child named Holo with Image and TweenFade components.
            holo = role.transform.Find("Holo");
            holo.GetComponent<Image>().enabled = true;
            holo.GetComponent<TweenFade>().Play();
        }

        protected override void OnFinish()
        {
            role.datum.atkSpdGlobalFactor.RemoveModifier(modifier);
            if (holo != null)
            {
                holo.GetComponent<Image>().enabled = false;
                holo.GetComponent<TweenFade>().Stop();
            }
        }
    }
}
