// Stand-in for the network time service behind EzTime (plain stand-in): answers with this machine's clock, or an error when the network is off.
using System;
using System.Collections;
using UnityEngine;

public static class EzTime
{
    public static IEnumerator GetNetworkTime(Action<DateTime> onSuccess, Action<string> onError)
    {
        // The request takes a frame.
        yield return null;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("EzTime.GetNetworkTime: network not reachable");
            if (onError != null)
                onError("network not reachable");
            yield break;
        }
        onSuccess(DateTime.Now);
    }
}
