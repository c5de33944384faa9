// Stand-in for Unity's UnityEngine.MonoBehaviour (plain C# replacement, not Unity): coroutines and Invoke over the host's scheduler.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scheduler.Start(this, routine, null);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Scheduler.Stop(this, c => c == routine);
        }

        public void StopAllCoroutines()
        {
            Scheduler.StopAll(this);
        }

        public void Invoke(string methodName, float time)
        {
            Scheduler.AddInvoke(this, methodName, time);
        }
    }
}
