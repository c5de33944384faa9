/*
 * Empty singleton manager with no state or behavior of its own.
 */
using UnityEngine;
using UnityEngine.Events;

public class IAPManager : BaseManager<IAPManager>
{
}
