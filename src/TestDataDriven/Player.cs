/*
 * The player-side role, which shakes itself downward on each hit before handing the hit to the
 * shared Role handling.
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
    public class Player : Role
    {
        public override void OnHit(float damage)
        {
            // The shake plays even after death, because the dead check is in the base OnHit.
            iTween.PunchPosition(gameObject, Vector3.down * 10f, 0.5f);
            base.OnHit(damage);
        }
    }
}
