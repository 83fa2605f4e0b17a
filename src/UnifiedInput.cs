using UnityEngine;

/// <summary>
/// One drag input for touch and mouse: pressed() while a finger or the left button is down,
/// position() the drag of this frame in pixels.
/// </summary>
public static class UnifiedInput
{
    private static int lastFrame = -1;
    private static Vector2 lastMousePosition;
    private static Vector2 delta;

    public static bool pressed()
    {
        return Input.touchCount > 0 || Input.GetMouseButton(0);
    }

    public static Vector2 position()
    {
        if (Input.touchCount > 0)
        {
            return Input.GetTouch(0).deltaPosition;
        }
        if (lastFrame != Time.frameCount)
        {
            Vector2 mouse = Input.mousePosition;
            delta = Input.GetMouseButtonDown(0) || lastFrame != Time.frameCount - 1 ? Vector2.zero : mouse - lastMousePosition;
            lastMousePosition = mouse;
            lastFrame = Time.frameCount;
        }
        return delta;
    }
}
