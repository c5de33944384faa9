using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A singleton that makes a copy of its prefab every spawnInterval seconds, up to maxCount live
/// copies (0 for no limit), and hands each new copy to OnSpawn.
/// </summary>
public class EzSpawner<T, TSpawner> : Singleton<TSpawner> where T : Component where TSpawner : EzSpawner<T, TSpawner>
{
    public T prefab;

    public float spawnInterval = 1f;

    public int maxCount;

    private float spawnTime;

    private readonly List<T> spawned = new List<T>();

    protected virtual void Update()
    {
        spawnTime += Time.deltaTime;
        if (spawnTime < spawnInterval) return;
        spawnTime -= spawnInterval;

        // Destroyed copies no longer count.
        spawned.RemoveAll(item => item == null);
        if (maxCount > 0 && spawned.Count >= maxCount) return;

        T copy = Instantiate(prefab);
        spawned.Add(copy);
        OnSpawn(copy);
    }

    protected virtual void OnSpawn(T copy)
    {
    }
}
