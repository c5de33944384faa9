/*
 * Toggles all game audio through the global bool property AudioOn, muting music and sound together
 * in the AudioManager and showing whichever of two icons matches. Start applies the stored value
 * once; each click flips it, reapplies it and logs the new state to analytics.
 */
using UnityEngine;
using UnityEngine.UI;
using Beebyte.Obfuscator;

public class AudioButton : MonoBehaviour
{
  [SerializeField]
  private Image audioOnImage;

  [SerializeField]
  private Image audioOffImage;

  private void Start()
  {
        bool audioOn = ObservableProperty<bool>.GetValue("AudioOn");
        RefreshAudioState(audioOn);
    }

    [SkipRename]
  public void OnClickedAudioButton()
  {
        var audioOn = ObservableProperty<bool>.GetGlobal("AudioOn");
        audioOn.Value = !(bool)audioOn;
        RefreshAudioState((bool)audioOn);
        EzAnalytics.LogEvent("AudioButton", (bool)audioOn ? "AudioOn" : "AudioOff");
  }

  void RefreshAudioState(bool audioOn)
  {
        BaseManager<AudioManager>.instance.muteMusic = !audioOn;
        BaseManager<AudioManager>.instance.muteSound = !audioOn;
        audioOffImage.gameObject.SetActive(!audioOn);
        audioOnImage.gameObject.SetActive(audioOn);
    }
}
