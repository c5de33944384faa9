using UnityEngine;

/// <summary>
/// A singleton pool of prefab copies kept under root. Create hands out an inactive copy again,
/// or a new one; an item goes back to the pool by being deactivated.
/// </summary>
public class EzPool<T, TPool> : Singleton<TPool> where T : Component where TPool : EzPool<T, TPool>
{
    public T prefab;

    /// <summary>
    /// The parent of the items; the pool's own transform when unset.
    /// </summary>
    [SerializeField]
    private Transform itemRoot;

    public Transform root
    {
        get { return itemRoot != null ? itemRoot : transform; }
    }

    public T Create()
    {
        for (int i = 0; i < root.childCount; i++)
        {
            Transform child = root.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                T item = child.GetComponent<T>();
                if (item != null)
                {
                    child.gameObject.SetActive(true);
                    return item;
                }
            }
        }
        T created = Instantiate(prefab, root);
        created.gameObject.SetActive(true);
        return created;
    }

    public void RecycleAll()
    {
        for (int i = 0; i < root.childCount; i++)
        {
            T item = root.GetChild(i).GetComponent<T>();
            if (item != null) item.gameObject.SetActive(false);
        }
    }
}
