using UnityEngine;

public static class DrawUtils
{
    //- Origin of the clip rectangle in force, in screen fractions; Unity draws inside a group
    //- relative to it.
    private static PhantomPoint s_ptClipOrigin;

    public static void SetClipRect(PhantomRect rect)
    {
        GUI.BeginGroup(ToScreenPixels(rect));
        s_ptClipOrigin.Init(rect.x, rect.y);
    }

    public static void UnSetClipRect()
    {
        GUI.EndGroup();
        s_ptClipOrigin.Init(0.0f, 0.0f);
    }

    /// <summary>
    /// Converts a rectangle in screen fractions to GUI pixels, relative to the clip rectangle.
    /// </summary>
    public static Rect ToScreenPixels(PhantomRect rect)
    {
        return new Rect((rect.x - s_ptClipOrigin.x) * Screen.width, (rect.y - s_ptClipOrigin.y) * Screen.height, rect.w * Screen.width, rect.h * Screen.height);
    }
}
