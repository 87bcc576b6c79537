using UnityEngine;

public static class PhantomUtil
{
    /// <summary>
    /// The game clock in milliseconds.
    /// </summary>
    public static float PhantomGetTimeMS()
    {
        return Time.time * 1000.0f;
    }

    /// <summary>
    /// The mouse in fractions of the screen, origin top left (Unity's origin is bottom left).
    /// </summary>
    public static PhantomPoint GetCurrentMouseCoord()
    {
        return new PhantomPoint(Input.mousePosition.x / Screen.width, 1.0f - Input.mousePosition.y / Screen.height);
    }

    public static PhantomRect CreateRectFromCenterCoord(float fX, float fY, float fW, float fH)
    {
        return new PhantomRect(fX - fW / 2.0f, fY - fH / 2.0f, fW, fH);
    }
}
