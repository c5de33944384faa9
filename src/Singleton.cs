/*
 * MonoBehaviour singleton whose instance is found in the scene or, failing that, created through
 * the resource manager by the type's name and then cached.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T _instance;
	
    public static T instance
    {
        get
        {
            // Find instance
            if (_instance == null) _instance = Object.FindObjectOfType<T>();

            // Instantiate
            if (_instance == null)
            {
                // If this also gives null, the getter logs and returns null, and the next access
                // tries again.
                _instance = BaseManager<ResourceManager>.instance.Instantiate<T>(typeof(T).Name);
                if (_instance == null)
                {
                    Debug.Log("Cannot find singleton instance of " + typeof(T).Name + " in scene or resources");
                }
            }
            
            return _instance;
        }
    }

    public static T GetInstance()
    {
        return instance;
    }
}
