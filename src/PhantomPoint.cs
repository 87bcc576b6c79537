/// <summary>
/// A point in fractions of the screen, origin top left.
/// </summary>
public struct PhantomPoint
{
    public float x;
    public float y;

    public PhantomPoint(float fX, float fY)
    {
        x = fX;
        y = fY;
    }

    public void Init(float fX, float fY)
    {
        x = fX;
        y = fY;
    }
}
