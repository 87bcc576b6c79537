/// <summary>
/// A rectangle in fractions of the screen (or of a texture), origin top left.
/// </summary>
public struct PhantomRect
{
    public float x;
    public float y;
    public float w;
    public float h;

    public PhantomRect(float fX, float fY, float fW, float fH)
    {
        x = fX;
        y = fY;
        w = fW;
        h = fH;
    }

    public void Init(float fX, float fY, float fW, float fH)
    {
        x = fX;
        y = fY;
        w = fW;
        h = fH;
    }

    public bool Contains(PhantomPoint point)
    {
        return point.x >= x && point.x < x + w && point.y >= y && point.y < y + h;
    }

    public PhantomPoint Center()
    {
        return new PhantomPoint(x + w / 2.0f, y + h / 2.0f);
    }
}
