/*
 * Guide overlay for map 0 that shows a tap hint or a drag hint until that map's warehouse holds
 * wool. A persistent flag records that the guide was passed. The wool observer sets the flag when
 * wool appears, and destroys the overlay whenever the flag is set, including at Start for a
 * returning player. Each frame the state follows touches: with no touch the tap animation sits
 * over the guide spawn point, and during a touch the slide image moves from that point toward the
 * warehouse, restarting each time the state's duration elapses.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideUi : MonoBehaviour
{
    [SerializeField]
    private Transform firstGeneratePos;

    [SerializeField]
    private Transform innerWarehousePos;

    [SerializeField]
    private GameObject clickAnim;

    [SerializeField]
    private GameObject slideImage;

    private BoolPersistentProperty havePassGuide;

    public const string havePassGuideStr = "HavePassGuide";

    [SerializeField]
    private float[] timeDurations; //每个状态持续时间， 0:点击指引  1:滑动指引

    private int currentState; //当前状态

    private float thisStateStartTime = 0; //本状态开始时间

    private void Start()
    {
        havePassGuide = new BoolPersistentProperty(havePassGuideStr, false, true);

        firstGeneratePos = Singleton<AnimalSpawnController>.instance.GetGuideSpawnPoint();
        innerWarehousePos = Singleton<InnerWarehouse>.instance.transform;
        ObservableProperty<double>.GetGlobal("WarehouseWoolAtMap0").AddObserver(OnMap0WoolChange);
        OnMap0WoolChange(ObservableProperty<double>.GetValue("WarehouseWoolAtMap0"));

        // With two durations this starts in state 1, so the first Update either switches to 0 or,
        // under a touch, keeps 1 and restarts its timer because -10 is long past.
        currentState = timeDurations.Length - 1; //最后一个状态不会执行，将强制设置为开始状态
        thisStateStartTime = -10; //强制设置为开始状态
    }

    private void OnDestroy()
    {
        // Removes the handler added in Start so the global property stops calling it after
        // destruction.
        ObservableProperty<double>.GetGlobal("WarehouseWoolAtMap0").RemoveObserver(OnMap0WoolChange);
    }

    private void OnMap0WoolChange(double value)
    {
        if (value > 0)
        {
            // Any wool marks the guide passed for good; nothing here sets the flag back to false.
            havePassGuide.Value = true;
        }

        if (havePassGuide.Value)
        {
            // Runs on every wool change, including the call from Start, so an already passed guide
            // is removed at once.
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        CheckStateChange();
        OnState();
    }

    //若状态发生改变，执行状态改变
    private void CheckStateChange()
    {
        if (Input.touchCount == 0 && currentState != 0)
        {
            ChangeToState(0);
        }
        else if (Input.touchCount > 0 && currentState != 1)
        {
            ChangeToState(1);
        }

        //若状态持续时间结束，重新开始计时
        if (Time.realtimeSinceStartup - thisStateStartTime > timeDurations[currentState])
        {
            // In state 1 this sends the slide back to the spawn point, since OnState derives its
            // position from this start time.
            thisStateStartTime = Time.realtimeSinceStartup;
        }
    }

    //改变到新状态
    private void ChangeToState(int newState)
    {
        //每次状态切换关掉所有动画
        clickAnim.SetActive(false);
        slideImage.SetActive(false);
        // Resetting the start time makes a newly entered slide begin at the spawn point.
        thisStateStartTime = Time.realtimeSinceStartup;
        currentState = newState;

        switch(newState)
        {
            case 0:
                clickAnim.SetActive(true);
                break;
            case 1:
                slideImage.SetActive(true);
                break;
        }
    }

    private Vector3 GetFirstGenerateScreenPos()
    {
        // Recomputed every frame so the hints follow camera movement.
        return Camera.main.WorldToScreenPoint(firstGeneratePos.position).NewZ(0);
    }

    private Vector3 GetInnerWarehouseScreenPos()
    {
        return Camera.main.WorldToScreenPoint(innerWarehousePos.position).NewZ(0);
    }

    //根据状态确定操作
    private void OnState()
    {
        switch (currentState)
        {
            case 0:
                //点击指引状态
                clickAnim.transform.position = GetFirstGenerateScreenPos();
                break;
            case 1:
                //滑动指引状态
                var firstGenerateScreenPos = GetFirstGenerateScreenPos();
                var innerWarehouseScreenPos = GetInnerWarehouseScreenPos();
                // With a 2 second duration, 0.5 seconds in gives 0.25, a quarter of the way. It
                // stays at most 1 because CheckStateChange resets the start time earlier in the
                // same frame.
                var nowRate = (Time.realtimeSinceStartup - thisStateStartTime) / timeDurations[1];

                slideImage.transform.position = Vector3.Lerp(firstGenerateScreenPos, innerWarehouseScreenPos, nowRate);
                break;
        }
    }
}
