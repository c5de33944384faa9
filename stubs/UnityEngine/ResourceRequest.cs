// Stand-in for Unity's UnityEngine.ResourceRequest (plain C# replacement, not Unity): an asynchronous Resources load.
namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;

        // The asset is read when asked for, finished by the time a coroutine resumes after yielding the request.
        public Object asset { get { return loaded; } }
    }
}
