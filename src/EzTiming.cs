using UnityEngine;

public static class EzTiming
{
    /// <summary>
    /// Stops the coroutines of every behaviour in the active scene, which a scene load is about to
    /// destroy. Behaviours kept across loads (DontDestroyOnLoad, such as the managers and the
    /// SceneManager whose loading coroutine calls this) keep theirs.
    /// </summary>
    public static void KillCoroutines()
    {
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
        {
            foreach (MonoBehaviour behaviour in root.GetComponentsInChildren<MonoBehaviour>())
            {
                behaviour.StopAllCoroutines();
            }
        }
    }
}
