/*
 * Base for skills that are added to a role at runtime as components. Cast looks up the named
 * skill's data, attaches the component type the data names and starts it. Starting resets the
 * shared duration and cooldown timers, notifies the role, then runs the subclass effect. The skill
 * then watches its duration timer, and at zero it undoes its effect and removes itself.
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
    public abstract class Skill : MonoBehaviour
    {
        protected SkillManager.Datum datum;

        protected Role role;

        public static void Cast(GameObject target, string name)
        {
            var datum = SkillManager.instance.skills[name];
            Debug.Log("datum.type=" + datum.type);
            // The type comes from the skill name, so a skill named Fury needs a class
            // TestDataDriven.SkillFury deriving from Skill. AddComponent runs Awake before datum
            // is assigned, so Awake must not read datum.
            Skill skill = target.AddComponent(datum.type) as Skill;
            skill.datum = datum;
            skill.Cast();
        }

        protected virtual void Awake()
        {
            role = GetComponent<Role>();
        }

        public virtual void Cast()
        {
            // Subscribes before the datum resets its timers, so every later duration change is
            // watched.
            datum.durationTime.AddObserver(UpdateValue);
            datum.OnCast();
            role.OnCastSkill(datum.name);
            OnCast();
        }

        protected abstract void OnCast();

        public void UpdateValue(float value)
        {
            // SkillManager clamps duration at zero, so Finish runs once the countdown reaches it.
            if (datum.isFinish)
            {
                Finish();
            }
        }

        public virtual void Finish()
        {
            OnFinish();
            // Unsubscribing before Destroy keeps the shared datum from calling back into a removed
            // component.
            datum.durationTime.RemoveObserver(UpdateValue);
            Destroy(this);
        }

        protected abstract void OnFinish();
    }
}
