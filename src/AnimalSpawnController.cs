/*
 * Spawns animals from the pool in batches: every spawnInterval seconds, each of the first
 * spawnPointCount spawn points gets countPerSpawn animals, until maxAnimalCount are alive. The
 * interval and the point count follow observable skill values, and Recycle deactivates an animal
 * and frees its slot.
 */
using UnityEngine;

public class AnimalSpawnController : Singleton<AnimalSpawnController>
{
    [SerializeField] private int countPerSpawn = 5;
    [SerializeField] private Transform[] spawnPoints;
    [SerializeField] private int spawnPointCount;
    [SerializeField] private int maxAnimalCount = 300;
    [SerializeField] private Transform guideStartPos;

    private int animalCount;
    private float nextSpawn;
    private float spawnInterval;
    
    public Transform GetGuideSpawnPoint()
    {
        return guideStartPos;
    }
    
    private void Start()
    {
        var spawnRateObservableProperty = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillEffect("SpawnRate");
        spawnRateObservableProperty.AddObserver(OnSpawnRateChange);
        var spawnPointsObservableProperty = BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetSpawnPoints();
        spawnPointsObservableProperty.AddObserver(OnSpawnPointsChange);
        
        OnSpawnRateChange(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillEffect("SpawnRate").Value);
        OnSpawnPointsChange(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetSpawnPoints().Value);
    }

    private void OnSpawnRateChange(double value)
    {
        spawnInterval = System.Convert.ToSingle(value);
        // Min lets a shorter interval take effect at once: with nextSpawn at 12, time at 5 and a
        // new interval of 2, the next batch comes at 7. At Start nextSpawn is 0, so the first
        // batch comes on the first Update.
        nextSpawn = Mathf.Min(nextSpawn, Time.time + spawnInterval);
    }

    private void OnSpawnPointsChange(int value)
    {
        spawnPointCount = value;
    }

    private void Update()
    {
        if (Time.time >= nextSpawn)
        {
            // Advancing from the old spawn time rather than from now lets missed batches follow
            // one per frame.
            nextSpawn += spawnInterval;
            for (int i = 0; i < spawnPointCount; i++)
            {
                for (int j = 0; j < countPerSpawn; j++)
                {
                    if (animalCount >= maxAnimalCount)
                    {
                        return;
                    }
                    
                    Animal animal = AnimalPool.instance.Create();
                    animalCount++;
                    // spawnPointCount must not exceed spawnPoints.Length.
                    animal.transform.position = spawnPoints[i].position.NewY(0) + Random.insideUnitCircle.normalized.XZV3().NewY(0);
                }
            }
        }
    }

    public void Recycle(GameObject animal)
    {
        animal.SetActive(false);
        animalCount--;
    }
}
