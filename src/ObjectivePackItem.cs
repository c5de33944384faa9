/*
 * Fills a container with one ObjectiveItem per objective, reusing children in order, instantiating
 * more when needed and hiding the rest. Unload releases only the children left active.
 */
using UnityEngine;

public class ObjectivePackItem : MonoBehaviour
{
    public Transform objectiveItemParent;
    public GameObject objectiveItemPrefab;

    public virtual void Load(params ObjectiveDatum[] objectives)
    {
        Transform parent = (objectiveItemParent != null) ? objectiveItemParent : this.transform;
        // Without a prefab the first child is copied, so the parent must then have at least one
        // child.
        GameObject prefab = (objectiveItemPrefab != null) ? objectiveItemPrefab : parent.GetChild(0).gameObject;

        for (int i = 0; i < objectives.Length; i++)
        {
            // With two children and three objectives, children 0 and 1 are reused and a third is
            // instantiated. A child lacking ObjectiveItem is skipped, and its objective is not
            // shown.
            if (i < parent.childCount)
            {
                ObjectiveItem objectiveItem = parent.GetChild(i).GetComponent<ObjectiveItem>();
                if (objectiveItem != null)
                {
                    objectiveItem.name = (i + 1).ToString();
                    objectiveItem.gameObject.SetActive(true);
                    objectiveItem.Load(objectives[i]);
                }
            }
            else
            {
                ObjectiveItem objectiveItem = Instantiate(prefab).GetComponent<ObjectiveItem>();
                if (objectiveItem != null)
                {
                    objectiveItem.name = (i + 1).ToString();
                    // Passing false keeps the prefab's local layout instead of its world position.
                    objectiveItem.transform.SetParent(parent, false);
                    objectiveItem.Load(objectives[i]);
                }
            }
        }

        // Children beyond the objectives show none, so they hide until a later Load needs them.
        for (int i = objectives.Length; i < parent.childCount; i++)
        {
            parent.GetChild(i).gameObject.SetActive(false);
        }
    }

    public virtual void Unload()
    {
        Transform parent = (objectiveItemParent != null) ? objectiveItemParent : this.transform;

        for (int i = 0; i < parent.childCount; i++)
        {
            ObjectiveItem objectiveItem = parent.GetChild(i).GetComponent<ObjectiveItem>();
            // Hidden children are skipped, matching what the last Load left active.
            if (objectiveItem != null && objectiveItem.gameObject.activeSelf)
            {
                objectiveItem.Unload();
            }
        }
    }
}
