/*
 * A pooled hit marker. PunchSpawner takes a Punch from its pool and places it. The Punch then
 * scales in, fades out and deactivates itself so it can be reused. Init resets scale and alpha
 * every time, because a reused instance keeps the values left by its last fade.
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
    public class Punch : MonoBehaviour
    {
        Image image;

        void Awake()
        {
            image = GetComponent<Image>();
        }

        public void Init(Vector3 position)
        {
            transform.position = position;
            transform.localScale = Vector3.zero;
            image.color = image.color.NewA(1f);

            iTween.ScaleTo(gameObject, Vector3.one, 0.2f);
            // The fade starts once the 0.2 s scale-up ends. iTween calls Recycle by name when the
            // fade completes, so the method must keep that name.
            iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 0.3f, "delay", 0.2f, "oncomplete", "Recycle"));
        }

        void Recycle()
        {
            // Stops any tweens still running on the object before deactivating it.
            iTween.Stop(gameObject);
            gameObject.SetActive(false);
        }
    }

    public class PunchSpawner : EzPool<Punch, PunchSpawner>
    {
        public Punch Spawn(Vector3 position)
        {
            Punch punch = Create();
            punch.Init(position);
            return punch;
        }
    }
}
