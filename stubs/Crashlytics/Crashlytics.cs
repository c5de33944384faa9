// Stand-in for Fabric Crashlytics (Fabric.Crashlytics; plain stand-in, not the SDK): logs each report, nothing leaves the machine.
using UnityEngine;

namespace Fabric.Crashlytics
{
    public class Crashlytics
    {
        public static void RecordCustomException(string name, string reason, string stackTraceString)
        {
            // Debug.Log, not LogError: the caller forwards errors here, so an error would report itself again.
            Debug.Log($"Crashlytics custom exception {name}: {reason}");
        }
    }
}
