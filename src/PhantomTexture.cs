using UnityEngine;

/// <summary>
/// A texture, or a part of one, with the size it is drawn at in fractions of the screen.
/// </summary>
public class PhantomTexture
{
    protected Texture2D m_pTexture;
    protected float m_fWidth;
    protected float m_fHeight;
    //- The part drawn, in fractions of the texture from its top left.
    protected PhantomRect m_rTexCoords;

    public PhantomTexture(Texture2D texture) : this(texture, (float)texture.width / Screen.width, (float)texture.height / Screen.height)
    {
    }

    public PhantomTexture(Texture2D texture, float fWidth, float fHeight) : this(texture, fWidth, fHeight, new PhantomRect(0.0f, 0.0f, 1.0f, 1.0f))
    {
    }

    public PhantomTexture(Texture2D texture, float fWidth, float fHeight, PhantomRect texCoords)
    {
        m_pTexture = texture;
        m_fWidth = fWidth;
        m_fHeight = fHeight;
        m_rTexCoords = texCoords;
    }

    public float GetWidth()
    {
        return m_fWidth;
    }

    public float GetHeight()
    {
        return m_fHeight;
    }

    public void DrawMid(float fX, float fY)
    {
        Draw(new PhantomRect(fX - m_fWidth / 2.0f, fY - m_fHeight / 2.0f, m_fWidth, m_fHeight), m_rTexCoords);
    }

    public void DrawMid(PhantomPoint point)
    {
        DrawMid(point.x, point.y);
    }

    /// <summary>
    /// Draws the part texCoords (texture fractions, top left) of the texture into screenRect, in
    /// GUI.color.
    /// </summary>
    public void Draw(PhantomRect screenRect, PhantomRect texCoords)
    {
        GUI.DrawTextureWithTexCoords(DrawUtils.ToScreenPixels(screenRect), m_pTexture, new Rect(texCoords.x, 1.0f - texCoords.y - texCoords.h, texCoords.w, texCoords.h));
    }
}
