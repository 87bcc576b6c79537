/// <summary>
/// A reel symbol: its still tile, and the frames it animates through when it wins.
/// </summary>
public class AnimatingTileMap
{
    protected PhantomTileMap m_pStaticTileMap;
    protected PhantomTileMap m_pAnimationTileMap;
    protected int m_iStaticTile;
    protected int m_iFirstFrame;
    protected int m_iLastFrame;
    protected float m_fFramesPerSecond;

    public AnimatingTileMap(PhantomTileMap staticTileMap, PhantomTileMap animationTileMap, int iStaticTile, int iFirstFrame, int iLastFrame, float fFramesPerSecond)
    {
        m_pStaticTileMap = staticTileMap;
        m_pAnimationTileMap = animationTileMap;
        m_iStaticTile = iStaticTile;
        m_iFirstFrame = iFirstFrame;
        m_iLastFrame = iLastFrame;
        m_fFramesPerSecond = fFramesPerSecond;
    }

    public void DrawStill(PhantomPoint point)
    {
        m_pStaticTileMap.DrawTile(m_iStaticTile, point);
    }

    /// <summary>
    /// Draws the frame reached fElapsedMS into the animation, looping; a symbol with no
    /// animation draws still.
    /// </summary>
    public void DrawAnimating(PhantomPoint point, float fElapsedMS)
    {
        if( m_pAnimationTileMap == null || m_iLastFrame <= m_iFirstFrame )
        {
            DrawStill(point);
            return;
        }

        int frame = (int)(fElapsedMS * m_fFramesPerSecond / 1000.0f) % (m_iLastFrame - m_iFirstFrame + 1);
        m_pAnimationTileMap.DrawTile(m_iFirstFrame + frame, point);
    }
}
