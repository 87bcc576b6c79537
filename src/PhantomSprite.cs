using UnityEngine;

/// <summary>
/// A texture, a tile of a tile map, or a text in a bitmap font, drawn centred on its position at
/// its fade level. Queued fades, moves and tile animations each start at their own time and are
/// advanced by Update on the game clock.
/// </summary>
public class PhantomSprite
{
    protected enum SpriteActionTypes
    {
        FADE,
        MOVE,
        TILES_FORWARDS,
        TILES_BACKWARDS
    }

    protected class SpriteAction
    {
        public SpriteActionTypes eType;
        public float fStartTime;
        public float fDuration;
        public bool bStarted;
        //- A fade from the level in force when it starts has no given start level.
        public bool bFadeFromCurrent;
        public float fFadeFrom;
        public float fFadeTo;
        public PhantomPoint ptFrom;
        public PhantomPoint ptTo;
        public int iFirstTile;
        public int iLastTile;
    }

    protected PhantomTexture m_pTexture;
    protected PhantomTileMap m_pTileMap;
    protected PhantomFont m_pFont;
    protected string m_sText = string.Empty;

    protected PhantomPoint m_ptMid;
    protected float m_fFadeLevel = 1.0f;
    protected int m_iCurrentTile;

    protected PhantomArrayList<SpriteAction> m_pActions = new PhantomArrayList<SpriteAction>();

    public PhantomSprite(PhantomTexture texture)
    {
        m_pTexture = texture;
    }

    public PhantomSprite(PhantomTileMap tileMap)
    {
        m_pTileMap = tileMap;
    }

    public PhantomSprite(string text, PhantomFont font)
    {
        m_sText = text;
        m_pFont = font;
    }

    //- Properties -----------------------------------

    public void SetMidPosition(float fX, float fY)
    {
        m_ptMid.Init(fX, fY);
    }

    public void SetMidPosition(PhantomPoint point)
    {
        m_ptMid = point;
    }

    public PhantomPoint GetMidPosition()
    {
        return m_ptMid;
    }

    public void SetFadeLevel(float fFadeLevel)
    {
        m_fFadeLevel = fFadeLevel;
    }

    public float GetFadeLevel()
    {
        return m_fFadeLevel;
    }

    public void SetCurrentTile(int iTile)
    {
        m_iCurrentTile = iTile;
    }

    public void SetText(string text)
    {
        m_sText = text;
    }

    //- Queued Actions -------------------------------

    /// <summary>
    /// Fades from the level in force at fStartTime to fFadeTo.
    /// </summary>
    public void QueueFade(float fStartTime, float fFadeTo, float fDuration)
    {
        m_pActions.Add(new SpriteAction { eType = SpriteActionTypes.FADE, fStartTime = fStartTime, fDuration = fDuration, bFadeFromCurrent = true, fFadeTo = fFadeTo });
    }

    public void QueueFade(float fStartTime, float fFadeFrom, float fFadeTo, float fDuration)
    {
        m_pActions.Add(new SpriteAction { eType = SpriteActionTypes.FADE, fStartTime = fStartTime, fDuration = fDuration, fFadeFrom = fFadeFrom, fFadeTo = fFadeTo });
    }

    /// <summary>
    /// Moves from the position in force at fStartTime to point.
    /// </summary>
    public void QueueMove(float fStartTime, PhantomPoint point, float fDuration)
    {
        m_pActions.Add(new SpriteAction { eType = SpriteActionTypes.MOVE, fStartTime = fStartTime, fDuration = fDuration, ptTo = point });
    }

    /// <summary>
    /// Plays the tiles iFirstTile to iLastTile at fFramesPerSecond.
    /// </summary>
    public void QueueTileMapAnimation(float fStartTime, int iFirstTile, int iLastTile, float fFramesPerSecond)
    {
        QueueTiles(SpriteActionTypes.TILES_FORWARDS, fStartTime, iFirstTile, iLastTile, fFramesPerSecond);
    }

    /// <summary>
    /// Plays the tiles iLastTile down to iFirstTile at fFramesPerSecond.
    /// </summary>
    public void QueueBackwardsTileMapAnimation(float fStartTime, int iFirstTile, int iLastTile, float fFramesPerSecond)
    {
        QueueTiles(SpriteActionTypes.TILES_BACKWARDS, fStartTime, iFirstTile, iLastTile, fFramesPerSecond);
    }

    protected void QueueTiles(SpriteActionTypes eType, float fStartTime, int iFirstTile, int iLastTile, float fFramesPerSecond)
    {
        m_pActions.Add(new SpriteAction { eType = eType, fStartTime = fStartTime, fDuration = (iLastTile - iFirstTile) * 1000.0f / fFramesPerSecond, iFirstTile = iFirstTile, iLastTile = iLastTile });
    }

    public bool ActionsComplete()
    {
        return m_pActions.Size() == 0;
    }

    //- Update And Draw ------------------------------

    /// <summary>
    /// Advances every action whose start time has come, in the order queued; a finished action
    /// lands exactly on its end value and is dropped.
    /// </summary>
    public void Update()
    {
        float fNow = PhantomUtil.PhantomGetTimeMS();

        for( int i = 0; i < m_pActions.Size(); ++i )
        {
            SpriteAction action = m_pActions[i];

            if( fNow < action.fStartTime )
            {
                continue;
            }

            if( !action.bStarted )
            {
                action.bStarted = true;
                action.ptFrom = m_ptMid;

                if( action.bFadeFromCurrent )
                {
                    action.fFadeFrom = m_fFadeLevel;
                }
            }

            float t = action.fDuration > 0.0f ? Mathf.Min((fNow - action.fStartTime) / action.fDuration, 1.0f) : 1.0f;

            switch( action.eType )
            {
                case SpriteActionTypes.FADE:
                    m_fFadeLevel = t < 1.0f ? action.fFadeFrom + (action.fFadeTo - action.fFadeFrom) * t : action.fFadeTo;
                    break;

                case SpriteActionTypes.MOVE:
                    m_ptMid = t < 1.0f ? new PhantomPoint(action.ptFrom.x + (action.ptTo.x - action.ptFrom.x) * t, action.ptFrom.y + (action.ptTo.y - action.ptFrom.y) * t) : action.ptTo;
                    break;

                case SpriteActionTypes.TILES_FORWARDS:
                    m_iCurrentTile = Mathf.Min(action.iFirstTile + (int)(t * (action.iLastTile - action.iFirstTile)), action.iLastTile);
                    break;

                case SpriteActionTypes.TILES_BACKWARDS:
                    m_iCurrentTile = Mathf.Max(action.iLastTile - (int)(t * (action.iLastTile - action.iFirstTile)), action.iFirstTile);
                    break;
            }

            if( t >= 1.0f )
            {
                m_pActions.RemoveAt(i--);
            }
        }
    }

    /// <summary>
    /// Draws at the fade level; a sprite faded out draws nothing.
    /// </summary>
    public void Draw()
    {
        if( m_fFadeLevel <= 0.0f )
        {
            return;
        }

        Color saved = GUI.color;
        GUI.color = new Color(saved.r, saved.g, saved.b, saved.a * m_fFadeLevel);

        if( m_pTexture != null )
        {
            m_pTexture.DrawMid(m_ptMid);
        }
        else if( m_pTileMap != null )
        {
            m_pTileMap.DrawTile(m_iCurrentTile, m_ptMid);
        }
        else
        {
            m_pFont.DrawText(m_sText, m_ptMid);
        }

        GUI.color = saved;
    }
}
