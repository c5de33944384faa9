using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A UI panel opened by name from the prefab Resources/Panels/{name}. The opened panels are kept in
/// opening order; the last one holds the screen.
/// </summary>
public class Panel : MonoBehaviour
{
    private const string PATH = "Panels/";

    private static readonly List<Panel> panels = new List<Panel>();
    // Pending panel names with the object running their coroutine (gone after a scene reset).
    private static readonly List<KeyValuePair<string, MonoBehaviour>> pendings = new List<KeyValuePair<string, MonoBehaviour>>();

    private Action onClose;
    private Action onCancel;

    private static List<Panel> opened
    {
        get
        {
            // Panels destroyed without Close (e.g. by a scene load) drop out here.
            panels.RemoveAll(p => p == null);
            return panels;
        }
    }

    public static Panel Open(string name, Action onClose = null, Action onCancel = null)
    {
        Panel panel = BaseManager<ResourceManager>.instance.Instantiate<Panel>(PATH + name);
        if (panel == null)
        {
            Debug.LogWarning("Cannot find panel " + name);
            return null;
        }
        panel.name = name;
        panel.onClose = onClose;
        panel.onCancel = onCancel;
        EzAnalytics.LogPanel(name);
        return panel;
    }

    /// <summary>
    /// Opens the panel after delay seconds (unscaled when realtime), once no other panel is opened.
    /// A unique panel is skipped while one of that name is opened or pending.
    /// </summary>
    public static void OpenPending(string name, Action onClose = null, bool unique = true, float delay = 0f,
        bool realtime = false, Action onCancel = null, Action onOpen = null)
    {
        pendings.RemoveAll(p => p.Value == null);
        if (unique && (IsOpened(name) || pendings.Exists(p => p.Key == name)))
            return;
        var pending = new KeyValuePair<string, MonoBehaviour>(name, BaseManager<ResourceManager>.instance);
        pendings.Add(pending);
        pending.Value.StartCoroutine(DoOpenPending(pending, onClose, delay, realtime, onCancel, onOpen));
    }

    private static IEnumerator DoOpenPending(KeyValuePair<string, MonoBehaviour> pending, Action onClose, float delay,
        bool realtime, Action onCancel, Action onOpen)
    {
        if (realtime)
            yield return new WaitForSecondsRealtime(delay);
        else
            yield return new WaitForSeconds(delay);
        while (opened.Count > 0)
            yield return null;
        pendings.Remove(pending);
        Open(pending.Key, onClose, onCancel);
        if (onOpen != null)
            onOpen();
    }

    public static bool IsOpened(string name)
    {
        return opened.Exists(p => p.name == name);
    }

    public static void Close(string name)
    {
        Panel panel = opened.FindLast(p => p.name == name);
        if (panel != null)
            panel.Close();
    }

    public void Close()
    {
        Close(onClose);
    }

    /// <summary>
    /// Closes without onClose, calling onCancel instead.
    /// </summary>
    public void Cancel()
    {
        Close(onCancel);
    }

    private void Close(Action callback)
    {
        if (!panels.Remove(this))
            return;
        Destroy(gameObject);
        if (callback != null)
            callback();
    }

    public void OnClick(string button)
    {
        EzAnalytics.ClickButton(button, name);
    }

    protected virtual void Awake()
    {
        panels.Add(this);
    }

    protected virtual void Update()
    {
    }
}
