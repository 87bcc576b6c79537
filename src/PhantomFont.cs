using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A bitmap font: equal cells across the texture, row by row, each mapped to a character with
/// its own width in pixels. Text is laid out at 800x600 pixels to the screen.
/// </summary>
public class PhantomFont
{
    protected PhantomTexture m_pTexture;
    protected int m_iCellWidth;
    protected int m_iCellHeight;
    protected int m_iTextureWidth;
    protected int m_iTextureHeight;
    protected Dictionary<char, int> m_iCharacterCells = new Dictionary<char, int>();
    protected Dictionary<char, int> m_iCharacterWidths = new Dictionary<char, int>();

    public PhantomFont(Texture2D texture, int iCellWidth, int iCellHeight, int iCells, int iTextureWidth, int iTextureHeight)
    {
        m_pTexture = new PhantomTexture(texture);
        m_iCellWidth = iCellWidth;
        m_iCellHeight = iCellHeight;
        m_iTextureWidth = iTextureWidth;
        m_iTextureHeight = iTextureHeight;
    }

    /// <summary>
    /// Maps the next cell to c.
    /// </summary>
    public void AddCharacter(char c, int iWidth)
    {
        m_iCharacterCells[c] = m_iCharacterCells.Count;
        m_iCharacterWidths[c] = iWidth;
    }

    public float GetTextWidth(string text)
    {
        float fWidth = 0.0f;

        foreach( char c in text )
        {
            if( m_iCharacterWidths.ContainsKey(c) )
            {
                fWidth += m_iCharacterWidths[c] / 800.0f;
            }
        }

        return fWidth;
    }

    /// <summary>
    /// Draws the text centred on point; characters the font lacks are left out.
    /// </summary>
    public void DrawText(string text, PhantomPoint point)
    {
        float fX = point.x - GetTextWidth(text) / 2.0f;
        float fHeight = m_iCellHeight / 600.0f;
        int cols = m_iTextureWidth / m_iCellWidth;

        foreach( char c in text )
        {
            if( m_iCharacterCells.ContainsKey(c) )
            {
                int cell = m_iCharacterCells[c];
                float fWidth = m_iCharacterWidths[c] / 800.0f;

                m_pTexture.Draw(new PhantomRect(fX, point.y - fHeight / 2.0f, fWidth, fHeight),
                                new PhantomRect((float)(cell % cols) * m_iCellWidth / m_iTextureWidth, (float)(cell / cols) * m_iCellHeight / m_iTextureHeight,
                                                (float)m_iCharacterWidths[c] / m_iTextureWidth, (float)m_iCellHeight / m_iTextureHeight));
                fX += fWidth;
            }
        }
    }
}
