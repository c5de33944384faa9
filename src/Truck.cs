/*
 * Drives one pooled truck through four timed states along positions given by TruckController:
 * state 0 ends by loading wool from the current map's warehouse, state 1 fills a screen-space
 * progress bar, state 2 ends by selling the wool into uncollected coin, and state 3 ends by
 * deactivating the truck. Car and gas models follow the current map's TrucksSize and TrucksSpeed
 * levels, and later level changes play a brief scale pop. OnEnable resets the trip, so a
 * re-enabled truck starts again from state 0.
 */
using UnityEngine;

public class Truck : MonoBehaviour
{
    /// <summary>
    /// -1 matches no id that a non-negative level produces, so the first level callback
    /// instantiates a model.
    /// </summary>
    int currentCarModelId = -1;
    int currentGasModelId = -1;

    int state;
    float currentStateProgress;
    double woolCount;
    GameObject currentCarModel;
    [SerializeField] GameObject[] carModels;
    [SerializeField] Vector3[] carProgressPositions;
    GameObject currentGasModel;
    [SerializeField] GameObject[] gasModels;
    [SerializeField] Vector3[] gasModelPoses;
    TruckWoolProgress truckWoolProgress;

    [SerializeField] GameObject truckJetFire;

    private void OnEnable()
    {
        // The progress bar is taken from its pool only once per truck and reused on later enables.
        if (null == truckWoolProgress)
        {
            truckWoolProgress = TruckWoolProgressPool.instance.Create();
        }
        truckWoolProgress.gameObject.SetActive(true);

        Init();
    }

    void Start()
    {
        // Handlers are applied once with current values, size before speed, so the gas model is
        // placed for the current truck size; the OnTruckUpdate observers added afterwards only
        // animate later changes.
        CurrentMapFarmFactorySkillManager.instance.GetCurrentMapSkillLevel("TrucksSize").AddObserver(OnTruckSizeLevelChange);
        CurrentMapFarmFactorySkillManager.instance.GetCurrentMapSkillLevel("TrucksSpeed").AddObserver(OnTruckSpeedLevelChange);
        OnTruckSizeLevelChange(CurrentMapFarmFactorySkillManager.instance.GetCurrentMapSkillLevel("TrucksSize").Value);
        OnTruckSpeedLevelChange(CurrentMapFarmFactorySkillManager.instance.GetCurrentMapSkillLevel("TrucksSpeed").Value);
        TruckController.instance.truckSpeedBuffMultiplier.AddObserver(OnTruckSpeedUp);
        OnTruckSpeedUp(TruckController.instance.truckSpeedBuffMultiplier.Value);
        CurrentMapFarmFactorySkillManager.instance.GetCurrentMapSkillLevel("TrucksSize").AddObserver(OnTruckUpdate);
        CurrentMapFarmFactorySkillManager.instance.GetCurrentMapSkillLevel("TrucksSpeed").AddObserver(OnTruckUpdate);
    }

    void OnTruckSpeedUp(float value)
    {
        truckJetFire.SetActive(value > 1);
    }

    public void Init()
    {
        state = 0;
        currentStateProgress = 0;
        woolCount = 0;
        RefreshWoolProgress(0);
        StopAllCoroutines();
        transform.localScale = Vector3.one;
    }

