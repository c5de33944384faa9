/*
 * Component with only an empty parameterless constructor; it holds no state.
 */
using UnityEngine;


public class SortingLayerExposed : MonoBehaviour
{
    public SortingLayerExposed()
    {
    }
}
