using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

public class EzVirtualJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler {
    public enum AxisOption
    {
        Both,           // Use both
        OnlyHorizontal, // Only horizontal
        OnlyVertical    // Only vertical
    }

    // Options for the joystick
    public bool fixedBed = true;            //bed position
    public bool alwaysVisible = true;
    public bool alwaysInvisible;
    public float stickMoveRange = 30f;
    public bool originLowLimit;
    public AxisOption axesToUse = AxisOption.Both;
    public string xAxisName = "Horizontal";
    public string yAxisName = "Vertical";

    private RectTransform rectTransform;
    // UI
    private Transform bed;
    private Transform stick;
    private Vector3 originBedPosition;
    private float moveRange;

    // Virtual Axes
    private bool useX;
    private bool useY;
    private CrossPlatformInputManager.VirtualAxis virtualAxisX;
    private CrossPlatformInputManager.VirtualAxis virtualAxisY;

    // Use this for initialization
    void Start () {
        rectTransform = GetComponent<RectTransform>();

        // Get components
        bed = transform.Find("Bed");
        stick = bed.Find("Stick");

        // Initialize the position
        originBedPosition = bed.localPosition;

        // Set moveRange
        moveRange = stickMoveRange;

        if (!alwaysVisible || alwaysInvisible)
            Hide();
    }

    void OnEnable()
    {
        CreateVirtualAxes();
    }

    void OnDisable()
    {
        RemoveVirtualAxes();
    }

    private void CreateVirtualAxes()
    {
        useX = axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyHorizontal;
        useY = axesToUse == AxisOption.Both || axesToUse == AxisOption.OnlyVertical;

        if (useX)
        {
            virtualAxisX = CrossPlatformInputManager.VirtualAxisReference(xAxisName);
            if (virtualAxisX == null)
            {
                virtualAxisX = new CrossPlatformInputManager.VirtualAxis(xAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis(virtualAxisX);
            }
        }
        if (useY)
        {
            virtualAxisY = CrossPlatformInputManager.VirtualAxisReference(yAxisName);
            if (virtualAxisY == null)
            {
                virtualAxisY = new CrossPlatformInputManager.VirtualAxis(yAxisName);
                CrossPlatformInputManager.RegisterVirtualAxis(virtualAxisY);
            }
        }
    }

    void RemoveVirtualAxes()
    {
        if (useX)
        {
            virtualAxisX.Remove();
        }
        if (useY)
        {
            virtualAxisY.Remove();
        }
    }

    void UpdateVirtualAxes(Vector3 offset)
    {
        if (useX)
        {
            virtualAxisX.Update(offset.x);
        }

        if (useY)
        {
            virtualAxisY.Update(offset.y);
        }
    }

    private void Show(float time = 0f)
    {
        iTween.Stop(bed.gameObject);
        iTween.FadeTo(bed.gameObject, 1f, time);
    }

    private void Hide(float time = 0f)
    {
        iTween.Stop(bed.gameObject);
        iTween.FadeTo(bed.gameObject, 0f, time);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Drag direction
        Vector2 dragVec;
        // Convert position of mouse cursor to the local position of the joystick
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out dragVec))
        {
            // If the bed is not fixed, make it move to touched position
            if (!fixedBed && (!originLowLimit || (dragVec.x > originBedPosition.x && dragVec.y > originBedPosition.y)))
            {
                bed.localPosition = dragVec;
            }

            // Show UI
            if (!alwaysVisible && !alwaysInvisible)
                Show(0.2f);

            // Go to drag
            OnDrag(eventData);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Return to default state
        OnEndDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Drag direction
        Vector2 dragVec;
        // Convert position of mouse cursor to the local position of the joystick
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out dragVec))
        {
            // Direction vector of stick
            Vector3 stickPos = Vector3.zero;
            // Update according to axesToUse
            if (useX)
                stickPos.x = dragVec.x - bed.localPosition.x;
            if (useY)
                stickPos.y = dragVec.y - bed.localPosition.y;

            // Set size
            stickPos = Vector3.ClampMagnitude(stickPos, moveRange);

            // Move stick
            stick.localPosition = stickPos;

            // Move virtual joystick
            UpdateVirtualAxes(stickPos / moveRange);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // UI
        if (!alwaysVisible && !alwaysInvisible)
            Hide(0.2f);
        else if (!fixedBed)
            bed.localPosition = originBedPosition;

        // Return to initial position
        stick.localPosition = Vector2.zero;
        // Return virtual joystick to initial position
        UpdateVirtualAxes(Vector3.zero);
    }
}
