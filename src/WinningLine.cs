using UnityEngine;

/// <summary>
/// A win, or a triggered feature: its symbol types, its credits, and the cells it boxes.
/// </summary>
public class WinningLine
{
    public WinningLineTypes winningLineType;
    public Color payboxColor = Color.white;
    public int creditsWon;
    //- The payline of a SYMBOLS_LINE, else -1.
    public int paylineIndex = -1;

    protected PhantomArrayList<int> m_iWinningSymbols = new PhantomArrayList<int>();
    protected PhantomArrayList<int> m_iInterestReels = new PhantomArrayList<int>();
    protected PhantomArrayList<int> m_iInterestRows = new PhantomArrayList<int>();

    public void AddWinningSymbol(int symbol)
    {
        if( !m_iWinningSymbols.Contains(symbol) )
        {
            m_iWinningSymbols.Add(symbol);
        }
    }

    public bool IsWinningSymbolType(int symbol)
    {
        return m_iWinningSymbols.Contains(symbol);
    }

    /// <summary>
    /// The first symbol type added, or -1.
    /// </summary>
    public int GetFirstWinningSymbol()
    {
        return m_iWinningSymbols.Size() > 0 ? m_iWinningSymbols[0] : -1;
    }

    /// <summary>
    /// Marks a cell; the row is 1-based.
    /// </summary>
    public void AddSymbolOfInterest(int reel, int row)
    {
        m_iInterestReels.Add(reel);
        m_iInterestRows.Add(row);
    }

    public bool IsSymbolOfInterest(int reel, int row)
    {
        for( int i = 0; i < m_iInterestReels.Size(); ++i )
        {
            if( m_iInterestReels[i] == reel && m_iInterestRows[i] == row )
            {
                return true;
            }
        }

        return false;
    }
}
