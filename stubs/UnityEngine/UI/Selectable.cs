// Stand-in for Unity's UnityEngine.UI.Selectable (plain C# replacement, not Unity).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>Base of the interactive controls: interactable, and the CanvasGroups above may turn interaction off.</summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField] private bool m_Interactable = true;

        // A control takes the press itself, so a handler on a parent (a ScrollRect's EventTrigger) does not steal the click.
        public virtual void OnPointerDown(PointerEventData eventData) { }

        public virtual void OnPointerUp(PointerEventData eventData) { }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public virtual bool IsInteractable()
        {
            if (!m_Interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable)
                    {
                        return false;
                    }
                    if (group.enabled && group.ignoreParentGroups)
                    {
                        return true;
                    }
                }
            }
            return true;
        }
    }
}
