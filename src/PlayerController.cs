/*
 * Turns up to maxTouchCount touches into drive-away fields, placed where each touch's ray meets
 * the Plane layer, and skips frames where the pointer is over UI. It also sets the time scale from
 * the game-speed buff and plays cycling tap sounds.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerController : Singleton<PlayerController>
{
    [SerializeField] Transform[] animalDriveAwayFields;
    [SerializeField] int maxTouchCount = 3;
    [SerializeField] float maxRayChesck = 50f;

    [SerializeField] string clickAudioPrefix = "click";
    [SerializeField] int clickAudioCount = 4;
    int thisTapAudio = 0;

    float lastPlay = 0f;
    [SerializeField] float minPlayInterval = 0.5f;

    public void PlayTapAudio()
    {
        if (Time.realtimeSinceStartup > lastPlay + minPlayInterval)
        {
            lastPlay = Time.realtimeSinceStartup;
            AudioManager.instance.PlaySound(clickAudioPrefix + thisTapAudio);
            // Cycles click0 up to click3 with the default count of 4, then wraps to click0; calls
            // closer together than minPlayInterval are dropped.
            thisTapAudio = (thisTapAudio + 1) % clickAudioCount;
        }
    }

    private void Start()
    {
        BuffManager.instance.GetBuffEffect(BuffManager.gameSpeedBuff).AddObserver(OnGameSpeedBuffChange);
        OnGameSpeedBuffChange(BuffManager.instance.GetBuffEffect(BuffManager.gameSpeedBuff).Value);
        AudioManager.instance.PlayMusic();
        FB.LogAppEvent("HelloWorld");
    }

    void OnGameSpeedBuffChange(float value)
    {
        // A buff of 0 leaves normal speed; a buff of 1 doubles it.
        Time.timeScale = value + 1;
    }


    void Update()
    {
        if (EventSystemExtension.IsPointerOverUIObject(EventSystem.current))//防備UI點擊
        {
            return;
        }

        int touchCount = Mathf.Min(maxTouchCount, Input.touchCount);

        for (int i = 0; i < touchCount; i++)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, maxRayChesck, LayerMask.GetMask("Plane")))//設置一個最大射線偵測，偵測到地板，Sheep的趨離場會被啟用
            {
                animalDriveAwayFields[i].gameObject.SetActive(true);
                animalDriveAwayFields[i].position = hit.point;
            }
            else
            {
                animalDriveAwayFields[i].gameObject.SetActive(false);
            }
        }
        // Fields beyond the active touches are switched off, so animalDriveAwayFields needs at
        // least maxTouchCount entries.
        for (int i = touchCount; i < maxTouchCount; i++)
        {
            animalDriveAwayFields[i].gameObject.SetActive(false);
        }
    }
}
