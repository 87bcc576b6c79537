/// <summary>
/// One reel: its strip, and the stop at the top of the window. A spin scrolls the strip one
/// stop every 50 ms and lands on its stop at its stop time.
/// </summary>
public class SlotReel
{
    public const float MS_PER_STOP = 50.0f;

    protected int[] m_iReelStrip;
    protected int m_iReelLength;
    protected int m_iReelPosition;

    protected bool m_bSpinning;
    protected int m_iStopPosition;
    protected float m_fStopTime;

    public void InitReelStrip(int[] strip, int length)
    {
        m_iReelStrip = strip;
        m_iReelLength = length;
    }

    public void SetReelPosition(int stop)
    {
        m_iReelPosition = stop % m_iReelLength;
    }

    public int GetReelPosition()
    {
        return m_iReelPosition;
    }

    public int GetReelLength()
    {
        return m_iReelLength;
    }

    /// <summary>
    /// The symbol in the 1-based row of the window.
    /// </summary>
    public int GetReelSymbol(int row)
    {
        return m_iReelStrip[(m_iReelPosition + row - 1) % m_iReelLength];
    }

    public bool IsSpinning()
    {
        return m_bSpinning;
    }

    public void StartSpin(int stop, float fStopTime)
    {
        m_bSpinning = true;
        m_iStopPosition = stop % m_iReelLength;
        m_fStopTime = fStopTime;
    }

    /// <summary>
    /// Scrolls the strip toward its stop; true on the call in which the reel lands.
    /// </summary>
    public bool UpdateSpin(float fNow)
    {
        if( !m_bSpinning )
        {
            return false;
        }

        if( fNow >= m_fStopTime )
        {
            m_bSpinning = false;
            m_iReelPosition = m_iStopPosition;
            return true;
        }

        m_iReelPosition = (m_iStopPosition + 1 + (int)((m_fStopTime - fNow) / MS_PER_STOP)) % m_iReelLength;
        return false;
    }
}
