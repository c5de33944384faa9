// Stand-in for Unity's UnityEngine.EventSystems.UIBehaviour (plain C# replacement, not Unity).
namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components; the host calls these lifecycle messages by name.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
