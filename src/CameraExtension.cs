using UnityEngine;

public static class CameraExtension
{
    /// <summary>
    /// The world rect that the screen shows, for an orthographic camera.
    /// </summary>
    public static Rect GetScreenWorldRect(this Camera camera)
    {
        Vector3 min = camera.ScreenToWorldPoint(Vector3.zero);
        Vector3 max = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));
        return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
    }
}
