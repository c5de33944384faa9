/*
 * A pool of Animal objects that, while the dog buff effect is positive, sends every active child
 * animal toward the attraction center after robotSetAttractionDelay, rechecking every
 * checkDogBuffUpdateInterval + 1 frames.
 */
using UnityEngine;

public class AnimalPool : EzPool<Animal, AnimalPool>
{
    [SerializeField] private int checkDogBuffUpdateInterval = 60;
    [SerializeField] private float robotSetAttractionDelay = 2f;

    private int remainCheckDogBuffUpdate;
    private bool dogBuffOn;

    private void Start()
    {
        BaseManager<BuffManager>.instance.GetBuffEffect(BuffManager.dogBuff).AddObserver(OnDogBuffChange);
    }

    private void Update()
    {
        if (dogBuffOn)
        {
            if ((--remainCheckDogBuffUpdate) < 0)
            {
                remainCheckDogBuffUpdate = checkDogBuffUpdateInterval;
                
                // Inactive pooled animals are left out, and the delay call ignores animals already
                // heading there or already waiting.
                var animals = GetComponentsInChildren<Animal>();
                for (int i = 0; i < animals.Length; i++)
                {
                    animals[i].GoToAttractionCenterWithDelay(robotSetAttractionDelay);
                }
            }
        }
    }

    private void OnDogBuffChange(float value)
    {
        dogBuffOn = value > 0;
    }
}
