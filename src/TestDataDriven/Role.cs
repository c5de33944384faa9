/*
 * A combat role that fills an action bar over time and attacks its target each time the bar passes
 * the attack interval. Its stats come from RoleManager data keyed by the GameObject name. Health
 * and attack progress are observable properties whose observers drive the two bar fills. An attack
 * is a DOTween rotation out and back, and damage reaches the target only when the first rotation
 * completes. Skills pause attacks through freezing and show their timers through
 * skillStateSpawner.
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
    public class Role : MonoBehaviour
    {
        public RoleManager.Datum datum { get; set; }
        public FloatObservableProperty health { get; set; }
        public FloatObservableProperty attackTime { get; set; }

        public GameObject body;

        public Image bodyImage;

        public Image healthBar;

        public Image actionBar;

        /// <summary>
        /// A role is dead once health is at or below zero; dead roles neither attack nor take
        /// further hits.
        /// </summary>
        public bool dead { get { return health.Value <= 0f; } }

        public Role target;

        public bool freezing;

        public SkillStateSpawner skillStateSpawner;

        RectTransform _rectTransform;
        /// <summary>
        /// Lazily caches the transform cast to RectTransform; the cast requires the role to sit on
        /// a UI element.
        /// </summary>
        protected RectTransform rectTransform { get { return _rectTransform ?? (_rectTransform = (RectTransform)transform); } }

        protected Rect worldRect { get { return rectTransform.GetWorldRect(); } }

        protected Vector3 hitPosition { get { return worldRect.RandomPosition(); } }

        protected virtual void Awake()
        {
            // The GameObject name must be a key in RoleManager's roles, and health starts at the
            // datum's full value.
            datum = RoleManager.instance.roles[name];
            health = new FloatObservableProperty();
            health.Value = datum.health;
            health.AddObserver(UpdateHealthBar);
            attackTime = new FloatObservableProperty();
            attackTime.AddObserver(UpdateActionBar);
        }

        protected virtual void Update()
        {
            AutoAttack();
        }

        void AutoAttack()
        {
            if (dead || freezing) return;

            // Progress grows by atkSpd per second, so with atkSpd 2 and attackInterval 3 it passes
            // 3 after 1.5 s. At most one attack fires per frame. The overshoot is kept, so 3.1
            // becomes 0.1 rather than 0.
            float value = attackTime.Value + Time.deltaTime * datum.atkSpd;
            if (value > datum.attackInterval)
            {
                Attack();
                value -= datum.attackInterval;
            }
            attackTime.Value = value;
        }

        void UpdateHealthBar(float value)
        {
            // Fill is current health over full health, so 30 of 120 gives 0.25.
            healthBar.fillAmount = value / datum.health;
        }

        void UpdateActionBar(float value)
        {
            actionBar.fillAmount = value / datum.attackInterval;
        }

        public virtual void Attack()
        {
            // Tilts the body 10 degrees over 0.25 s; OnAttack runs at the end of the tilt, applies
            // the damage and rotates back.
            body.transform.DOLocalRotate(new Vector3(0f, 0f, 10f), 0.25f).OnComplete(OnAttack);
        }

        void OnAttack()
        {
            // target must be assigned; if the target is already dead, its OnHit returns without
            // effect.
            target.OnHit(datum.damage);
            body.transform.DOLocalRotate(Vector3.zero, 0.25f);
        }

        public virtual void OnHit(float damage)
        {
            if (dead) return;

            Singleton<PunchSpawner>.GetInstance().Spawn(hitPosition);
            Singleton<HurtTextSpawner>.GetInstance().Spawn(worldRect.center, damage);

            // Damage at or above the remaining health sets health to zero and calls Die. Later
            // hits return early on the dead check, so Die runs once; 15 damage at 10 health leaves
            // 0.
            if (health.Value <= damage)
            {
                health.Value = 0f;
                Die();
            }
            else
            {
                health.Value -= damage;
            }
        }

        public virtual void Die()
        {
        }

        public virtual void OnCastSkill(string skillName)
        {
            // Roles without a spawner still cast skills, just without a state indicator.
            if (skillStateSpawner != null)
            {
                skillStateSpawner.Spawn(skillName);
            }
        }
    }
}
