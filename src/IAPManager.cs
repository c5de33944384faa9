using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.Events;

public class IAPManager : BaseManager<IAPManager>
{
}
