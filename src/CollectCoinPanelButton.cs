/*
 * Button that opens the coin collection panel, enabled only while the global
 * UncollectedCoinAtCurrentMap value is above double.Epsilon. A coroutine started in Start wakes
 * every buttonScaleInterval real-time seconds. If coins are waiting at that moment, it pulses the
 * button and sweeps a light image from a start marker to an end marker over the same span.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Beebyte.Obfuscator;

public class CollectCoinPanelButton : MonoBehaviour
{
    [SerializeField]
    private Image lightImage;

    [SerializeField]
    private GameObject lightStartPos;

    [SerializeField]
    private GameObject lightEndPos;

    [SerializeField]
    private Button button;

    [SerializeField]
    private float buttonScaleInterval = 60; //按钮标度周期

    [SerializeField]
    private float scale = 1.2f;

    [SerializeField]
    private int scaleTimes = 4;

    [SerializeField]
    private float scaleTime = 0.25f;

    private void Start()
    {
        StartCoroutine(ShowScaleWithInterval(buttonScaleInterval));

        // Registers for changes, then applies the current value so the button starts in the right
        // state.
        ObservableProperty<double>.GetGlobal("UncollectedCoinAtCurrentMap").AddObserver(OnUncollectedCoinAtCurrentMapChange);
        OnUncollectedCoinAtCurrentMapChange(ObservableProperty<double>.GetValue("UncollectedCoinAtCurrentMap"));
    }

    IEnumerator ShowScaleWithInterval(float intervalInRealTime)
    {
        while (true)
        {
            // Real time keeps the rhythm independent of Time.timeScale; the loop stops only when
            // the object is deactivated or destroyed.
            yield return new WaitForSecondsRealtime(intervalInRealTime);
            if (ObservableProperty<double>.GetValue("UncollectedCoinAtCurrentMap") > double.Epsilon)
                ScaleButton();
        }
    }

    private void ScaleButton()
    {
        // With 4 yoyo loops of 0.25 seconds, the button grows and shrinks twice over one second
        // and ends at its starting scale.
        transform.DOScale(scale, scaleTime).SetLoops(scaleTimes, LoopType.Yoyo).SetEase(Ease.InOutSine);
        lightImage.transform.position = lightStartPos.transform.position;
        // The light travels for the whole pulse, scaleTime * scaleTimes, so both finish together.
        lightImage.transform.DOMove(lightEndPos.transform.position, scaleTime * scaleTimes).SetEase(Ease.Linear);
    }

    [SkipRename]
    public void OnClickedCollectUncollectedCoinButton()
    {
        // Uses the same threshold as the interactable state.
        if (ObservableProperty<double>.GetValue("UncollectedCoinAtCurrentMap") > double.Epsilon)
        {
            Panel.Open("CollectCoinPanel", null, null);
            BaseManager<AudioManager>.instance.PlaySound("collect", 1f);
        }
    }

    private void OnUncollectedCoinAtCurrentMapChange(double value)
    {
        button.interactable = value > double.Epsilon;
    }
}
