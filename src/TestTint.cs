/*
 * On a left mouse press that HitTest reports as landing on this transform, turns its
 * SpriteRenderer white, the color TestGuideStep5 checks for.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class TestTint : MonoBehaviour
{
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            if (transform.HitTest())
            {
                GetComponent<SpriteRenderer>().color = Color.white;
            }
        }
    }
}
