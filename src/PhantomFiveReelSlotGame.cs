/*
 * Drives a five-reel slot through a per-frame state machine: Update dispatches on m_eEngineState,
 * and a spin goes from IDLE to SPINNING while the reels land, then RUNNING_BONUS_QUEUE for the
 * pre-pay tasks, then PAYING while line and scatter wins are counted into the credits, then
 * RUNNING_BONUS_QUEUE again for the post-pay tasks, and back to IDLE. Each bonus task is taken
 * from the head of a queue and passes through timed phases, and a game's bonus round ends only
 * when it calls CheckPayoutStatus. Free spins add to a shared counter, and while they last IDLE
 * starts the next spin by itself after a pause. Wins are read from the reels through
 * s_iPaylineRows and m_iSymbolPays, and OnGUI draws each frame from the same state. The Init*
 * set-up must fill the pay table, payline colours and music before the first spin.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The five-reel slot engine that a game script derives from. It runs the spin, the reels, the
/// bonus queues, the line and scatter pays and the payout, and draws the slot view. The game
/// fills in the set-up, the sounds and the bonus rounds through the virtual members.
/// </summary>
public class PhantomFiveReelSlotGame : MonoBehaviour
{
    //--------------------
    //- ENGINE CONSTANTS -
    //--------------------

    public const int NUMBER_OF_REELS = 5;
    /// <summary>
    /// Credits a fresh game starts with, set by InitGameVariables.
    /// </summary>
    public const long STARTING_CREDITS = 10000;

    /// <summary>
    /// Time in ms from a spin's start to the first reel landing; InitReels staggers the other reels
    /// after it.
    /// </summary>
    public const float FIRST_REEL_STOP_MS = 1000.0f;
    public const float REEL_STOP_INTERVAL_MS = 300.0f;
    /// <summary>
    /// Hold times in ms: how long a trigger's payline is boxed before its task begins, how long a
    /// free-spin award shows, how long each winning line stays up while they cycle, and the idle
    /// pause before each automatic free spin.
    /// </summary>
    public const float PAYLINE_INFO_MS = 2000.0f;
    public const float FREE_SPINS_AWARD_MS = 2500.0f;
    public const float WINNING_LINE_MS = 1500.0f;
    public const float FREE_SPIN_PAUSE_MS = 1500.0f;

    //- The 1-based row of each reel on each payline: middle, top and bottom first.
    protected static readonly int[][] s_iPaylineRows =
    {
        new int[] { 2, 2, 2, 2, 2 }, new int[] { 1, 1, 1, 1, 1 }, new int[] { 3, 3, 3, 3, 3 },
        new int[] { 1, 2, 3, 2, 1 }, new int[] { 3, 2, 1, 2, 3 }, new int[] { 2, 1, 1, 1, 2 },
        new int[] { 2, 3, 3, 3, 2 }, new int[] { 1, 1, 2, 3, 3 }, new int[] { 3, 3, 2, 1, 1 },
        new int[] { 2, 3, 2, 1, 2 }, new int[] { 2, 1, 2, 3, 2 }, new int[] { 1, 2, 2, 2, 1 },
        new int[] { 3, 2, 2, 2, 3 }, new int[] { 1, 2, 1, 2, 1 }, new int[] { 3, 2, 3, 2, 3 },
        new int[] { 2, 2, 1, 2, 2 }, new int[] { 2, 2, 3, 2, 2 }, new int[] { 1, 1, 3, 1, 1 },
        new int[] { 3, 3, 1, 3, 3 }, new int[] { 1, 3, 3, 3, 1 }, new int[] { 3, 1, 1, 1, 3 },
        new int[] { 2, 1, 3, 1, 2 }, new int[] { 2, 3, 1, 3, 2 }, new int[] { 1, 3, 1, 3, 1 },
        new int[] { 3, 1, 3, 1, 3 }
    };

    /// <summary>
    /// Where a spin is: IDLE, SPINNING until every reel lands, RUNNING_BONUS_QUEUE for the pre-pay
    /// queue and again for the post-pay queue, and PAYING in between, which is skipped when the
    /// lines won nothing.
    /// </summary>
    protected enum SlotEngineStates
    {
        IDLE,
        SPINNING,
        RUNNING_BONUS_QUEUE,
        PAYING
    }

    /// <summary>
    /// Steps of the current bonus task: an optional hold on its trigger line, then either the
    /// free-spin award or the game's bonus round.
    /// </summary>
    protected enum BonusTaskPhases
    {
        SHOWING_PAYLINE_INFO,
        SHOWING_FREE_SPINS_AWARD,
        PLAYING_BONUS
    }

    //----------------------------------
    //- MEMBER VARIABLES ---------------
    //----------------------------------

    //- Set up by the game --------------

    protected SlotTypes m_eSlotType;
    /// <summary>
    /// Number of symbols; it sizes the pay table and rank array, and shown symbol numbers index
    /// animatingSymbols when drawn.
    /// </summary>
    protected int animatingSymbolCount;
    protected AnimatingTileMap[] animatingSymbols;

    /// <summary>
    /// Paylines in play; EvaluateWins indexes s_iPaylineRows and m_pPaylineColors with lines below
    /// both this and m_iPaylinesBetCount, so it must not exceed the 25 rows of that table.
    /// </summary>
    protected int m_iNumberOfPaylines;
    protected int m_iNumberOfPaycharts;
    /// <summary>
    /// Lines bet; the total bet is this times m_iBetPerLine, e.g. 25 × 2 = 50 credits a spin.
    /// </summary>
    protected int m_iPaylinesBetCount;
    protected int m_iBetPerLine;
    protected int m_iMaxBetPerLine;
    protected int m_iNumberOfSmallPaySounds;
    /// <summary>
    /// How many steps UpdatePayout splits a win into; below 1 is treated as 1.
    /// </summary>
    protected int m_iNumberOfNormalPayCounterLoops;

    protected int[] iSymbolRank;
    //- [symbol, count-1]: credits a line pays per credit bet on it.
    protected int[,] m_iSymbolPays;

    protected SlotReel[] slotReels;
    /// <summary>
    /// Per-reel delay in ms from spin start to landing, filled by InitReels.
    /// </summary>
    protected float[] m_fReelStopDelays;
    /// <summary>
    /// One colour per payline, filled by InitPaylineRenderer and copied onto each winning line.
    /// </summary>
    protected Color[] m_pPaylineColors;

    protected PhantomTexture pLeftSkittles;
    protected PhantomTexture pRightSkittles;

    //- Play ----------------------------

    protected long m_i64Credits;
    /// <summary>
    /// Credits won this spin so far, from bonus payouts and the counted line wins; shown as WIN.
    /// </summary>
    protected long m_i64SpinWin;
    /// <summary>
    /// A bonus round's running win, held until CheckPayoutStatus moves it into the credits.
    /// </summary>
    protected long m_i64BonusWinAmount;

    protected bool m_bDoingFreeSpins;
    /// <summary>
    /// Free spins still to play; StartSpin takes one before the spin, so it reads 0 during the last
    /// one, which is when FinishSpin leaves free spins.
    /// </summary>
    protected int m_iFreeSpinsRemaining;

    /// <summary>
    /// Set by EvaluateWins when any winning line includes the wild, and read by StartPayout.
    /// </summary>
    protected bool m_bNeedToPlayWinningWildSound;
    protected int m_nBonusTriggerSoundsPlayed;

    protected PhantomArrayList<WinningLine> currentWinningLines = new PhantomArrayList<WinningLine>();
    /// <summary>
    /// Index of the winning line shown; GetDisplayedLine takes it modulo the line count, so a value
    /// left from an earlier spin stays in range.
    /// </summary>
    protected int m_iShownWinningLine;
    /// <summary>
    /// When the shown line last changed, for the WINNING_LINE_MS cycle.
    /// </summary>
    protected float m_fWinningLineTime;
    /// <summary>
    /// Drawn only while IDLE, after a spin that won nothing at all.
    /// </summary>
    protected string m_sEncouragementText = string.Empty;

    protected SlotEngineStates m_eEngineState;
    /// <summary>
    /// When the current state was entered; the IDLE free-spin pause measures from it.
    /// </summary>
    protected float m_fStateTime;

    //- Bonus queues --------------------

    protected PhantomArrayList<BonusInformation> m_pPrePayQueue = new PhantomArrayList<BonusInformation>();
    /// <summary>
    /// Tasks to run after the payout; AddBonusToQueue sends flagged tasks here whichever queue they
    /// were added to.
    /// </summary>
    protected PhantomArrayList<BonusInformation> m_pPostPayQueue = new PhantomArrayList<BonusInformation>();
    /// <summary>
    /// Which queue StartNextBonusTask draws from, and so whether an empty queue leads to the payout
    /// or to FinishSpin.
    /// </summary>
    protected bool m_bRunningPostPayQueue;
    /// <summary>
    /// The task being run; null between spins and once a queue runs dry.
    /// </summary>
    protected BonusInformation m_pCurrentBonus;
    protected BonusTaskPhases m_eBonusTaskPhase;
    protected float m_fBonusTaskTime;
    /// <summary>
    /// Set when the current phase ends, by the award timeout or CheckPayoutStatus; UpdateBonusQueue
    /// then starts the next task in the same frame.
    /// </summary>
    protected bool m_bBonusTaskDone;
    /// <summary>
    /// iUniqueID of the last task started, -1 before any has started; it is kept after the task
    /// ends.
    /// </summary>
    protected int m_iCurrentBonusID = -1;

    //- Payout counter ------------------

    protected long m_i64WinToCount;
    /// <summary>
    /// Tier chosen by StartPayout; it picks the beat time and the counter and stinger sounds.
    /// </summary>
    protected CreditCounterLoopTypes m_eCounterLoopType;
    /// <summary>
    /// Counter steps paid so far, compared with the step count to know when the payout ends.
    /// </summary>
    protected int m_iCounterLoopsDone;
    protected float m_fCounterLoopTime;

    //- Sounds --------------------------

    protected Dictionary<string, PhantomSample> m_pSamples = new Dictionary<string, PhantomSample>();
    protected PhantomSample m_pStoryboardMusic;
    protected PhantomSample m_pFreeSpinMusic;

    //------------------------------
    // I N I T I A L I Z A T I O N  -
    //------------------------------

    public virtual void Awake()
    {
        // Reels are built in Awake so they exist before Start and the set-up that fills them.
        slotReels = new SlotReel[NUMBER_OF_REELS];

        for( int r = 0; r < NUMBER_OF_REELS; ++r )
        {
            slotReels[r] = new SlotReel();
        }
    }

    public virtual void Start()
    {
        // Init resets the queues, current task and state but not the credits or the pay table.
        Init();

        // m_pStoryboardMusic is created only in InitSounds, so that must have run before this
        // point; its fade is advanced by UpdateFades in Update.
        PlaySound(GetSlotSoundFilename(SoundTypes.INTRO));
        m_pStoryboardMusic.SetFadeIn(1000.0f);
    }

    public virtual void Init()
    {
        currentWinningLines.Clear();
        m_pPrePayQueue.Clear();
        m_pPostPayQueue.Clear();
        m_pCurrentBonus = null;
        SetEngineState(SlotEngineStates.IDLE);
    }

    /// <summary>
    /// The engine's defaults; the game sets its own after calling this.
    /// </summary>
    public virtual void InitGameVariables()
    {
        m_i64Credits = STARTING_CREDITS;
        m_i64SpinWin = 0;
        m_i64BonusWinAmount = 0;

        // All 25 table paylines are in play and bet, at one credit a line, so the default total
        // bet is 25.
        m_iNumberOfPaylines = s_iPaylineRows.Length;
        m_iPaylinesBetCount = s_iPaylineRows.Length;
        m_iBetPerLine = 1;
        m_iMaxBetPerLine = 5;
        // A single counter step: the whole line win lands in one beat.
        m_iNumberOfNormalPayCounterLoops = 1;

        m_bDoingFreeSpins = false;
        m_iFreeSpinsRemaining = 0;
    }

    public virtual void InitPaylineRenderer()
    {
        // Sized by m_iNumberOfPaylines, so that must be set before this runs.
        m_pPaylineColors = new Color[m_iNumberOfPaylines];

        for( int i = 0; i < m_iNumberOfPaylines; ++i )
        {
            // Each channel is a multiple of the payline number taken modulo a prime and scaled
            // into 0 to 1; payline 1 (i = 0) gets (0.5, 7/12, 0.5) and payline 2 gets (1.0, 1/12,
            // 1.0).
            m_pPaylineColors[i] = new Color(((i + 1) * 5 % 11) / 10.0f, ((i + 1) * 7 % 13) / 12.0f, ((i + 1) * 3 % 7) / 6.0f);
        }
    }

    public virtual void InitSymbolPays()
    {
        // Column count-1 holds the pay for a run of count symbols, so runs of 1 to 5 fit;
        // animatingSymbolCount must be set before this, and AddSymbolPay called after it.
        m_iSymbolPays = new int[animatingSymbolCount, NUMBER_OF_REELS];
        iSymbolRank = new int[animatingSymbolCount];
    }

    public void AddSymbolPay(int symbol, int pay1, int pay2, int pay3, int pay4, int pay5)
    {
        // Overwrites the whole row, so calling it twice for a symbol keeps the second set of pays.
        m_iSymbolPays[symbol, 0] = pay1;
        m_iSymbolPays[symbol, 1] = pay2;
        m_iSymbolPays[symbol, 2] = pay3;
        m_iSymbolPays[symbol, 3] = pay4;
        m_iSymbolPays[symbol, 4] = pay5;
    }

    protected int GetSymbolPay(int symbol, int count)
    {
        // A count of 0 pays nothing without touching the table, so a symbol of -1 with no run
        // never indexes it.
        return count > 0 ? m_iSymbolPays[symbol, count - 1] : 0;
    }

    /// <summary>
    /// The reels stop one after another.
    /// </summary>
    public virtual void InitReels()
    {
        m_fReelStopDelays = new float[NUMBER_OF_REELS];

        for( int r = 0; r < NUMBER_OF_REELS; ++r )
        {
            // Reel r lands FIRST_REEL_STOP_MS + r × REEL_STOP_INTERVAL_MS after the spin starts:
            // 1000, 1300, 1600, 1900 and 2200 ms.
            m_fReelStopDelays[r] = FIRST_REEL_STOP_MS + r * REEL_STOP_INTERVAL_MS;
        }
    }

    //- The game fills the strips of the base game and of the free spins.
    public virtual void InitReelProbs()
    {
    }

    public virtual void InitFreeSpinReelProbs()
    {
    }

    protected string GetSavedReelsFilename()
    {
        // One save file per game, named from GameData.gameCode.
        return GameData.gameCode + "_reels.dat";
    }

    /// <summary>
    /// Puts the reels back at the stops saved after the last spin, if there are any.
    /// </summary>
    public void SetSavedReels()
    {
        // Without a save file the reels keep the positions they already have.
        if( Device.fileExists(GetSavedReelsFilename()) )
        {
            byte[] stops = Device.readBytesFromFile(GetSavedReelsFilename());

            // One byte per reel in reel order; a shorter file restores only the first reels, and
            // extra bytes are ignored.
            for( int r = 0; r < NUMBER_OF_REELS && r < stops.Length; ++r )
            {
                slotReels[r].SetReelPosition(stops[r]);
            }
        }
    }

    protected void SaveReels()
    {
        // Each stop is kept in one byte, in reel order, matching what SetSavedReels reads back.
        byte[] stops = new byte[NUMBER_OF_REELS];

        for( int r = 0; r < NUMBER_OF_REELS; ++r )
        {
            stops[r] = (byte)slotReels[r].GetReelPosition();
        }

        Device.writeBytesToFile(GetSavedReelsFilename(), stops);
    }

    //- The game places its bonus layout and builds its graphics.
    public virtual void InitBonusCoords()
    {
    }

    public virtual void InitGraphics()
    {
    }

    public virtual void InitSounds()
    {
        // Both music samples are created here; Start, StartSpin, InitFreeSpinsTriggered and
        // TransitionOutOfFreeSpins all use them, so this must run first.
        m_pStoryboardMusic = new PhantomSample();
        m_pStoryboardMusic.LoadSound(GetStoryboardMusicFilename());

        m_pFreeSpinMusic = new PhantomSample();
        m_pFreeSpinMusic.LoadSound(GetFreeSpinMusicSoundFilename());
    }

    //--------------------------------
    //- GAME PROPERTIES --------------
    //--------------------------------

    public virtual string GetSlotSoundFilename(SoundTypes eSoundType)
    {
        return string.Empty;
    }

    public virtual string GetStoryboardMusicFilename()
    {
        return string.Empty;
    }

    public virtual string GetFreeSpinMusicSoundFilename()
    {
        return string.Empty;
    }

    public virtual string GetWinningWildSoundFilename()
    {
        return string.Empty;
    }

    public virtual string GetTriggeredFeatureSoundFilename(int triggeringSymbol)
    {
        return string.Empty;
    }

    public virtual string GetWinningSymbolSoundFilename()
    {
        return string.Empty;
    }

    public virtual float GetCounterLoopBeatTime(CreditCounterLoopTypes eType)
    {
        // Default time in ms between payout counter steps, the same for every tier.
        return 125.0f;
    }

    public virtual string GetCounterLoopSFXFilename(CreditCounterLoopTypes eType)
    {
        return string.Empty;
    }

    public virtual string GetStingerSFXFilename(CreditCounterLoopTypes eType)
    {
        return string.Empty;
    }

    public virtual string GetSmallPaySFXFilename()
    {
        return string.Empty;
    }

    public virtual int GetWildSymbol()
    {
        return -1;
    }

    public virtual int GetFreeSpinSymbol()
    {
        // The free-spin symbol pays nothing on a line; EvaluateWins excludes it like the scatter.
        return -1;
    }

    public virtual int GetScatterSymbol()
    {
        // A negative scatter turns off the scatter pay in EvaluateWins.
        return -1;
    }

    public virtual string GetEncouragementText()
    {
        // Shown after a spin that won nothing, on lines or in bonuses.
        return "Good Luck";
    }

    public virtual string GetTriggeredBonusText()
    {
        // During a free-spin task this reads e.g. "10 FREE SPINS"; any other task, or none, gives
        // "BONUS".
        if( m_pCurrentBonus != null && m_pCurrentBonus.eTaskType == BonusRoundTasks.FREE_SPINS )
        {
            return m_pCurrentBonus.iFreeSpinCount + " FREE SPINS";
        }

        return "BONUS";
    }

    public virtual bool PaidForSpin()
    {
        // Checked for paid spins only; free spins never ask it.
        return true;
    }

    public int GetCurrentBonusID()
    {
        return m_iCurrentBonusID;
    }

    //- The symbol shown in a 1-based row.
    public virtual int GetSymbolImageIndex(int reel, int row)
    {
        // Both EvaluateWins and the symbol drawing read the reels through this, so an override
        // changes what pays and what shows.
        return slotReels[reel].GetReelSymbol(row);
    }

    /// <summary>
    /// Counts the reel's own symbols in the window, and its wilds too with bIncludeWilds.
    /// </summary>
    public int GetNumberOfSymbolsOnReel(int reel, int symbol, bool bIncludeWilds)
    {
        int count = 0;

        for( int row = 1; row <= SlotUtilityFunctions.GetSlotRowCount(m_eSlotType); ++row )
        {
            int shown = slotReels[reel].GetReelSymbol(row);

            // A shown wild counts once, even when symbol is itself the wild.
            if( shown == symbol || (bIncludeWilds && shown == GetWildSymbol()) )
            {
                ++count;
            }
        }

        return count;
    }

    public int GetTotalNumberOfSymbolsOnReels(int symbol)
    {
        int count = 0;

        for( int r = 0; r < NUMBER_OF_REELS; ++r )
        {
            // Wilds are left out, so this counts only the symbol itself across the whole window.
            count += GetNumberOfSymbolsOnReel(r, symbol, false);
        }

        return count;
    }

    public long GetTotalWinAmount()
    {
        long total = 0;

        // Sum over every winning line, scatter line included; bonus wins are not in this list.
        for( int i = 0; i < currentWinningLines.Size(); ++i )
        {
            total += currentWinningLines[i].creditsWon;
        }

        return total;
    }

    //------------------------------
    //- + M A I N   L O O P   O F +-
    //------------------------------

    protected void SetEngineState(SlotEngineStates eState)
    {
        m_eEngineState = eState;
        // Every state change stamps the time, which the IDLE free-spin pause measures from.
        m_fStateTime = PhantomUtil.PhantomGetTimeMS();
    }

    public virtual void Update()
    {
        // One clock reading per frame, shared by the state handlers.
        float fNow = PhantomUtil.PhantomGetTimeMS();

        // Advances the fades that SetFadeIn and SetFadeOut start; it runs every frame whatever the
        // state.
        PhantomSample.UpdateFades();

        switch( m_eEngineState )
        {
            case SlotEngineStates.IDLE:
                // Free spins start by themselves; after the last one the game is back to idle.
                if( m_bDoingFreeSpins && fNow - m_fStateTime >= FREE_SPIN_PAUSE_MS )
                {
                    // The free path of StartSpin always leaves IDLE, so this fires once per pause.
                    StartSpin();
                }
                break;

            case SlotEngineStates.SPINNING:
                UpdateReels(fNow);
                break;

            case SlotEngineStates.RUNNING_BONUS_QUEUE:
                UpdateBonusQueue(fNow);
                break;

            case SlotEngineStates.PAYING:
                UpdatePayout(fNow);
                break;
        }

        // Runs in every state, so winning lines keep cycling after the spin returns to IDLE.
        UpdateSymbolOverlayLayer();
    }

    //- Spin ---------------------------------------

    /// <summary>
    /// Starts a spin: a free one during free spins, else one that PaidForSpin allows and the
    /// credits cover, which takes the bet.
    /// </summary>
    protected void StartSpin()
    {
        // Reel landing times are absolute, all taken from this one reading so the stagger is
        // exact.
        float fNow = PhantomUtil.PhantomGetTimeMS();

        if( m_bDoingFreeSpins )
        {
            // A free spin costs nothing and skips PaidForSpin; it only takes one from the count,
            // which FinishSpin checks after the spin.
            --m_iFreeSpinsRemaining;
        }
        else
        {
            // Credits must cover the full bet, e.g. 25 lines × 2 = 50; with too few nothing
            // happens and the state stays IDLE.
            if( !PaidForSpin() || m_i64Credits < m_iPaylinesBetCount * m_iBetPerLine )
            {
                return;
            }

            m_i64Credits -= m_iPaylinesBetCount * m_iBetPerLine;
        }

        m_pStoryboardMusic.Stop();

        // Clears the last spin's lines, win and encouragement before the new reels start.
        ResetSpinBasedVariables();
        PlaySound(GetSlotSoundFilename(SoundTypes.LEVER_PULL));

        for( int r = 0; r < NUMBER_OF_REELS; ++r )
        {
            // Each reel gets its target stop now and lands at its own staggered time.
            slotReels[r].StartSpin(PickReelStop(r), fNow + m_fReelStopDelays[r]);
        }

        SetEngineState(SlotEngineStates.SPINNING);
    }

    /// <summary>
    /// The stop a reel lands on: random over its strip.
    /// </summary>
    protected virtual int PickReelStop(int reel)
    {
        // Random.Range with ints excludes the top, so stops run 0 to length-1; an override can
        // choose them another way.
        return UnityEngine.Random.Range(0, slotReels[reel].GetReelLength());
    }

    public virtual void ResetSpinBasedVariables()
    {
        currentWinningLines.Clear();
        m_i64SpinWin = 0;
        m_nBonusTriggerSoundsPlayed = 0;
        m_bNeedToPlayWinningWildSound = false;
        m_sEncouragementText = string.Empty;
    }

    protected void UpdateReels(float fNow)
    {
        // Every reel is polled each frame, so several can land in the same frame and each still
        // gets its landed event.
        bool bAllLanded = true;

        for( int r = 0; r < NUMBER_OF_REELS; ++r )
        {
            if( slotReels[r].UpdateSpin(fNow) )
            {
                HandleReelLandedEvent(r, slotReels[r].GetReelPosition());
            }

            bAllLanded &= !slotReels[r].IsSpinning();
        }

        if( bAllLanded )
        {
            // The stops are saved as soon as all reels stop, before the bonus queue and payout
            // run.
            SaveReels();

            // Both queues start empty each spin; the game fills the pre-pay one now, and anything
            // it flags for the post-pay queue waits there until after the payout.
            m_pPrePayQueue.Clear();
            m_pPostPayQueue.Clear();
            AddPrePayBonusRoundsToQueue(m_pPrePayQueue);
            // With an empty pre-pay queue this goes straight on to EvaluateWins and StartPayout in
            // the same frame.
            RunBonusQueue(false);
        }
    }

    /// <summary>
    /// Called once as each reel lands, with the stop it landed on.
    /// </summary>
    public virtual void HandleReelLandedEvent(int reel, int row)
    {
        PlaySound(GetSlotSoundFilename(SoundTypes.REEL_STOP));
        PlaySymbolLandingSound(reel, row);
    }

    public virtual void PlaySymbolLandingSound(int reel, int row)
    {
    }

    //- Bonus Queues -------------------------------

    protected virtual void AddPrePayBonusRoundsToQueue(PhantomArrayList<BonusInformation> pQueue)
    {
    }

    protected virtual void AddPostPayBonusRoundsToQueue(PhantomArrayList<BonusInformation> pQueue)
    {
    }

    /// <summary>
    /// Adds the task to the queue, or to the queue run after the payout when it asks for that.
    /// </summary>
    public void AddBonusToQueue(BonusInformation bonus, PhantomArrayList<BonusInformation> pQueue)
    {
        // The flag wins over the queue passed in, so a task flagged for after the payout goes
        // there even when added during the pre-pay fill.
        if( bonus.m_bUsePayoutTaskQueue )
        {
            m_pPostPayQueue.Add(bonus);
        }
        else
        {
            pQueue.Add(bonus);
        }
    }

    protected void RunBonusQueue(bool bPostPay)
    {
        // Must be set before StartNextBonusTask, which picks the queue from it.
        m_bRunningPostPayQueue = bPostPay;
        SetEngineState(SlotEngineStates.RUNNING_BONUS_QUEUE);
        StartNextBonusTask(PhantomUtil.PhantomGetTimeMS());
    }

    /// <summary>
    /// Starts the next task of the queue running; with none left, the pre-pay queue goes on to
    /// the wins and the post-pay queue ends the spin.
    /// </summary>
    protected void StartNextBonusTask(float fNow)
    {
        PhantomArrayList<BonusInformation> queue = m_bRunningPostPayQueue ? m_pPostPayQueue : m_pPrePayQueue;

        if( queue.Size() == 0 )
        {
            // Clearing the task makes IsPlayingBonus false and stops the bonus text.
            m_pCurrentBonus = null;

            if( m_bRunningPostPayQueue )
            {
                FinishSpin();
            }
            else
            {
                // Line and scatter wins are worked out only once the pre-pay queue is empty;
                // StartPayout then counts them or goes on to the post-pay queue.
                EvaluateWins();
                StartPayout(fNow);
            }
            return;
        }

        // Tasks run first in, first out.
        m_pCurrentBonus = queue[0];
        queue.RemoveAt(0);

        m_iCurrentBonusID = m_pCurrentBonus.iUniqueID;
        m_fBonusTaskTime = fNow;
        m_bBonusTaskDone = false;
        // The task's line must be set: its first winning symbol picks the trigger sound.
        PlaySound(GetTriggeredFeatureSoundFilename(m_pCurrentBonus.line.GetFirstWinningSymbol()));

        // With payline info the task waits PAYLINE_INFO_MS while GetDisplayedLine boxes its
        // trigger line; otherwise it begins at once.
        if( m_pCurrentBonus.bNeedsToShowPaylineInfo )
        {
            m_eBonusTaskPhase = BonusTaskPhases.SHOWING_PAYLINE_INFO;
        }
        else
        {
            BeginBonusTask(fNow);
        }
    }

    protected void BeginBonusTask(float fNow)
    {
        // The phase clock restarts here, so the free-spin award time counts from the award, not
        // from the trigger.
        m_fBonusTaskTime = fNow;

        if( m_pCurrentBonus.eTaskType == BonusRoundTasks.FREE_SPINS )
        {
            m_eBonusTaskPhase = BonusTaskPhases.SHOWING_FREE_SPINS_AWARD;
            // Added, not set, so a retrigger during free spins extends the run: 3 left plus an
            // award of 10 gives 13.
            m_iFreeSpinsRemaining += m_pCurrentBonus.iFreeSpinCount;

            // Only the first award switches strips and music; a retrigger just adds spins.
            if( !m_bDoingFreeSpins )
            {
                m_bDoingFreeSpins = true;
                InitFreeSpinsTriggered();
            }
        }
        else
        {
            m_eBonusTaskPhase = BonusTaskPhases.PLAYING_BONUS;
            // InitBonus zeroes the bonus win before the game's round starts.
            InitBonus();
        }
    }

    protected void UpdateBonusQueue(float fNow)
    {
        switch( m_eBonusTaskPhase )
        {
            case BonusTaskPhases.SHOWING_PAYLINE_INFO:
                if( fNow - m_fBonusTaskTime >= PAYLINE_INFO_MS )
                {
                    BeginBonusTask(fNow);
                }
                break;

            case BonusTaskPhases.SHOWING_FREE_SPINS_AWARD:
                UpdateFreeSpinsTriggeredState();
                break;

            case BonusTaskPhases.PLAYING_BONUS:
                UpdateBonus();

                // Input is skipped once UpdateBonus has ended the round in this frame.
                if( !m_bBonusTaskDone )
                {
                    HandleBonusInput();
                }
                break;
        }

        // The next task, or the payout or FinishSpin, starts in the same frame the last one ends.
        if( m_bBonusTaskDone )
        {
            StartNextBonusTask(fNow);
        }
    }

    protected bool IsPlayingBonus()
    {
        // True only during the game's own round, not its payline-info hold or a free-spin award;
        // OnGUI then draws only the bonus.
        return m_eEngineState == SlotEngineStates.RUNNING_BONUS_QUEUE && m_pCurrentBonus != null && m_eBonusTaskPhase == BonusTaskPhases.PLAYING_BONUS;
    }

    //- Free Spins ---------------------------------

    public virtual void InitFreeSpinsTriggered()
    {
        // Swaps in the free-spin strips before the first free spin.
        InitFreeSpinReelProbs();
        m_pFreeSpinMusic.SetFadeIn(1000.0f);
    }

    /// <summary>
    /// Runs each frame while the award is shown, and ends it.
    /// </summary>
    public virtual void UpdateFreeSpinsTriggeredState()
    {
        // The award phase ends after FREE_SPINS_AWARD_MS; the spins then run from IDLE once the
        // queues finish.
        if( PhantomUtil.PhantomGetTimeMS() - m_fBonusTaskTime >= FREE_SPINS_AWARD_MS )
        {
            m_bBonusTaskDone = true;
        }
    }

    public virtual void TransitionOutOfFreeSpins()
    {
        // Clears the flag so the IDLE auto-spin stops, then restores the base strips and fades the
        // free-spin music.
        m_bDoingFreeSpins = false;
        InitReelProbs();
        m_pFreeSpinMusic.SetFadeOut(1000.0f);
    }

    //- Bonus Rounds -------------------------------

    public virtual void InitBonus()
    {
        m_i64BonusWinAmount = 0;
    }

    //- The game runs, takes input for and draws its bonus rounds, and ends each with
    //- CheckPayoutStatus.
    public virtual void UpdateBonus()
    {
    }

    public virtual void HandleBonusInput()
    {
    }

    public virtual void RenderBonusRound()
    {
    }

    /// <summary>
    /// Pays m_i64BonusWinAmount into the credits and the spin's win, clears it, and ends the
    /// bonus round.
    /// </summary>
    public void CheckPayoutStatus()
    {
        // The bonus win goes straight into the credits, bypassing the payout counter, but still
        // counts in m_i64SpinWin, which decides the encouragement text.
        m_i64Credits += m_i64BonusWinAmount;
        m_i64SpinWin += m_i64BonusWinAmount;
        m_i64BonusWinAmount = 0;
        // Until the game calls this, the round never ends and the queue never advances.
        m_bBonusTaskDone = true;
    }

    //- Wins ---------------------------------------

    /// <summary>
    /// Works out the line wins of the lines bet and the scatter win from the symbols shown.
    /// </summary>
    protected void EvaluateWins()
    {
        // Each role is looked up once per evaluation; -1 for the scatter turns its pay off.
        int wild = GetWildSymbol();
        int scatter = GetScatterSymbol();
        int freeSpin = GetFreeSpinSymbol();

        currentWinningLines.Clear();

        // Only lines bet are scored, capped by the lines in play; each reads its rows from
        // s_iPaylineRows.
        for( int line = 0; line < m_iPaylinesBetCount && line < m_iNumberOfPaylines; ++line )
        {
            int[] rows = s_iPaylineRows[line];
            int[] shown = new int[NUMBER_OF_REELS];

            for( int r = 0; r < NUMBER_OF_REELS; ++r )
            {
                shown[r] = GetSymbolImageIndex(r, rows[r]);
            }

            // Counts the leading wilds from reel 0; a line pays only left to right from the first
            // reel.
            int wildCount = 0;

            while( wildCount < NUMBER_OF_REELS && shown[wildCount] == wild )
            {
                ++wildCount;
            }

            // The wild stands for every symbol but the scatter and the free-spin symbol, which
            // pay nothing on a line.
            int symbol = wildCount < NUMBER_OF_REELS ? shown[wildCount] : wild;
            // count then grows over the symbol and any wilds after it. With wild W: W W A W B
            // gives wildCount 2, symbol A and count 4, so A pays for four; W W W W W gives symbol
            // W, skips the symbol branch and pays only as five wilds.
            int count = wildCount;
            int symbolPay = 0;

            if( symbol != wild && symbol != scatter && symbol != freeSpin )
            {
                while( count < NUMBER_OF_REELS && (shown[count] == symbol || shown[count] == wild) )
                {
                    ++count;
                }

                symbolPay = GetSymbolPay(symbol, count);
            }

            // A leading run of wilds pays as wilds when that pays more.
            int wildPay = GetSymbolPay(wild, wildCount);

            // W W S A A with scatter S gives a symbol pay of 0, so the two wilds pay alone; W W A
            // A B compares A for four with W for two and keeps the larger, a tie keeping the
            // symbol.
            if( wildPay > symbolPay )
            {
                symbolPay = wildPay;
                count = wildCount;
            }

            if( symbolPay > 0 )
            {
                WinningLine winningLine = new WinningLine();

                winningLine.winningLineType = WinningLineTypes.SYMBOLS_LINE;
                winningLine.paylineIndex = line;
                winningLine.payboxColor = m_pPaylineColors[line];
                // Line pays scale by the bet per line only: a pay of 50 at 3 a line wins 150.
                winningLine.creditsWon = symbolPay * m_iBetPerLine;

                // The first count reels are the winning run, boxed and animated as symbols of
                // interest.
                for( int r = 0; r < count; ++r )
                {
                    winningLine.AddWinningSymbol(shown[r]);
                    winningLine.AddSymbolOfInterest(r, rows[r]);
                }

                currentWinningLines.Add(winningLine);
            }
        }

        // Scatters pay anywhere, times the total bet.
        WinningLine scatterLine = new WinningLine();
        // Scatters are counted over the whole window, several on one reel included.
        int scatterCount = 0;

        for( int r = 0; r < NUMBER_OF_REELS; ++r )
        {
            for( int row = 1; row <= SlotUtilityFunctions.GetSlotRowCount(m_eSlotType); ++row )
            {
                if( GetSymbolImageIndex(r, row) == scatter )
                {
                    ++scatterCount;
                    // Positions are recorded even when the scatter pays nothing; the line is added
                    // only when it pays.
                    scatterLine.AddSymbolOfInterest(r, row);
                }
            }
        }

        // A negative scatter skips the pay entirely.
        if( scatter >= 0 && GetSymbolPay(scatter, scatterCount) > 0 )
        {
            scatterLine.winningLineType = WinningLineTypes.SPECIFIC_SYMBOLS;
            // Scatter pays scale by the total bet: a pay of 5 with 25 lines at 2 wins 250.
            scatterLine.creditsWon = GetSymbolPay(scatter, scatterCount) * m_iPaylinesBetCount * m_iBetPerLine;
            scatterLine.AddWinningSymbol(scatter);
            currentWinningLines.Add(scatterLine);
        }

        m_bNeedToPlayWinningWildSound = false;

        for( int i = 0; i < currentWinningLines.Size(); ++i )
        {
            // Set if any winning line includes the wild as a winning symbol.
            m_bNeedToPlayWinningWildSound |= currentWinningLines[i].IsWinningSymbolType(wild);
        }
    }

    //- Payout -------------------------------------

    protected void StartPayout(float fNow)
    {
        // The shown line restarts at the first winning line and its timer starts now.
        m_iShownWinningLine = 0;
        m_fWinningLineTime = fNow;
        m_i64WinToCount = GetTotalWinAmount();

        // No line or scatter win skips the counter and goes straight to the post-pay queue.
        if( m_i64WinToCount <= 0 )
        {
            // Encouragement only when the bonuses also won nothing this spin.
            if( m_i64SpinWin == 0 )
            {
                m_sEncouragementText = GetEncouragementText();
            }

            RunPostPayQueue();
            return;
        }

        PlaySound(GetWinningSymbolSoundFilename());

        if( m_bNeedToPlayWinningWildSound )
        {
            PlaySound(GetWinningWildSoundFilename());
        }

        // Tiers compare the win with the total bet; with a bet of 25, a win of 20 gives
        // GENERIC_DING, 100 NORMAL, 500 SMALL_JACKPOT, and 1250 or more LARGE_JACKPOT.
        long totalBet = m_iPaylinesBetCount * m_iBetPerLine;

        if( m_i64WinToCount < totalBet )
        {
            m_eCounterLoopType = CreditCounterLoopTypes.GENERIC_DING;
            PlaySound(GetSmallPaySFXFilename());
        }
        else if( m_i64WinToCount < 10 * totalBet )
        {
            m_eCounterLoopType = CreditCounterLoopTypes.NORMAL;
        }
        else if( m_i64WinToCount < 50 * totalBet )
        {
            m_eCounterLoopType = CreditCounterLoopTypes.SMALL_JACKPOT;
            PlaySound(GetSlotSoundFilename(SoundTypes.SMALL_JACKPOT));
        }
        else
        {
            m_eCounterLoopType = CreditCounterLoopTypes.LARGE_JACKPOT;
            PlaySound(GetSlotSoundFilename(SoundTypes.LARGE_JACKPOT));
        }

        m_iCounterLoopsDone = 0;
        m_fCounterLoopTime = fNow;
        SetEngineState(SlotEngineStates.PAYING);
    }

    /// <summary>
    /// Counts the win into the credits, a step every beat, then plays the stinger.
    /// </summary>
    protected void UpdatePayout(float fNow)
    {
        // One step per beat of the chosen tier.
        if( fNow - m_fCounterLoopTime < GetCounterLoopBeatTime(m_eCounterLoopType) )
        {
            return;
        }

        // At least one step, which also keeps the division below from dividing by zero.
        int loops = Mathf.Max(1, m_iNumberOfNormalPayCounterLoops);
        // Each step is the difference of two rounded-down shares, so the steps always add up to
        // the whole win: 10 in 3 steps pays 3, 3, then 4.
        long step = m_i64WinToCount * (m_iCounterLoopsDone + 1) / loops - m_i64WinToCount * m_iCounterLoopsDone / loops;

        ++m_iCounterLoopsDone;
        m_fCounterLoopTime = fNow;
        m_i64Credits += step;
        m_i64SpinWin += step;
        PlaySound(GetCounterLoopSFXFilename(m_eCounterLoopType));

        // After the last step the stinger plays and the post-pay queue starts.
        if( m_iCounterLoopsDone >= loops )
        {
            PlaySound(GetStingerSFXFilename(m_eCounterLoopType));
            RunPostPayQueue();
        }
    }

    protected void RunPostPayQueue()
    {
        // The game adds its post-pay tasks behind any already routed there by AddBonusToQueue.
        AddPostPayBonusRoundsToQueue(m_pPostPayQueue);
        RunBonusQueue(true);
    }

    protected void FinishSpin()
    {
        // StartSpin took the spin first, so this holds right after the last free spin, and any
        // retrigger in this spin's queues has already added to the count.
        if( m_bDoingFreeSpins && m_iFreeSpinsRemaining == 0 )
        {
            TransitionOutOfFreeSpins();
        }

        SetEngineState(SlotEngineStates.IDLE);
    }

    //------------------------------
    //- R E N D E R I N G ----------
    //------------------------------

    public virtual void OnGUI()
    {
        if( IsPlayingBonus() )
        {
            RenderBonusRound();
            return;
        }

        // Layers draw back to front: plate, case text and buttons, symbols, animated winners,
        // paylines and boxes, then text, skittles and the game overlay.
        RenderReelPlateLayer();
        RenderCaseDenomination();
        RenderGameLogoAndInfoBanners();
        RenderSlotCaseButtons();

        RenderPreSymbolLayer();
        RenderSymbolsLayer();
        RenderSavedSymbolsLayer();

        RenderSymbolOverlayLayer();
        RenderPaylineLayer();
        RenderPaylineOverlayLayer();

        RenderCreditAndBetInformation();

        RenderDashboardInformationText();
        RenderSkittles();
        RenderGameOverlay();
    }

    /// <summary>
    /// The line boxed on the reels: the trigger of the bonus about to start, else the winning
    /// line shown in turn.
    /// </summary>
    protected WinningLine GetDisplayedLine()
    {
        // The trigger line shows only during the payline-info hold; otherwise the cycling winning
        // lines do.
        if( m_eEngineState == SlotEngineStates.RUNNING_BONUS_QUEUE && m_pCurrentBonus != null && m_eBonusTaskPhase == BonusTaskPhases.SHOWING_PAYLINE_INFO )
        {
            return m_pCurrentBonus.line;
        }

        // Modulo keeps the index in range when the list is shorter than the index; null when
        // nothing won.
        return currentWinningLines.Size() > 0 ? currentWinningLines[m_iShownWinningLine % currentWinningLines.Size()] : null;
    }

    protected void DrawBox(PhantomRect rect, Color color)
    {
        // GUI.color tints every later draw, so it is restored after the box.
        Color saved = GUI.color;
        GUI.color = color;
        GUI.DrawTexture(DrawUtils.ToScreenPixels(rect), Texture2D.whiteTexture);
        GUI.color = saved;
    }

    protected void DrawLabel(float fX, float fY, float fW, string text)
    {
        GUI.Label(DrawUtils.ToScreenPixels(new PhantomRect(fX, fY, fW, 0.05f)), text);
    }

    public virtual void RenderReelPlateLayer()
    {
        DrawBox(new PhantomRect(0.08f, 0.02f, 0.84f, 0.85333335f), new Color(0.1f, 0.05f, 0.2f));
    }

    public virtual void RenderCaseDenomination()
    {
        DrawLabel(0.62f, 0.88f, 0.16f, m_iPaylinesBetCount + " LINES x " + m_iBetPerLine);
    }

    /// <summary>
    /// The info banner shows the free spins left.
    /// </summary>
    public virtual void RenderGameLogoAndInfoBanners()
    {
        if( m_bDoingFreeSpins )
        {
            DrawLabel(0.5f, 0.935f, 0.28f, "FREE SPINS LEFT " + m_iFreeSpinsRemaining);
        }
    }

    /// <summary>
    /// The spin button starts a spin when the game is idle and not in free spins.
    /// </summary>
    public virtual void RenderSlotCaseButtons()
    {
        // GUI.Button is called first so the button draws every frame; the state checks only gate
        // the click, which does nothing while spinning or in free spins.
        if( GUI.Button(DrawUtils.ToScreenPixels(new PhantomRect(0.8f, 0.885f, 0.18f, 0.1f)), "SPIN") && m_eEngineState == SlotEngineStates.IDLE && !m_bDoingFreeSpins )
        {
            StartSpin();
        }
    }

    //- Hooks for the game's own layers.
    public virtual void RenderPreSymbolLayer()
    {
    }

    public virtual void RenderSymbolOverlayLayer()
    {
    }

    public virtual void RenderGameOverlay()
    {
    }

    public virtual void RenderSymbolsLayer()
    {
        for( int r = 0; r < NUMBER_OF_REELS; ++r )
        {
            for( int row = 1; row <= SlotUtilityFunctions.GetSlotRowCount(m_eSlotType); ++row )
            {
                // Each shown symbol number indexes animatingSymbols, so it must be below
                // animatingSymbolCount.
                animatingSymbols[GetSymbolImageIndex(r, row)].DrawStill(SlotUtilityFunctions.GetSymbolMidPosition(r, row, m_eSlotType));
            }
        }
    }

    /// <summary>
    /// The symbols of the line shown animate over the reels.
    /// </summary>
    public virtual void RenderSavedSymbolsLayer()
    {
        WinningLine line = GetDisplayedLine();

        // With no line shown the loop never runs.
        for( int r = 0; line != null && r < NUMBER_OF_REELS; ++r )
        {
            for( int row = 1; row <= SlotUtilityFunctions.GetSlotRowCount(m_eSlotType); ++row )
            {
                if( line.IsSymbolOfInterest(r, row) )
                {
                    animatingSymbols[GetSymbolImageIndex(r, row)].DrawAnimating(SlotUtilityFunctions.GetSymbolMidPosition(r, row, m_eSlotType), PhantomUtil.PhantomGetTimeMS());
                }
            }
        }
    }

    /// <summary>
    /// The payline shown, a dot on each reel in its colour.
    /// </summary>
    public virtual void RenderPaylineLayer()
    {
        WinningLine line = GetDisplayedLine();

        // Lines with a negative index are not paylines and draw no dots.
        if( line != null && line.paylineIndex >= 0 )
        {
            for( int r = 0; r < NUMBER_OF_REELS; ++r )
            {
                // One dot per reel at that reel's payline row, including reels past the winning
                // run.
                PhantomPoint mid = SlotUtilityFunctions.GetSymbolMidPosition(r, s_iPaylineRows[line.paylineIndex][r], m_eSlotType);
                DrawBox(PhantomUtil.CreateRectFromCenterCoord(mid.x, mid.y, 0.02f, 0.02f), line.payboxColor);
            }
        }
    }

    /// <summary>
    /// A box in the line's colour round each of its symbols of interest.
    /// </summary>
    public virtual void RenderPaylineOverlayLayer()
    {
        WinningLine line = GetDisplayedLine();
        float fW = SlotUtilityFunctions.GetSymbolWidth(m_eSlotType);
        float fH = SlotUtilityFunctions.GetSymbolHeight(m_eSlotType);

        for( int r = 0; line != null && r < NUMBER_OF_REELS; ++r )
        {
            for( int row = 1; row <= SlotUtilityFunctions.GetSlotRowCount(m_eSlotType); ++row )
            {
                if( line.IsSymbolOfInterest(r, row) )
                {
                    PhantomPoint mid = SlotUtilityFunctions.GetSymbolMidPosition(r, row, m_eSlotType);
                    // Four thin bars make the outline: top, bottom, left and right edges of the
                    // symbol cell.
                    DrawBox(new PhantomRect(mid.x - fW / 2.0f, mid.y - fH / 2.0f, fW, 0.005f), line.payboxColor);
                    DrawBox(new PhantomRect(mid.x - fW / 2.0f, mid.y + fH / 2.0f - 0.005f, fW, 0.005f), line.payboxColor);
                    DrawBox(new PhantomRect(mid.x - fW / 2.0f, mid.y - fH / 2.0f, 0.005f, fH), line.payboxColor);
                    DrawBox(new PhantomRect(mid.x + fW / 2.0f - 0.005f, mid.y - fH / 2.0f, 0.005f, fH), line.payboxColor);
                }
            }
        }
    }

    public virtual void RenderCreditAndBetInformation()
    {
        DrawLabel(0.02f, 0.88f, 0.22f, "CREDITS " + m_i64Credits);
        DrawLabel(0.26f, 0.88f, 0.14f, "BET " + (m_iPaylinesBetCount * m_iBetPerLine));
        DrawLabel(0.42f, 0.88f, 0.18f, "WIN " + m_i64SpinWin);
    }

    /// <summary>
    /// The bonus triggered, else the winning line shown, else the encouragement after a spin
    /// that won nothing.
    /// </summary>
    public virtual void RenderDashboardInformationText()
    {
        WinningLine line = GetDisplayedLine();
        // The encouragement shows only while IDLE; in other states the task or line text, or
        // nothing, shows.
        string text = m_eEngineState == SlotEngineStates.IDLE ? m_sEncouragementText : string.Empty;

        if( m_eEngineState == SlotEngineStates.RUNNING_BONUS_QUEUE && m_pCurrentBonus != null )
        {
            // A running task's text takes priority over any winning line.
            text = GetTriggeredBonusText();
        }
        else if( line != null && line.paylineIndex >= 0 )
        {
            text = "LINE " + (line.paylineIndex + 1) + " PAYS " + line.creditsWon;
        }
        else if( line != null )
        {
            // A line with a negative index is the scatter line here.
            text = "SCATTER PAYS " + line.creditsWon;
        }

        if( text.Length > 0 )
        {
            DrawLabel(0.02f, 0.935f, 0.46f, text);
        }
    }

    public virtual void RenderSkittles()
    {
        pLeftSkittles.DrawMid(0.04f, 0.44666667f);
        pRightSkittles.DrawMid(0.96f, 0.44666667f);
    }

    /// <summary>
    /// Shows the winning lines in turn.
    /// </summary>
    public virtual void UpdateSymbolOverlayLayer()
    {
        // Cycling needs at least two lines; with 3 lines the shown index goes 0, 1, 2, 0, a step
        // every WINNING_LINE_MS.
        if( currentWinningLines.Size() > 1 && PhantomUtil.PhantomGetTimeMS() - m_fWinningLineTime >= WINNING_LINE_MS )
        {
            m_iShownWinningLine = (m_iShownWinningLine + 1) % currentWinningLines.Size();
            m_fWinningLineTime = PhantomUtil.PhantomGetTimeMS();
        }
    }

    //- Sounds -------------------------------------

    /// <summary>
    /// Plays the sound of that name, loading it the first time; an empty name plays nothing.
    /// </summary>
    protected void PlaySound(string name)
    {
        if( string.IsNullOrEmpty(name) )
        {
            return;
        }

        // The first request for a name loads it; later ones reuse the same sample.
        if( !m_pSamples.ContainsKey(name) )
        {
            m_pSamples[name] = new PhantomSample();
            m_pSamples[name].LoadSound(name);
        }

        m_pSamples[name].Play();
    }
}