    void OnDisable()
    {
        StopAllCoroutines();
        transform.localScale = Vector3.one;
        if (null != truckWoolProgress)
        {
            truckWoolProgress.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        transform.position = TruckController.instance.GetStatePosition(state, currentStateProgress);
        // Progress is a 0-1 fraction of the state's total time, so a 4-second state advances 0.25
        // per second; the position above uses the value before this step.
        currentStateProgress += Time.deltaTime / TruckController.instance.GetTotalStateTime(state);

        StateAction();
        CheckStateChange();

        // The bar follows the truck in screen space, offset by the current car model's anchor,
        // with z cleared.
        truckWoolProgress.transform.position = Camera.main.WorldToScreenPoint(transform.position + carProgressPositions[currentCarModelId]).NewZ(0);
    }

    void OnTruckUpdate(int value)
    {
        if (gameObject.activeSelf)
        {
            PlayTruckScale();
        }
    }

    [SerializeField] float truckScaleTime = 0.3f;
    [SerializeField] float animScale = 1.2f;
    void PlayTruckScale()
    {
        StopAllCoroutines();
        StartCoroutine(PlayTruckScaleInTime(truckScaleTime));
    }

    System.Collections.IEnumerator PlayTruckScaleInTime(float duration)
    {
        float startTime = Time.realtimeSinceStartup;
        float endTime = Time.realtimeSinceStartup + duration;
        float rate;
        float scale;

        while (Time.realtimeSinceStartup < endTime)
        {
            rate = (Time.realtimeSinceStartup - startTime) / duration;
            // Scale rises along a sine from 1 to animScale at the midpoint and back, so with 1.2
            // it peaks at 1.2 halfway; using real time keeps the pop independent of timeScale.
            scale = (animScale - 1) * Mathf.Sin(rate * Mathf.PI) + 1;
            transform.localScale = Vector3.one * scale;
            yield return new WaitForEndOfFrame();
        }
        // Sets the final size to exactly 1 after the last frame.
        transform.localScale = Vector3.one;
    }

    void StateAction()
    {
        switch (state)
        {
            case 1:
                RefreshWoolProgress(currentStateProgress);
                break;
            default:
                break;
        }
    }

    void OnTruckSizeLevelChange(int value)
    {
        int id = GetTruckModelIdByTruckSizeLevel(value);
        if (id != currentCarModelId)
        {
            currentCarModelId = id;
            Destroy(currentCarModel);
            currentCarModel = GameObject.Instantiate(carModels[id]);
            currentCarModel.transform.parent = transform;
            currentCarModel.transform.localPosition = Vector3.zero;
        }
        // Truck size also decides where the gas model sits, so an existing one is moved whenever
        // the size level changes.
        if (null != currentGasModel)
        {
            SetCurrentGasModelBySkill();
        }
    }

    int GetTruckModelIdByTruckSizeLevel(int level)
    {
        // Each 25 levels selects the next model: levels 0-24 give 0 and 25-49 give 1, so carModels
        // must cover the highest level divided by 25.
        return level / 25;
    }

    void OnTruckSpeedLevelChange(int value)
    {
        int id = GetTruckGasModelIdByTruckSpeedLevel(value);
        if (id != currentGasModelId)
        {
            currentGasModelId = id;
            Destroy(currentGasModel);
            currentGasModel = GameObject.Instantiate(gasModels[id]);
            currentGasModel.transform.parent = transform;
            SetCurrentGasModelBySkill();
        }
    }

    int GetTruckGasModelIdByTruckSpeedLevel(int level)
    {
        return level / 25;
    }

    void SetCurrentGasModelBySkill()
    {
        int truckSizeLevel = CurrentMapFarmFactorySkillManager.instance.GetCurrentMapSkillLevel("TrucksSize");
        currentGasModel.transform.localPosition = gasModelPoses[GetTruckGasPosIdByTruckSizeLevel(truckSizeLevel)];
    }

    int GetTruckGasPosIdByTruckSizeLevel(int level)
    {
        return level / 25;
    }

    void CheckStateChange()
    {
        if (currentStateProgress >= 1)
        {
            switch (state)
            {
                case 0:
                    LoadWool();
                    ChangeToNextState();
                    break;
                case 1:
                    ChangeToNextState();
                    break;
                case 2:
                    ChangeToNextState();
                    // The state advances to 3 first; the sale then uses the woolCount loaded at
                    // the end of state 0.
                    SaleWoolNotRecycleTruck();
                    break;
                case 3:
                    RecycleTruck();
                    break;
                default:
                    Debug.LogError("Truck Current State Not Define, State:" + state);
                    break;
            }
        }
    }

    void ChangeToNextState()
    {
        state++;
        currentStateProgress = 0;
    }

    void LoadWool()
    {
        woolCount = FarmFactoryDataManager.instance.MoveWoolToTruck();
    }

    void SaleWoolNotRecycleTruck()
    {
        // Coin equals wool times the current WoolValue effect, so 50 wool at 3 gives 150
        // uncollected coin on the current map; the popup appears only for a positive amount.
        double woolValue = woolCount * CurrentMapFarmFactorySkillManager.instance.GetCurrentMapSkillEffect("WoolValue").Value;
        FarmFactoryDataManager.instance.EarnUncollectedCoin(woolValue);
        if (woolValue > 0)
        {
            SaleWoolGainText newText = SaleWoolGainTextPool.instance.Create();
            newText.SetGainAmount(woolValue);
        }
        woolCount = 0;
    }

    void RecycleTruck()
    {
        gameObject.SetActive(false);
    }

    void RefreshWoolProgress(float progress)
    {
        // Fill is loaded wool over capacity, scaled by progress: 30 wool in a 50-capacity truck at
        // progress 0.5 gives 0.3.
        truckWoolProgress.SetRate(((float)(woolCount / CurrentMapFarmFactorySkillManager.instance.GetCurrentMapSkillEffect("TrucksSize").Value)) * progress);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        for (int i = 0; i < carProgressPositions.Length; i++)
        {
            Gizmos.DrawWireCube(transform.position + carProgressPositions[i], new Vector3(2f, 0.1f, 1f));
        }

        for (int i = 0; i < gasModelPoses.Length; i++)
        {
            Gizmos.DrawWireSphere(transform.position + gasModelPoses[i], 1f);
        }
    }

}
