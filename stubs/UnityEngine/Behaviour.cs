// Stand-in for Unity's UnityEngine.Behaviour (plain C# replacement, not Unity): a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledState = true;

        public bool enabled
        {
            get { return enabledState; }
            set
            {
                if (enabledState == value)
                {
                    return;
                }
                enabledState = value;
                if (value)
                {
                    Activate();
                }
                else
                {
                    Deactivate(false);
                }
            }
        }

        public bool isActiveAndEnabled { get { return enabledState && IsAlive && go.activeInHierarchy; } }

        internal override bool EnabledSelf { get { return enabledState; } }
    }
}
