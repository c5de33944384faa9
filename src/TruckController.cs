/*
 * Pool-based spawner that releases trucks at statePositions[0] on an interval derived from the
 * current map's TrucksSpeed skill and the truck speed buff. It also exposes per-leg times and
 * positions along the route. timeRates splits truckSpeed into legs between consecutive
 * statePositions. Leg times and the spawn interval are both divided by the buff multiplier, so the
 * buff speeds them up alike.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using DG.Tweening;

public class TruckController : EzPool<Truck, TruckController>
{
    public Vector3[] statePositions;

    [SerializeField]
    private float[] timeRates;

    private float truckSpeed; //卡车完成时间 秒

    public FloatObservableProperty truckSpeedBuffMultiplier; //在s级货车有卡车加速buff时，加速倍率

    /// <summary>
    /// A 12 second value, multiplier 2 and 3 trucks per screen give a truck every 12 / 2 / 3 = 2
    /// seconds.
    /// </summary>
    private float truckSpawnInterval => truckSpeed / truckSpeedBuffMultiplier.Value / truckCountInSameScreen; //卡车生成间隔

    private float lastSpawn;

    [SerializeField]
    private float truckCountInSameScreen = 3; //在s级货车时，一个屏幕内小车数量, 该数量影响刷新时间

    private void Awake()
    {
        // Created in Awake so it exists before OnEnable's buff handler writes to it and before
        // Update reads it.
        truckSpeedBuffMultiplier = new FloatObservableProperty(1, string.Empty, false);
    }

    private void Update()
    {
        // lastSpawn starts at 0, so the first truck appears once Time.time reaches one interval.
        if(Time.time >= lastSpawn + truckSpawnInterval)
        {
            lastSpawn = Time.time;
            var truck = Create();
            truck.transform.position = statePositions[0];
        }
    }

    private void OnEnable()
    {
        BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillEffect("TrucksSpeed").AddObserver(OnCurrentMapTruckSpeedChange);
        OnCurrentMapTruckSpeedChange(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillEffect("TrucksSpeed").Value);

        BaseManager<BuffManager>.instance.GetBuffEffect(BuffManager.truckSpeedBuff).AddObserver(OnTruckBuffChange);
        OnTruckBuffChange(BaseManager<BuffManager>.instance.GetBuffEffect(BuffManager.truckSpeedBuff).Value);
    }

    private void OnDisable()
    {
        BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillEffect("TrucksSpeed").RemoveObserver(OnCurrentMapTruckSpeedChange);
        BaseManager<BuffManager>.instance.GetBuffEffect(BuffManager.truckSpeedBuff).RemoveObserver(OnTruckBuffChange);
    }

    private void OnTruckBuffChange(float value)
    {
        // The buff effect is an added fraction: 0.5 becomes a multiplier of 1.5, and no buff
        // leaves 1.
        truckSpeedBuffMultiplier.Value = value + 1;
    }

    private void OnCurrentMapTruckSpeedChange(double value)
    {
        truckSpeed = Convert.ToSingle(value);
    }

    public float GetTotalStateTime(int state)
    {
        // 12 seconds with timeRates[state] 0.25 and multiplier 1.5 gives 12 * 0.25 / 1.5 = 2
        // seconds.
        return truckSpeed * timeRates[state] / truckSpeedBuffMultiplier.Value;
    }

    public Vector3 GetStatePosition(int state, float rate)
    {
        // state must be below statePositions.Length - 1 because the next point is read; rate 0 is
        // the leg's start and 1 its end.
        return Vector3.Lerp(statePositions[state], statePositions[state + 1], rate);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;

        for (int i = 0; i < statePositions.Length; i++)
        {
            Gizmos.DrawSphere(statePositions[i], 1);
        }
    }
}
