/*
 * Wraps Unity scene loading with an optional loading screen and per-scene start callbacks.
 * LoadScene either loads at once or starts a coroutine. The coroutine shows the LoadingScreen
 * panel, holds activation until progress reaches 0.9, fills the bar, waits a second, and then
 * activates the scene. While that runs, the loadingScene flag turns other load requests into
 * no-ops. OnStartScene looks up callbacks registered with AddSceneAction by the active scene's
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManager : BaseManager<SceneManager>
{
    bool loadingScene = false;

    Dictionary<string, Action> sceneActions = new Dictionary<string, Action>();

    public string currentScene
    {
        // This reads Unity's active scene, so the name changes only after the new scene activates.
        get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
    }

    public string targetScene
    {
        get;
        set;
    }

    public void LoadTargetScene()
    {
        LoadScene(targetScene);
    }

    public void SwitchScene(string name, bool useLoadingScreen = false)
    {
        if (currentScene != name)
        {
            LoadScene(name, useLoadingScreen);
        }
    }

    public void LoadScene(string name, bool useLoadingScreen = false)
    {
        // Requests during an async load are dropped, not queued. Direct loads never set the flag.
        if (!loadingScene)
        {
            if (useLoadingScreen) {
                StartCoroutine(LoadSceneAsync(name));
            } else {
                UnityEngine.SceneManagement.SceneManager.LoadScene(name);

                EzAnalytics.LogScreen(name);
            }
        }
    }

    public void ReloadScene(bool useLoadingScreen = false)
    {
        LoadScene(currentScene, useLoadingScreen);
    }

    IEnumerator LoadSceneAsync(string name)
    {
        loadingScene = true;

        // kill all coroutines before loading scene
        EzTiming.KillCoroutines();

        Panel loadingScreen = Panel.Open(nameof(LoadingScreen));

        // get progress bar
        ProgressBar progressBar = null;
        if (loadingScreen != null)
        {
            progressBar = loadingScreen.GetComponentInChildren<ProgressBar>();
        }

        // async load scene
        var async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name);
        // With activation held, Unity stops reporting progress at 0.9, which is why the loop ends
        // there.
        async.allowSceneActivation = false;
        while (async.progress < 0.9f)
        {
            if (progressBar != null)
            {
                progressBar.progress = async.progress;
            }
            yield return null;
        }

        if (progressBar != null)
        {
            progressBar.progress = 1;
        }

        // The full bar stays visible for one second of scaled time.
        yield return new WaitForSeconds(1);

        EzAnalytics.LogScreen(name);

        // The flag is cleared just before activation lets the new scene take over.
        loadingScene = false;

        async.allowSceneActivation = true;
    }

    // start scene
    public void AddSceneAction(string name, Action action)
    {
        // The first action registered for a scene name wins; later ones are ignored.
        if (!sceneActions.ContainsKey(name))
        {
            sceneActions.Add(name, action);
        }
    }

    public void OnStartScene()
    {
        // A scene with no registered action does nothing.
        if (sceneActions.ContainsKey(currentScene))
        {
            sceneActions[currentScene]();
        }
    }
}
