using UnityEngine;

/// <summary>
/// Equal tiles laid out in sheets. Each sheet holds cols x rows tiles of the given pixel size,
/// with the pixel gap around and between them; tiles are numbered across each row, and a sheet
/// added with AddTexture continues the numbering.
/// </summary>
public class PhantomTileMap
{
    protected PhantomArrayList<PhantomTexture> m_pSheets = new PhantomArrayList<PhantomTexture>();
    protected PhantomArrayList<int[]> m_iSheetLayouts = new PhantomArrayList<int[]>();
    protected float m_fTileWidth;
    protected float m_fTileHeight;
    protected float m_fTilePixelWidth;
    protected float m_fTilePixelHeight;
    protected int m_iGap;

    public PhantomTileMap(Texture2D texture, float fTileWidth, float fTileHeight, float fTilePixelWidth, float fTilePixelHeight, int iCols, int iRows, int iGap, int iTextureWidth, int iTextureHeight)
        : this(new PhantomTexture(texture), fTileWidth, fTileHeight, fTilePixelWidth, fTilePixelHeight, iCols, iRows, iGap, iTextureWidth, iTextureHeight)
    {
    }

    public PhantomTileMap(PhantomTexture texture, float fTileWidth, float fTileHeight, float fTilePixelWidth, float fTilePixelHeight, int iCols, int iRows, int iGap, int iTextureWidth, int iTextureHeight)
    {
        m_fTileWidth = fTileWidth;
        m_fTileHeight = fTileHeight;
        m_fTilePixelWidth = fTilePixelWidth;
        m_fTilePixelHeight = fTilePixelHeight;
        m_iGap = iGap;
        AddTexture(texture, iCols, iRows, iTextureWidth, iTextureHeight);
    }

    public void AddTexture(PhantomTexture texture, int iCols, int iRows, int iTextureWidth, int iTextureHeight)
    {
        m_pSheets.Add(texture);
        m_iSheetLayouts.Add(new int[] { iCols, iRows, iTextureWidth, iTextureHeight });
    }

    /// <summary>
    /// Draws the tile centred on point at the tile size; a tile past the last draws nothing.
    /// </summary>
    public void DrawTile(int iTile, PhantomPoint point)
    {
        for( int i = 0; i < m_pSheets.Size() && iTile >= 0; ++i )
        {
            int[] layout = m_iSheetLayouts[i];

            if( iTile < layout[0] * layout[1] )
            {
                float fX = m_iGap + (iTile % layout[0]) * (m_fTilePixelWidth + m_iGap);
                float fY = m_iGap + (iTile / layout[0]) * (m_fTilePixelHeight + m_iGap);

                m_pSheets[i].Draw(PhantomUtil.CreateRectFromCenterCoord(point.x, point.y, m_fTileWidth, m_fTileHeight),
                                  new PhantomRect(fX / layout[2], fY / layout[3], m_fTilePixelWidth / layout[2], m_fTilePixelHeight / layout[3]));
                return;
            }

            iTile -= layout[0] * layout[1];
        }
    }
}
