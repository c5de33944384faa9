/*
 * A test button that damages the linked health bar by damage points, 20 by default, on each click.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class TestHurtButton : SimpleButton
{
    public HealthBar healthBar;

    public float damage = 20f;

    public override void OnClick()
    {
        healthBar.Hurt(damage);
    }
}
