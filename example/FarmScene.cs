using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Builds the farm scene that Unity would load: a camera over the field, the event system, the
/// GameManager (which brings up the managers) and the farm's prefabs from Resources.
/// </summary>
public static class FarmScene
{
    public const string Name = "Farm";

    public static readonly string[] Prefabs =
    {
        "FarmField", "InnerWarehouse", "AnimalSpawnController", "AnimalPool", "TruckController",
        "PlayerController", "RobotAnimController", "FarmCanvas"
    };

    public static void Build()
    {
        var camera = new GameObject("Main Camera", typeof(Camera)).GetComponent<Camera>();
        camera.tag = "MainCamera";
        camera.orthographicSize = 22;
        camera.transform.position = new Vector3(0, 30, 0);
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);

        new GameObject("EventSystem", typeof(EventSystem));

        Object.Instantiate(Resources.Load<GameObject>("GameManager")).name = "GameManager";
        foreach (var prefab in Prefabs)
        {
            Object.Instantiate(Resources.Load<GameObject>(prefab)).name = prefab;
        }
    }
}
