/*
 * On Start, places up to four box colliders just outside the main camera's view, each shifted
 * inward by its margin; a null collider is skipped.
 */
using UnityEngine;

public class ScreenBorder2D : MonoBehaviour
{
    public BoxCollider2D left, right, bottom, top;
    public float marginLeft, marginRight, marginBottom, marginTop;

    private void Start()
    {
        var screenRect = Camera.main.GetScreenWorldRect();
        
        // Half the collider width puts its inner edge on the screen edge: xMin -5, width 2 and
        // margin 0 give x -6.
        if (left != null) left.transform.position = left.transform.position.NewX(screenRect.xMin - left.size.x / 2 + marginLeft);
        if (right != null) right.transform.position = right.transform.position.NewX(screenRect.xMax + right.size.x / 2 - marginRight);

        if (bottom != null) bottom.transform.position = bottom.transform.position.NewY(screenRect.yMin - bottom.size.y / 2 + marginBottom);
        if (top != null) top.transform.position = top.transform.position.NewY(screenRect.yMax + top.size.y / 2 - marginTop);
    }
}
