/*
 * Places this UI element once, at Start, over the warehouse's world UI point converted to screen
 * pixels with depth zeroed.
 */
using UnityEngine;

public class CurrentWoolLabel : MonoBehaviour
{
    private void Start()
    {
        transform.position = Camera.main.WorldToScreenPoint(Singleton<InnerWarehouse>.instance.GetWorldUiPosition()).NewZ(0);
    }
}
