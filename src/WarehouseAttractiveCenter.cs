/*
 * Adds no members; it only gives this component a Singleton base keyed on its own type.
 */
using UnityEngine;

public class WarehouseAttractiveCenter : Singleton<WarehouseAttractiveCenter> {
}
