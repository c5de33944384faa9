/*
 * Pools TruckWoolProgress objects through EzPool and adds no members of its own.
 */
using UnityEngine;

public class TruckWoolProgressPool : EzPool<TruckWoolProgress, TruckWoolProgressPool> {
}
