/*
 * Holds every skill's configuration and live timers, keyed by name, and counts the active timers
 * down every frame. Each Datum derives its effect, duration and cooldown linearly from a
 * persistent level. Its observable duration and cooldown timers are set to full on cast and
 * lowered to zero by Update. Skills, skill buttons and state indicators all read these timers, so
 * one Datum is shared by everything that uses that skill name.
 */
using System;
using System.Collections.Generic;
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
    public class SkillManager : BaseManager<SkillManager>
    {
        [Serializable]
        public class Datum
        {
            public string name;

            public Color color;

            /// <summary>
            /// Each stat is factor1 times level plus factor2; with the defaults, level 0 gives 10
            /// and level 2 gives 230.
            /// </summary>
            public float effecityFactor1 = 110f;

            public float effecityFactor2 = 10f;

            public float durationFactor1 = 110f;

            public float durationFactor2 = 10f;

            public float cooldownFactor1 = 110f;

            public float cooldownFactor2 = 10f;

            /// <summary>
            /// Set in Initialize, persisted under the skill's own name with a default of 0.
            /// </summary>
            public IntPersistentProperty level { get; set; }

            /// <summary>
            /// Locates the Skill subclass by name; Type.GetType returns null when no type with this
            /// name is found in the calling assembly or mscorlib.
            /// </summary>
            public string className { get { return "TestDataDriven.Skill" + name; } }

            public Type type { get { return Type.GetType(className); } }

            public float effecity { get { return effecityFactor1 * (int)level + effecityFactor2; } }

            public float duration { get { return durationFactor1 * (int)level + durationFactor2; } }

            public float cooldown { get { return cooldownFactor1 * (int)level + cooldownFactor2; } }

            public FloatObservableProperty durationTime { get; set; }

            /// <summary>
            /// Finished means the duration timer is at or below zero, which is also true before the
            /// first cast.
            /// </summary>
            public bool isFinish { get { return durationTime.Value <= 0f; } }

            public FloatObservableProperty cooldownTime { get; set; }

            /// <summary>
            /// True when the cooldown timer has run out, meaning the skill is ready.
            /// </summary>
            public bool isCooldown { get { return cooldownTime.Value <= 0f; } }

            public void OnCast()
            {
                durationTime.Value = duration;
                cooldownTime.Value = cooldown;
            }
        }

        public Datum[] skillData;

        public Dictionary<string, Datum> skills;

        protected override void Initialize()
        {
            base.Initialize();

            skills = new Dictionary<string, Datum>();
            foreach (var datum in skillData)
            {
                // Dictionary.Add throws on a duplicate key, so every name in skillData must be
                // unique.
                datum.level = new IntPersistentProperty(datum.name, 0);
                datum.durationTime = new FloatObservableProperty();
                datum.cooldownTime = new FloatObservableProperty();
                skills.Add(datum.name, datum);
            }
        }

        void Update()
        {
            CheckSkillsCooldown();
        }

        void CheckSkillsCooldown()
        {
            foreach (var datum in skillData)
            {
                if (!datum.isFinish)
                {
                    // Timers fall by elapsed seconds and clamp at zero, so 0.01 left in a 0.016 s
                    // frame becomes 0, which the finish and ready checks test for.
                    float value = datum.durationTime.Value - Time.deltaTime;
                    if (value < 0f) value = 0f;
                    datum.durationTime.Value = value;
                }

                if (!datum.isCooldown)
                {
                    float value = datum.cooldownTime.Value - Time.deltaTime;
                    if (value < 0f) value = 0f;
                    datum.cooldownTime.Value = value;
                }
            }
        }

    }
}
