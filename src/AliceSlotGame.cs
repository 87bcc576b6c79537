/*
 * Runs a five-reel, three-row slot game with two features: a free-spin wild that grows, shrinks
 * and moves, and a pick-a-box bonus with a queen progress track and a three-jar finale. Init runs
 * the setup steps in a fixed order, and the base class then calls the overrides here. Those
 * overrides queue bonuses from the landed reels, drive each bonus through InitBonus, UpdateBonus,
 * RenderBonusRound and HandleBonusInput, and choose sound file names. The pick bonus is a state
 * machine held in m_eSubGameState, and most of its timed steps measure elapsed time from the
 * shared lastUpdateTime. The wild's covered cells live in m_bSymbolHasTurnedWild, which
 * GetSymbolImageIndex reads, while a single overlay sprite animates the wild over the reels.
 */
using UnityEngine;
using System;

/// <summary>
/// Derives from PhantomFiveReelSlotGame and overrides its hooks. The symbol, prize and jar
/// constants below are plain ints used directly as array indexes, so their values must stay in step
/// with the reel strip tables, the animatingSymbols slots, the win-sound table and the jar texture
/// slots.
/// </summary>
public class AliceSlotGame : PhantomFiveReelSlotGame
{
    //-----------------------------
    //- GAMESPECIFIC ENUMERATIONS -
    //-----------------------------

    //- All GameSpecific Symbols

    public const int ALICE_SYMBOL_CATERPILLAR  = 0;
    /// <summary>
    /// Symbol ids 0 to 13 index iSymbolRank, animatingSymbols and symbolWinSounds, and they are the
    /// values stored in the reel strip tables. A new symbol needs the next free id and
    /// ALICE_SYMBOL_COUNT raised to match.
    /// </summary>
    public const int ALICE_SYMBOL_ALICE        = 1;
    public const int ALICE_SYMBOL_DUCHESS      = 2;
    public const int ALICE_SYMBOL_GAURD        = 3;
    public const int ALICE_SYMBOL_MADHATTER    = 4;
    public const int ALICE_SYMBOL_TWEEDLEDEE   = 5;
    public const int ALICE_SYMBOL_TWEEDLEDUM   = 6;
    public const int ALICE_SYMBOL_WHITE_RABBIT = 7;
    public const int ALICE_SYMBOL_SCATTER      = 8;
    public const int ALICE_SYMBOL_BONUS        = 9;
    public const int ALICE_SYMBOL_FREE_SPINS   = 10;
    public const int ALICE_SYMBOL_EAT_ME       = 11;
    public const int ALICE_SYMBOL_DRINK_ME     = 12;
    public const int ALICE_SYMBOL_WILD         = 13;
    /// <summary>
    /// Sets the length of animatingSymbols and of the win-sound table, and bounds the scan that
    /// looks for a winning line's symbol type.
    /// </summary>
    public const int ALICE_SYMBOL_COUNT        = 14;
    
    /// <summary>
    /// Box prize kinds stored in m_iBoxPrizeTypes. Every kind still pays its credit value. Drink Me
    /// and Eat Me also step m_iCurrentBoxSize up or down once the queen marker has moved.
    /// </summary>
    public const int ALICE_BONUS_PRIZE_CREDITS = 0;
    public const int ALICE_BONUS_PRIZE_DRINK_ME = 1;
    public const int ALICE_BONUS_PRIZE_EAT_ME = 2;

    /// <summary>
    /// Second index of bonusJamJarsSprite and index of bonusJamJarsTexture. Each value selects one
    /// look for a jar: plain, hovered, revealed credit prize, revealed bonus-over or revealed
    /// jam-the-queen.
    /// </summary>
    public const int ALICE_BONUS_JAM_NORMAL = 0;
    public const int ALICE_BONUS_JAM_MO     = 1;
    public const int ALICE_BONUS_JAM_BLANK  = 2;    
    public const int ALICE_BONUS_JAM_BONUS_OVER = 3;
    public const int ALICE_BONUS_JAM_JAM_QUEEN = 4;

    /// <summary>
    /// Jar outcomes stored in m_iJamJarPrizeTypes. SetupJamJarPrizes deals exactly one of each to
    /// the three jars. The values also index bonusGrayJamJarsTexture.
    /// </summary>
    public const int ALICE_JAM_PRIZE_GAME_OVER = 0;
    public const int ALICE_JAM_PRIZE_CREDITS   = 1;
    public const int ALICE_JAM_PRIZE_JAM_QUEEN = 2;

    /// <summary>
    /// A credit jar pays this many times the total bet. With the values set in InitGameVariables
    /// that is 5 × (25 lines × 5 per line) = 625 credits.
    /// </summary>
    public const int ALICE_JAM_CREDITS_PRIZE_MULTIPLIER = 5;

    //- GameSpecific GameStates

    public const int ALICE_INITIAL_STATE = 0;
   
    //- circumstantial variables --------------------------- 

    protected AliceStates m_eSubGameState;
    /// <summary>
    /// Size of the free-spin wild, from 0 to 2. Size 0 covers one cell, size 1 covers two adjacent
    /// cells on one reel and size 2 covers the whole reel. AliceWildGrow and AliceWildShrink keep
    /// it inside that range.
    /// </summary>
    protected int         m_iAliceWildSize;

    // Support variables for the wild Alice placement.
    protected int m_iCurrentAliceRow;
    /// <summary>
    /// Reel index and zero-based row of the wild's anchor cell. Both are drawn at random when the
    /// wild is switched on and again by MoveAliceWild. GetAliceMidPoint turns them into the
    /// overlay's screen position.
    /// </summary>
    protected int m_iCurrentAliceReel;

    //--------------------------------
    //- GAMESPECIFIC PUBLIC CONSTANTS -
    //--------------------------------
    
    public const int ALICE_BONUS_JAM_THE_QUEEN  = 0;
    /// <summary>
    /// Unique ids put on queued BonusInformation entries and read back through GetCurrentBonusID.
    /// They decide which branch InitBonus, UpdateBonus and RenderBonusRound run.
    /// </summary>
    public const int ALICE_BONUS_GROWING        = 1;
    public const int ALICE_BONUS_SHRINKING      = 2;
    public const int ALICE_BONUS_FREE_SPIN      = 3;
    //------------------------------
    //- GAMESPECIFIC SYSTEM COUNTS -
    //------------------------------

    public const int ALICE_NUMBER_OF_COUNTER_LOOPS        = 3;
    /// <summary>
    /// Passed to the base class in InitGameVariables as the number of counter loops and the number
    /// of small-pay sounds.
    /// </summary>
    public const int ALICE_NUMBER_OF_SMALL_PAY_SOUNDS     = 8;
    /// <summary>
    /// Sizes m_pSampleBonusTriggers. PlaySymbolLandingSound plays entries 0 to 2, one for each of
    /// the bonus reels 0, 2 and 4.
    /// </summary>
    public const int ALICE_NUMBER_OF_BONUS_TRIGGERS       = 5;

    /// <summary>
    /// Filled in InitBonus with the revealed width, in pixels, of the 526-pixel progress bar for
    /// each of the 30 queen positions. RenderBonusRound divides the value by 800 to get the clip
    /// width. Position 0 shows 18 px and position 29 shows the full 526.
    /// </summary>
    protected int[] m_iQueenProgressXLimits = new int[30];
    /// <summary>
    /// Credit multipliers for each box size, indexed by m_iCurrentBoxSize: 0.5, 1.0 and 2.0. For
    /// example, a 250-credit box pays 125 at size 0, 250 at size 1 and 500 at size 2.
    /// </summary>
    protected float[] m_fBoxSizeModifiers = new float[3];

    //----------------------------------
    //- MEMBER VARIABLES --------------- 
    //----------------------------------

    //- Bonus GRAPHICS ------------------

    public Texture2D leftSkittlesTexture;
    public Texture2D rightSkittlesTexture;
    public Texture2D GfxSymbolsStatic;
    public Texture2D GfxSymbolsGang01;
    public Texture2D GfxSymbolsGang02;
    public Texture2D GfxSymbolsGang03;
    public Texture2D GfxSymbolsGang04;
    public Texture2D GfxSymbolsGang05;
    public Texture2D GfxSymbolsGrow;
    
   

    /// <summary>
    /// Static symbol tiles and the chained animation sheets. Every AnimatingTileMap in
    /// animatingSymbols is built from the static tilemap, and most also take the animation tilemap.
    /// </summary>
    protected PhantomTileMap      m_pStaticSymbolTilemap;
    protected PhantomTileMap      m_pSymbolAnimTilemap;

    public Texture2D FontAlice1;
    public Texture2D FontAlice2;
    public Texture2D FontAlice3;
    
    protected PhantomFont bonusFont;
    protected PhantomFont bonusGrayFont;
    protected PhantomFont bonusInAJamFont;

    /// <summary>
    /// Running bonus total in the in-a-jam font, drawn on the tea-party board and faded during the
    /// two crossfades.
    /// </summary>
    protected PhantomSprite pTextInAJamTotalBonus;
    /// <summary>
    /// Same running total in bonusFont, drawn over the jam screen. It shares a position with the
    /// tea-party copy so the two can cross-fade.
    /// </summary>
    protected PhantomSprite pTextBonusGameTotalBonus;
    /// <summary>
    /// Final total shown on the payout popup once the bonus has ended.
    /// </summary>
    protected PhantomSprite pTextAwardPopupTotalWon;    

    /// <summary>
    /// One value text per jar. Column 0 uses the gray font for jars the player did not pick, and
    /// column 1 uses the normal font for the picked jar.
    /// </summary>
    protected PhantomSprite[,] pTextJamJarPrizeValues = new PhantomSprite[3,2];
    /// <summary>
    /// Value of the picked box, shown on the prize banner while the box reveals and the queen
    /// moves.
    /// </summary>
    protected PhantomSprite pTextPickedBoxPrizeValue;

    public Texture2D GfxBonusAssets1;
    public Texture2D GfxBonusAssets2;
    public Texture2D GfxBonusAssets3;
    public Texture2D GfxBonusAssets4;
    public Texture2D GfxAnimationParticleTilemap;

    protected PhantomTexture bonusBackgroundTexture;
    protected PhantomTexture bonusQueenBackgroundTexture;

    /// <summary>
    /// Five advance badges. RenderBonusRound indexes them with the box's advance value minus one,
    /// so values 1 to 5 map to entries 0 to 4.
    /// </summary>
    protected PhantomTexture[] bonusAdvanceTexture = new PhantomTexture[5];
    protected PhantomTexture bonusPointerTexture;
    protected PhantomTexture bonusPrizeDrinkMeTexture;
    protected PhantomTexture bonusPrizeEatMeTexture;
    protected PhantomTexture bonusPrizeBannerTexture;
    protected PhantomTexture bonusProgressBarTexture;
    protected PhantomTexture bonusProgressBar2Texture;
    protected PhantomTexture bonusQueenMarkerTexture;
    /// <summary>
    /// First index is the art set, one per box row, and each set has its own pixel size. Second
    /// index is the box size m_iCurrentBoxSize. Within one set all three sizes share the same
    /// dimensions.
    /// </summary>
    protected PhantomTexture[,] bonusBoxesTexture = new PhantomTexture[3,3];
    protected PhantomTexture bonusSelectItemsTexture;
    protected PhantomTexture bonusQueenBackground2Texture;
    protected PhantomTexture bonusAlicePayoutScreenTexture;
    protected PhantomTexture bonusPrizeValuesIncreasedWordingTexture;
    protected PhantomTexture bonusPrizeValuesDecreasedWordingTexture;
    /// <summary>
    /// Jar looks indexed by the ALICE_BONUS_JAM_* values.
    /// </summary>
    protected PhantomTexture[] bonusJamJarsTexture = new PhantomTexture[5];
    /// <summary>
    /// Gray jar looks indexed by ALICE_JAM_PRIZE_* outcome values, used for jars the player did not
    /// pick.
    /// </summary>
    protected PhantomTexture[] bonusGrayJamJarsTexture = new PhantomTexture[3];    

    protected PhantomTileMap bonusPrizeParticleTilemap;
    
    protected PhantomSprite bonusPrizeRevealSprite;
    protected PhantomSprite[] bonusAdvanceSprite = new PhantomSprite[5];
    protected PhantomSprite bonusQueenBackgroundSprite;
    protected PhantomSprite bonusQueenBackground2Sprite;
    protected PhantomSprite bonusQueenMarkerSprite;
    protected PhantomSprite bonusPointerSprite;
    protected PhantomSprite bonusPrizeDrinkMeSprite;
    protected PhantomSprite bonusPrizeEatMeSprite;
    protected PhantomSprite bonusPrizeBannerSprite;
    protected PhantomSprite bonusProgressBar2Sprite;
    /// <summary>
    /// One sprite per box and per box size. The renderer draws [box, m_iCurrentBoxSize], so a size
    /// change switches the art of every box at once.
    /// </summary>
    protected PhantomSprite[,] bonusBoxesSprite = new PhantomSprite[21,3];
    /// <summary>
    /// Anchor points of the 21 boxes, converted to screen fractions once InitBonusCoords divides
    /// the pixel layout by 800 × 600.
    /// </summary>
    protected PhantomPoint[] pBoxDisplayCoords = new PhantomPoint[21];
    /// <summary>
    /// Queen marker anchor for each of the 30 track positions, also in screen fractions.
    /// </summary>
    protected PhantomPoint[] pQueenMarkerCoords = new PhantomPoint[30];
    protected PhantomSprite bonusPrizeValuesIncreaseSprite;
    protected PhantomSprite bonusPrizeValuesDecreaseSprite;
    /// <summary>
    /// Indexed [jar, look]. All five looks of a jar are centred on the jar, so they can cross-fade
    /// in place.
    /// </summary>
    protected PhantomSprite[,] bonusJamJarsSprite = new PhantomSprite[3,5];
    /// <summary>
    /// Rectangles of the three jars in screen fractions. Hovering, clicking and drawing all use
    /// them.
    /// </summary>
    protected PhantomRect[] rJamJarRects = new PhantomRect[3];
    protected PhantomSprite bonusAlicePayoutScreenSprite;

    //- Wild Alice GRAPHICS -------------
    
    protected PhantomTileMap pTileMapAliceGrowAnim;
    /// <summary>
    /// One sprite shows the wild at every size. Its queued fades, moves and tile animations make
    /// the grow, shrink and move effects, and ActionsComplete on it ends the grow and shrink
    /// bonuses.
    /// </summary>
    protected PhantomSprite  pSpriteAliceWildOverlay;  

    //- Bonus Variables --------------------------------

    protected bool m_bShowingQueenAdvancement;

    //- Bonus SOUNDS -----------------
    protected PhantomSample bonusMusic;
    /// <summary>
    /// Stingers played as bonus symbols land on successive bonus reels.
    /// </summary>
    protected PhantomSample[] m_pSampleBonusTriggers = new PhantomSample[ALICE_NUMBER_OF_BONUS_TRIGGERS];
    protected PhantomSample pSample_BonusPrizesGrow;
    protected PhantomSample pSample_BonusPrizesShrink;
    protected PhantomSample pSample_BonusQueenMove;
    protected PhantomSample pSample_BonusMouseOver;
    protected PhantomSample pSample_BonusCollect;
    protected PhantomSample pSample_BonusEndCredits;
    protected PhantomSample[] pSample_BonusCredits = new PhantomSample[5];
    protected PhantomSample[] pSample_BonusCongrats = new PhantomSample[3];
    protected PhantomSample[] pSample_BonusAliceWin = new PhantomSample[8];
    protected PhantomSample[] pSample_BonusAliceLose = new PhantomSample[8];
    protected PhantomSample[] pSample_BonusJamQueen = new PhantomSample[5];
    protected PhantomSample[] pSample_BonusJamSplat = new PhantomSample[4];
    protected PhantomSample[] pSample_BonusGrow = new PhantomSample[2];
    protected PhantomSample[] pSample_BonusShrink = new PhantomSample[2];
    protected PhantomSample[] pSample_BonusLaugh = new PhantomSample[5];
    protected PhantomSample[] pSample_BonusMisc = new PhantomSample[8];
    protected PhantomSample[] pSample_BonusQueenApproaches = new PhantomSample[3];
    protected PhantomSample pSample_EatMeSymbol;
    protected PhantomSample pSample_DrinkMeSymbol;
    protected PhantomSample[] pSample_FreeSpinsLand = new PhantomSample[5];
    protected PhantomSample[] pSample_AliceGrow = new PhantomSample[2];
    protected PhantomSample[] pSample_AliceShrink = new PhantomSample[2];
    //- Bonus VARIABLES -----------------

    protected int totalBonusCreditsWon;

    /// <summary>
    /// True only while the jam jar screen is shown. RenderBonusRound switches whole layouts on this
    /// flag.
    /// </summary>
    protected bool  m_bInAJam;
    /// <summary>
    /// Index of the box being resolved, or -1 while the board waits for a pick.
    /// </summary>
    protected int   m_iSelectedBox;
    /// <summary>
    /// Current box size, 0 to 2, set to 1 at each bonus start. It indexes m_fBoxSizeModifiers, the
    /// box sprite column, the hover and click rectangle sizes and the pointer's y nudge.
    /// </summary>
    protected int   m_iCurrentBoxSize;
    /// <summary>
    /// Index of the hovered box (0 to 20) on the tea-party board, or of the hovered jar (0 to 2) on
    /// the jam screen. It is -1 when nothing is hovered.
    /// </summary>
    protected int   m_iCurrentBoxMO;

    /// <summary>
    /// Per-box data, all indexed by box number 0 to 20 and rebuilt by SetupBonusBoxPrizes.
    /// </summary>
    protected int[] m_iBoxPrizeTypes = new int[21];
    protected int[] m_iBoxPrizeValues = new int[21];
    protected int[] m_iBoxQueenAdvancementValues = new int[21];
    protected bool[] m_bHasBoxBeenSelected = new bool[21];
    /// <summary>
    /// Queen track positions run from 0 to 29. The marker steps from m_iQueenPosition toward
    /// m_iTargetQueenPosition one slot at a time, and reaching 29 opens the jam screen.
    /// </summary>
    protected int m_iQueenPosition;
    protected int m_iTargetQueenPosition;

    /// <summary>
    /// Makes the queen-is-close voice play at most once per dealt board. SetupBonusBoxPrizes clears
    /// it.
    /// </summary>
    protected bool m_bPlayedTheQueenIsCloseSFX;

    /// <summary>
    /// Reveal animation frame with its own timer. It is kept apart from lastUpdateTime so the box
    /// fade timing is not disturbed.
    /// </summary>
    protected int   m_iBoxParticleAnimFrame;
    protected float m_dwBoxParticleUpdateTime;
    /// <summary>
    /// Phases of the size-change sequence. Exactly one of them is true while the state is
    /// BONUS_SHOWING_PRIZES_CHANGE_SIZE.
    /// </summary>
    protected bool  m_bMovingPrizeToCenter; 
    protected bool  m_bFadingPrizeOut;
    protected bool  m_bSlidingUpWording;

    /// <summary>
    /// Bobbing of the hover pointer. The offset runs between -5 and +5, and RenderBonusRound
    /// applies it as pixels over 600.
    /// </summary>
    protected bool m_bPointerFloatingUp = false;
    protected float fPointerYOffset = 0.0f;
    protected float dwLastPointerUpdateTime = 0.0f;

    /// <summary>
    /// Shared start time of the current timed step. Each state change that starts a timed phase
    /// resets it, and both UpdateBonus and RenderBonusRound measure from it, so logic and fades
    /// stay in step.
    /// </summary>
    protected float lastUpdateTime;

    /// <summary>
    /// Picked jar, 0 to 2. It is -1 after SetupJamJarPrizes.
    /// </summary>
    protected int m_iSelectedJamJar;
    protected int[] m_iJamJarPrizeTypes = new int[3]; // 0 - Game Over, 1 - Credit Prize, 2 - Jam Queen    

    /// <summary>
    /// Cells covered by the free-spin wild, indexed [reel, zero-based row]. GetSymbolImageIndex
    /// reads it at row − 1 because reel rows are 1-based there.
    /// </summary>
    protected bool[,] m_bSymbolHasTurnedWild = new bool[NUMBER_OF_REELS,3];
    
    //------------------------------
    // I N I T I A L I Z A T I O N  -
    //------------------------------

    public AliceSlotGame()
    {
    }

    /// <summary>
    /// The slot type is set before base.Awake so that anything the base does during wake-up already
    /// sees the 5x3 layout. Symbol sizes and positions across this class are looked up from it
    /// through SlotUtilityFunctions.
    /// </summary>
    public override void Awake()
    {
        m_eSlotType = SlotTypes.UNITY_5X3;        
        base.Awake();
    }

    //- Game Specific Initializations ------------------

    public override void Init()
    {
        // The base work runs first, then the game's own steps in a fixed order: variables, then
        // paylines and pays, then reel strips and saved reels, then bonus layout, graphics and
        // sounds.
        base.Init();

        InitGameVariables();

        InitPaylineRenderer();
        InitSymbolPays();

        InitReels();
        InitReelProbs();
        SetSavedReels();
        
        // Must run before InitGraphics. The box sprites and jar texts are positioned from
        // pBoxDisplayCoords and rJamJarRects, and those arrays are only filled here.
        InitBonusCoords();

        InitGraphics();
        InitSounds();
        
    }

    /// <summary>
    /// Sets the per-game counts on top of the base defaults and clears the wild cells.
    /// </summary>
    public override void InitGameVariables()
    {
        base.InitGameVariables();

        m_eSubGameState = AliceStates.INITIAL_STATE;
        animatingSymbolCount = ALICE_SYMBOL_COUNT;

        // 25 lines at 5 per line make a 125-credit total bet. The product m_iPaylinesBetCount ×
        // m_iBetPerLine scales every box prize, the jar credit prize and the box credit-sound
        // thresholds.
        m_iNumberOfPaylines = 25;
        m_iNumberOfPaycharts = 2;

        m_iPaylinesBetCount = 25;
        m_iBetPerLine = 5;

        m_iNumberOfSmallPaySounds = ALICE_NUMBER_OF_SMALL_PAY_SOUNDS;
        m_iNumberOfNormalPayCounterLoops = ALICE_NUMBER_OF_COUNTER_LOOPS;

        // Clears any wild cells, so a fresh game starts with none covered.
        for( int r = 0; r < NUMBER_OF_REELS; ++r )
        {
            for( int c = 0; c < 3; ++c )
            {
                m_bSymbolHasTurnedWild[r, c] = false;
            }
        }
    }
   
    /// <summary>
    /// Adds this game's ranks and pay amounts after the base setup.
    /// </summary>
    public override void InitSymbolPays()
    {
        base.InitSymbolPays();

        // Ranks run from the wild (0) through the regular characters. Scatter, bonus, free-spin,
        // Eat Me and Drink Me are not ranked here.
        iSymbolRank[ALICE_SYMBOL_WILD]  = 0;
        iSymbolRank[ALICE_SYMBOL_ALICE] = 1;
        iSymbolRank[ALICE_SYMBOL_WHITE_RABBIT] = 2;
        iSymbolRank[ALICE_SYMBOL_MADHATTER] = 3;
        iSymbolRank[ALICE_SYMBOL_CATERPILLAR] = 4;
        iSymbolRank[ALICE_SYMBOL_DUCHESS] = 5;
        iSymbolRank[ALICE_SYMBOL_TWEEDLEDEE] = 6;
        iSymbolRank[ALICE_SYMBOL_TWEEDLEDUM] = 7;

        // Each call gives a symbol five amounts. The guard and the wild are the only symbols with
        // a nonzero second amount, and the wild has the largest last amount, 4500.
        AddSymbolPay(ALICE_SYMBOL_CATERPILLAR, 0, 0, 20, 100, 250);        
        AddSymbolPay(ALICE_SYMBOL_ALICE, 0, 0, 75, 200, 1000);
        AddSymbolPay(ALICE_SYMBOL_DUCHESS, 0, 0, 10, 60, 200);
        AddSymbolPay(ALICE_SYMBOL_GAURD, 0, 2, 5, 25, 100);
        AddSymbolPay(ALICE_SYMBOL_MADHATTER, 0, 0, 50, 200, 250);
        AddSymbolPay(ALICE_SYMBOL_TWEEDLEDEE, 0, 0, 15, 40, 150);
        AddSymbolPay(ALICE_SYMBOL_TWEEDLEDUM, 0, 0, 5, 25, 100);
        AddSymbolPay(ALICE_SYMBOL_WHITE_RABBIT, 0, 0, 60, 100, 500);
        AddSymbolPay(ALICE_SYMBOL_SCATTER, 0, 0, 5, 25, 100);
        // The feature symbols get all-zero entries. Their effects come from
        // AddPrePayBonusRoundsToQueue, not from this table.
        AddSymbolPay(ALICE_SYMBOL_BONUS, 0, 0, 0, 0, 0);
        AddSymbolPay(ALICE_SYMBOL_FREE_SPINS, 0, 0,     0, 0, 0);
        AddSymbolPay(ALICE_SYMBOL_EAT_ME, 0, 0, 0, 0, 0);
        AddSymbolPay(ALICE_SYMBOL_DRINK_ME, 0, 0, 0, 0, 0);
        AddSymbolPay(ALICE_SYMBOL_WILD, 0, 5, 100, 500, 4500);
    }

    /// <summary>
    /// Loads the main-game strips: five 64-entry tables of symbol ids. Each strip starts at a
    /// random position from Random.Range(0, 64), which yields 0 to 63.
    /// </summary>
    public override void InitReelProbs()
    {
        base.InitReelProbs();

        // In these main strips the bonus id 9 appears only on reels 0, 2 and 4, the reels
        // PlaySymbolLandingSound watches for bonus stingers. Eat Me (11) and Drink Me (12) do not
        // appear in any main strip.
        int[] reel0 = { 0,  4,  5,  3,  2,  5,  3,  4, 9,  7,
                        0,  2,  7,  8,  0,  6,  4,  1, 13,  2,
                        5,  9,  2,  0, 10,  7,  5,  6,  4, 10,
                        2,  5,  9, 13,  2,  3,  4,  6,  3,  5,
                        9,  2,  5,  6,  5,  3,  6,  0,  6,  9,
                        0,  7,  3,  6,  8,  6,  3,  1,  0,  7,
                        13, 1,  4,  3 };

        int[] reel1 = { 1,  4,  5,  3,  2,  5,  6,  4, 10,  7,
                        0,  2,  6,  8,  0,  7,  4,  5,  0,  2,
                        6,  3,  2,  0,  3,  7,  5,  6,  4,  5,
                        2,  6,  3,  5,  2,  3,  4,  6,  2, 13,
                        3,  2,  5,  6, 13,  3,  0, 10,  1,  3,
                        1,  6,  0,  6,  8,  7,  3,  5,  0,  7,
                        13, 1,  4,  3 };

        int[] reel2 = { 0,  4,  5,  3,  2,  5,  3,  4,  9,  7,
                        1,  2,  7,  8,  0,  6, 13,  1,  6,  7,
                        5,  6,  2,  0, 10,  7,  5, 13,  4, 10,
                        2,  5,  6, 13,  2,  3,  4, 10,  3,  5,
                        9,  2,  5,  6,  5,  3,  9,  0,  6,  9,
                        0,  7,  3,  6,  8,  6,  3,  1,  0,  7,
                        6,  1,  4,  3 };

        int[] reel3 = { 1,  4,  5, 13,  2,  5,  6,  4, 10,  7,
                        0,  2,  6,  8,  0,  7,  2,  4,  0,  2,
                        5,  1,  2,  0, 13,  7,  5, 10,  4,  3,
                        2,  6,  3,  5,  2,  3,  4,  6,  2,  5,
                        3,  2,  5,  6, 13,  3,  0, 10,  1,  3,
                        1,  6,  0,  6,  8,  7,  3,  5,  0,  7,
                        6,  1,  4,  3 };

        int[] reel4 = { 0,  4,  5,  3, 10,  5,  3,  4,  9,  7,
                        1,  2,  7,  3,  0,  9,  4,  1,  6,  7,
                        5,  8,  2,  0, 13,  1,  5,  6,  4, 10,
                        2,  5,  0, 13,  2,  3,  4, 10,  3,  6,
                        9,  2,  5,  6,  5,  3,  2,  0,  6,  9,
                        0,  7,  3,  6,  8,  6,  3,  1,  9,  7,
                        6,  1,  4,  3 };
     
        // The second argument repeats the table length, and the random start uses the same bound
        // of 64.
        slotReels[0].InitReelStrip(reel0, 64);
        slotReels[0].SetReelPosition(UnityEngine.Random.Range(0, 64));

        slotReels[1].InitReelStrip(reel1, 64);
        slotReels[1].SetReelPosition(UnityEngine.Random.Range(0, 64));

        slotReels[2].InitReelStrip(reel2, 64);
        slotReels[2].SetReelPosition(UnityEngine.Random.Range(0, 64));
        
        slotReels[3].InitReelStrip(reel3, 64);
        slotReels[3].SetReelPosition(UnityEngine.Random.Range(0, 64));
        
        slotReels[4].InitReelStrip(reel4, 64);
        slotReels[4].SetReelPosition(UnityEngine.Random.Range(0, 64));        
    }

    /// <summary>
    /// Loads the free-spin strips with the same layout and random starting positions as
    /// InitReelProbs.
    /// </summary>
    public override void InitFreeSpinReelProbs()
    {
        base.InitFreeSpinReelProbs();

        // These strips hold no bonus (9) or free-spin (10) ids. Eat Me (11) and Drink Me (12)
        // appear only on the last strip, twice each, and reel 4 is the only reel
        // AddPrePayBonusRoundsToQueue checks for them.
        int[] reel0 = { 1,  4,  5,  3,  2,  5,  3,  4,  3,  7,
                        0,  2,  7,  8,  0,  5,  4,  1,  0,  2,
                        5,  6,  2,  0,  6,  7,  5,  6,  4, 13,
                        2,  5,  3, 13,  2,  3,  4,  6,  3,  5,
                        2,  3,  5,  6,  5,  3,  6,  0,  6,  2,
                        1,  7,  3,  6,  8,  6,  2,  1,  0,  7,
                        6,  1,  4,  3 };

        int[] reel1 = { 1,  4,  5,  6,  0,  5,  6,  4,  3,  7,
                        0,  2,  6,  5,  0,  7,  4,  1,  0,  2,
                        5, 13,  2,  0,  3,  7,  5,  6,  4,  3,
                        2,  6,  3,  5,  2,  3,  4,  6,  2,  5,
                        3,  2,  5,  6, 13,  3,  2,  8,  1,  3,
                        1,  6,  0,  6,  8,  7,  3,  2,  0,  7,
                        5,  1,  4,  3 };

        int[] reel2 = { 1,  4,  5,  0,  2,  5,  1,  4,  5,  7,
                        0,  2,  5,  8,  0,  7,  4,  3,  0,  2,
                        5,  3,  6,  0,  3,  7,  5,  6,  4,  3,
                        2,  6,  3,  2,  6,  3,  1,  6,  2,  5,
                        6,  2,  5,  4, 13,  3,  6,  2,  1,  5,
                        6,  7,  0,  6,  8,  7,  3,  1,  0,  7,
                        3,  1,  4,  3 };

        int[] reel3 = { 1,  4,  5,  0,  2,  5,  1,  4,  3,  6,
                        0,  2,  6,  8,  0,  7,  4,  6,  0,  2,
                        5, 13,  2,  0,  3,  7,  5,  6,  4,  3,
                        2,  6, 13,  3,  2,  5,  4,  0,  2,  5,
                        6,  2,  5,  6,  5,  3,  6,  5,  1,  3,
                        1,  7,  0,  6,  8,  7,  3,  1,  0,  7,
                        2,  3,  4,  3 };

        int[] reel4 = { 1,  4,  5,  3,  2,  5,  6,  4,  2,  7,
                        0,  2,  5,  8,  0,  7,  4,  6,  0,  2,
                        5,  6,  2,  0,  5,  7, 13,  6,  4,  3,
                        2,  6, 11,  5,  2,  3,  4, 12,  3,  5,
                        3,  2,  5,  8,  5,  0,  6, 12,  6,  3,
                        1,  7,  3, 11, 13,  6,  3,  1,  0,  7,
                        6,  1,  4,  3 };

        slotReels[0].InitReelStrip(reel0, 64);
        slotReels[0].SetReelPosition(UnityEngine.Random.Range(0, 64));

        slotReels[1].InitReelStrip(reel1, 64);
        slotReels[1].SetReelPosition(UnityEngine.Random.Range(0, 64));

        slotReels[2].InitReelStrip(reel2, 64);
        slotReels[2].SetReelPosition(UnityEngine.Random.Range(0, 64));

        slotReels[3].InitReelStrip(reel3, 64);
        slotReels[3].SetReelPosition(UnityEngine.Random.Range(0, 64));

        slotReels[4].InitReelStrip(reel4, 64);
        slotReels[4].SetReelPosition(UnityEngine.Random.Range(0, 64));
    }

    /// <summary>
    /// Builds all textures, tilemaps, fonts and sprites. It relies on InitBonusCoords having
    /// already filled the box and jar layout.
    /// </summary>
    public override void InitGraphics()
    {
        int i,j;

        base.InitGraphics();

        //- Separate Tilemaps for Animated Symbols --

        pLeftSkittles  = new PhantomTexture(leftSkittlesTexture,0.08f,0.85333335f);
        pRightSkittles = new PhantomTexture(rightSkittlesTexture,0.08f,0.85333335f);

        // The static sheet is 8 × 2 tiles, one tile per symbol image.
        m_pStaticSymbolTilemap = new PhantomTileMap( new PhantomTexture(GfxSymbolsStatic), SlotUtilityFunctions.GetSymbolWidth(m_eSlotType), SlotUtilityFunctions.GetSymbolHeight(m_eSlotType), 126.0f, 126.0f,  8, 2, 1,  1024, 256 );
        // Five sheets are chained into one animation tilemap: four 8 × 8 sheets and a final 8 × 2
        // sheet, 272 cells in all.
        m_pSymbolAnimTilemap = new PhantomTileMap( new PhantomTexture(GfxSymbolsGang01),  SlotUtilityFunctions.GetSymbolWidth(m_eSlotType), SlotUtilityFunctions.GetSymbolHeight(m_eSlotType), 126.0f, 126.0f,  8, 8, 1,  1024, 1024 );
        m_pSymbolAnimTilemap.AddTexture( new PhantomTexture(GfxSymbolsGang02),  8, 8, 1024, 1024 );
        m_pSymbolAnimTilemap.AddTexture( new PhantomTexture(GfxSymbolsGang03),  8, 8, 1024, 1024 );
        m_pSymbolAnimTilemap.AddTexture( new PhantomTexture(GfxSymbolsGang04),  8, 8, 1024, 1024 );
        m_pSymbolAnimTilemap.AddTexture( new PhantomTexture(GfxSymbolsGang05),  8, 2, 1024, 256  );

        //- Set Animating Symbols --       

        animatingSymbolCount = ALICE_SYMBOL_COUNT;
        animatingSymbols = new AnimatingTileMap[ALICE_SYMBOL_COUNT];

        // The third argument differs for each symbol (0 to 13). The fourth and fifth arguments
        // form contiguous ranges that end at 269, for example 0–29 for Alice and 240–269 for the
        // wild, all within the 272 chained cells.
        animatingSymbols[ALICE_SYMBOL_CATERPILLAR]  = new AnimatingTileMap(m_pStaticSymbolTilemap, m_pSymbolAnimTilemap,  3,  60,  89,  15.0f );
        animatingSymbols[ALICE_SYMBOL_ALICE]        = new AnimatingTileMap(m_pStaticSymbolTilemap, m_pSymbolAnimTilemap,  0,   0,  29,  15.0f );
        // The duchess and the guard pass no animation tilemap and an empty 0–0 range, so they stay
        // static.
        animatingSymbols[ALICE_SYMBOL_DUCHESS]      = new AnimatingTileMap(m_pStaticSymbolTilemap, null,                  5,   0,   0,  15.0f );
        animatingSymbols[ALICE_SYMBOL_GAURD]        = new AnimatingTileMap(m_pStaticSymbolTilemap, null,                  7,   0,   0,  15.0f );
        animatingSymbols[ALICE_SYMBOL_MADHATTER]    = new AnimatingTileMap(m_pStaticSymbolTilemap, m_pSymbolAnimTilemap, 13, 120, 149,  15.0f );
        animatingSymbols[ALICE_SYMBOL_TWEEDLEDEE]   = new AnimatingTileMap(m_pStaticSymbolTilemap, m_pSymbolAnimTilemap, 10, 210, 224,  15.0f );
        animatingSymbols[ALICE_SYMBOL_TWEEDLEDUM]   = new AnimatingTileMap(m_pStaticSymbolTilemap, m_pSymbolAnimTilemap, 11, 225, 239,  15.0f );
        animatingSymbols[ALICE_SYMBOL_WHITE_RABBIT] = new AnimatingTileMap(m_pStaticSymbolTilemap, m_pSymbolAnimTilemap,  8, 150, 179,  15.0f );
        animatingSymbols[ALICE_SYMBOL_SCATTER]      = new AnimatingTileMap(m_pStaticSymbolTilemap, m_pSymbolAnimTilemap,  9, 180, 209,  15.0f );
        animatingSymbols[ALICE_SYMBOL_BONUS]        = new AnimatingTileMap(m_pStaticSymbolTilemap, m_pSymbolAnimTilemap,  1,  30,  44,  15.0f );
        animatingSymbols[ALICE_SYMBOL_FREE_SPINS]   = new AnimatingTileMap(m_pStaticSymbolTilemap, m_pSymbolAnimTilemap,  2,  45,  59,  15.0f );
        animatingSymbols[ALICE_SYMBOL_EAT_ME]       = new AnimatingTileMap(m_pStaticSymbolTilemap, m_pSymbolAnimTilemap,  6, 105, 119,  15.0f ); 
        animatingSymbols[ALICE_SYMBOL_DRINK_ME]     = new AnimatingTileMap(m_pStaticSymbolTilemap, m_pSymbolAnimTilemap,  4,  90, 104,  15.0f );
        animatingSymbols[ALICE_SYMBOL_WILD]         = new AnimatingTileMap(m_pStaticSymbolTilemap, m_pSymbolAnimTilemap, 12, 240, 269,  15.0f );
        
        // -- Initialize Bonus Fonts

        bonusFont = new PhantomFont(FontAlice1,28, 32 , 10, 512, 32 );
        // Each font holds only the ten digits, 28 pixels wide, so every text drawn with these
        // fonts must be a plain number.
        bonusFont.AddCharacter( '0', 28);    
        bonusFont.AddCharacter( '1', 28);    
        bonusFont.AddCharacter( '2', 28);    
        bonusFont.AddCharacter( '3', 28);    
        bonusFont.AddCharacter( '4', 28);    
        bonusFont.AddCharacter( '5', 28);    
        bonusFont.AddCharacter( '6', 28);    
        bonusFont.AddCharacter( '7', 28);    
        bonusFont.AddCharacter( '8', 28);    
        bonusFont.AddCharacter( '9', 28 );
    
        bonusInAJamFont = new PhantomFont(FontAlice2, 28, 32, 10, 512, 32 );
        bonusInAJamFont.AddCharacter( '0', 28);    
        bonusInAJamFont.AddCharacter( '1', 28);    
        bonusInAJamFont.AddCharacter( '2', 28);    
        bonusInAJamFont.AddCharacter( '3', 28);    
        bonusInAJamFont.AddCharacter( '4', 28);    
        bonusInAJamFont.AddCharacter( '5', 28);    
        bonusInAJamFont.AddCharacter( '6', 28);    
        bonusInAJamFont.AddCharacter( '7', 28);    
        bonusInAJamFont.AddCharacter( '8', 28);    
        bonusInAJamFont.AddCharacter( '9', 28 );
    
        bonusGrayFont = new PhantomFont(FontAlice3, 28, 32, 10, 512, 32 );
        bonusGrayFont.AddCharacter( '0', 28);    
        bonusGrayFont.AddCharacter( '1', 28);    
        bonusGrayFont.AddCharacter( '2', 28);    
        bonusGrayFont.AddCharacter( '3', 28);    
        bonusGrayFont.AddCharacter( '4', 28);    
        bonusGrayFont.AddCharacter( '5', 28);    
        bonusGrayFont.AddCharacter( '6', 28);    
        bonusGrayFont.AddCharacter( '7', 28);    
        bonusGrayFont.AddCharacter( '8', 28);    
        bonusGrayFont.AddCharacter( '9', 28 );

        // Both total texts sit at the same spot, so the tea-party and jam versions can cross-fade.
        pTextInAJamTotalBonus = new PhantomSprite(string.Empty, bonusInAJamFont);
        pTextInAJamTotalBonus.SetMidPosition(0.175f, 0.955f);
        pTextInAJamTotalBonus.Update();

        pTextBonusGameTotalBonus = new PhantomSprite(string.Empty, bonusFont);
        pTextBonusGameTotalBonus.SetMidPosition(0.175f, 0.955f);
        pTextBonusGameTotalBonus.Update();        

        pTextAwardPopupTotalWon = new PhantomSprite(string.Empty, bonusFont);
        pTextAwardPopupTotalWon.SetMidPosition(0.61875f, 0.525f);
        pTextAwardPopupTotalWon.Update();

        // The gray and normal value texts share one spot inside each jar. This uses rJamJarRects,
        // so InitBonusCoords must already have converted them to fractions.
        for( j = 0; j < 3; ++j )
        {
            pTextJamJarPrizeValues[j,0] = new PhantomSprite(string.Empty, bonusGrayFont);
            pTextJamJarPrizeValues[j,0].SetMidPosition( rJamJarRects[j].x + 0.11875f, rJamJarRects[j].y + 0.096666664f );
            pTextJamJarPrizeValues[j,1] = new PhantomSprite(string.Empty, bonusFont);
            pTextJamJarPrizeValues[j,1].SetMidPosition( rJamJarRects[j].x + 0.11875f, rJamJarRects[j].y + 0.096666664f );            
        }

        pTextPickedBoxPrizeValue = new PhantomSprite(string.Empty, bonusFont);
        pTextPickedBoxPrizeValue.SetMidPosition(0.41f, 0.32666665f);

        // -- Bonus Textures --
        
        bonusBackgroundTexture = new PhantomTexture(GfxBonusAssets2, 1.0f, 1.0f, new PhantomRect( (2.0f/1024), (2.0f/1024), (800.0f/1024), (600.0f/1024) ) );
        // Three full-screen 800 × 600 backgrounds, each cut from its own sheet at a 2-pixel inset.
        bonusQueenBackgroundTexture = new PhantomTexture(GfxBonusAssets3, 1.0f, 1.0f, new PhantomRect( (2.0f/1024), (2.0f/1024), (800.0f/1024), (600.0f/1024) ) );
        bonusQueenBackground2Texture = new PhantomTexture(GfxBonusAssets4, 1.0f, 1.0f, new PhantomRect( (2.0f/1024), (2.0f/1024), (800.0f/1024), (600.0f/1024) ) );
        
        bonusQueenBackgroundSprite = new PhantomSprite(bonusQueenBackgroundTexture);
        bonusQueenBackgroundSprite.SetMidPosition(0.5f, 0.5f);

        bonusQueenBackground2Sprite = new PhantomSprite(bonusQueenBackground2Texture);
        bonusQueenBackground2Sprite.SetMidPosition(0.5f, 0.5f);

        // Entry order does not follow the sheet's x positions: entry 0 is cut at x 600 and entry 1
        // at x 558. The array index alone decides which badge shows for each advance value.
        bonusAdvanceTexture[0] = new PhantomTexture(GfxBonusAssets1, 40.0f/1024, 35.0f/768, new PhantomRect( 600.0f/1024, 865.0f/1024, 40.0f/1024, 35.0f/1024 ));
        bonusAdvanceTexture[1] = new PhantomTexture(GfxBonusAssets1, 40.0f/1024, 35.0f/768, new PhantomRect( 558.0f/1024, 865.0f/1024, 40.0f/1024, 35.0f/1024 ));
        bonusAdvanceTexture[2] = new PhantomTexture(GfxBonusAssets1, 40.0f/1024, 35.0f/768, new PhantomRect( 642.0f/1024, 865.0f/1024, 40.0f/1024, 35.0f/1024 ));
        bonusAdvanceTexture[3] = new PhantomTexture(GfxBonusAssets1, 40.0f/1024, 35.0f/768, new PhantomRect( 684.0f/1024, 865.0f/1024, 40.0f/1024, 35.0f/1024 ));
        bonusAdvanceTexture[4] = new PhantomTexture(GfxBonusAssets1, 40.0f/1024, 35.0f/768, new PhantomRect( 726.0f/1024, 865.0f/1024, 40.0f/1024, 35.0f/1024 ));        
        
        bonusAdvanceSprite[0] = new PhantomSprite(bonusAdvanceTexture[0]);
        bonusAdvanceSprite[1] = new PhantomSprite(bonusAdvanceTexture[1]);
        bonusAdvanceSprite[2] = new PhantomSprite(bonusAdvanceTexture[2]);
        bonusAdvanceSprite[3] = new PhantomSprite(bonusAdvanceTexture[3]);
        bonusAdvanceSprite[4] = new PhantomSprite(bonusAdvanceTexture[4]);

        bonusAdvanceSprite[0].SetMidPosition(0.56f, 0.32666665f);
        bonusAdvanceSprite[1].SetMidPosition(0.56f, 0.32666665f);
        bonusAdvanceSprite[2].SetMidPosition(0.56f, 0.32666665f);
        bonusAdvanceSprite[3].SetMidPosition(0.56f, 0.32666665f);
        bonusAdvanceSprite[4].SetMidPosition(0.56f, 0.32666665f);

        bonusPointerTexture = new PhantomTexture(GfxBonusAssets1, 55.0f/1024, 99.0f/768, new PhantomRect( 862.0f/1024, 586.0f/1024, 55.0f/1024, 99.0f/1024 ));
        bonusPrizeDrinkMeTexture = new PhantomTexture(GfxBonusAssets1, 100.0f/1024, 125.0f/768, new PhantomRect( 581.0f/1024, 294.0f/1024, 100.0f/1024, 125.0f/1024 ));        
        bonusPrizeEatMeTexture = new PhantomTexture(GfxBonusAssets1, 100.0f/1024, 125.0f/768, new PhantomRect( 683.0f/1024, 294.0f/1024, 100.0f/1024, 125.0f/1024 ));        
        bonusPrizeBannerTexture = new PhantomTexture(GfxBonusAssets1, 346.0f/1024, 101.0f/768, new PhantomRect( 425.0f/1024, 586.0f/1024, 346.0f/1024, 101.0f/1024 ));
        // Unlike the textures around it, this one's size is given over 800 × 600. That is the
        // frame RenderBonusRound uses when it centres the bar at x 0.5025 and clips it to the
        // queen's progress.
        bonusProgressBarTexture = new PhantomTexture(GfxBonusAssets1, 526.0f/800, 65.0f/600, new PhantomRect( 2.0f/1024, 798.0f/1024, 526.0f/1024, 65.0f/1024 ));
        bonusProgressBar2Texture = new PhantomTexture(GfxBonusAssets1, 526.0f/1024, 65.0f/768, new PhantomRect( 2.0f/1024, 865.0f/1024, 526.0f/1024, 65.0f/1024 ));
        bonusQueenMarkerTexture = new PhantomTexture(GfxBonusAssets1, 26.0f/1024, 43.0f/768, new PhantomRect( 530.0f/1024, 865.0f/1024, 26.0f/1024, 43.0f/1024 ));

        bonusPointerSprite = new PhantomSprite(bonusPointerTexture);
        bonusPrizeDrinkMeSprite = new PhantomSprite(bonusPrizeDrinkMeTexture);
        bonusPrizeEatMeSprite = new PhantomSprite(bonusPrizeEatMeTexture);
        bonusPrizeBannerSprite = new PhantomSprite(bonusPrizeBannerTexture);
        bonusQueenMarkerSprite = new PhantomSprite(bonusQueenMarkerTexture);
        bonusProgressBar2Sprite = new PhantomSprite(bonusProgressBar2Texture);
        
        // The banner's top-left corner goes at (227, 141) pixels, converted to the mid position
        // the sprite API expects.
        bonusPrizeBannerSprite.SetMidPosition( 227.0f/800 + bonusPrizeBannerTexture.GetWidth()/2, 141.0f/600+bonusPrizeBannerTexture.GetHeight()/2 );                
        
        // Box Textures

        bonusBoxesTexture[0, 0] = new PhantomTexture(GfxBonusAssets1, 97.0f/1024, 109.0f/768, new PhantomRect( 884.0f/1024, 294.0f/1024, 97.0f/1024, 109.0f/1024 ));
        bonusBoxesTexture[0, 1] = new PhantomTexture(GfxBonusAssets1, 97.0f/1024, 109.0f/768, new PhantomRect( 2.0f/1024, 586.0f/1024, 97.0f/1024, 109.0f/1024 ));
        bonusBoxesTexture[0, 2] = new PhantomTexture(GfxBonusAssets1, 97.0f/1024, 109.0f/768, new PhantomRect( 785.0f/1024, 294.0f/1024, 97.0f/1024, 109.0f/1024 ));
        bonusBoxesTexture[1, 0] = new PhantomTexture(GfxBonusAssets1, 87.0f/1024, 99.0f/768, new PhantomRect( 773.0f/1024, 586.0f/1024, 87.0f/1024, 99.0f/1024 ));
        bonusBoxesTexture[1, 1] = new PhantomTexture(GfxBonusAssets1, 87.0f/1024, 99.0f/768, new PhantomRect( 919.0f/1024, 586.0f/1024, 87.0f/1024, 99.0f/1024 ));
        bonusBoxesTexture[1, 2] = new PhantomTexture(GfxBonusAssets1, 87.0f/1024, 99.0f/768, new PhantomRect( 2.0f/1024, 697.0f/1024, 87.0f/1024, 99.0f/1024 ));
        bonusBoxesTexture[2, 0] = new PhantomTexture(GfxBonusAssets1, 79.0f/1024, 89.0f/768, new PhantomRect( 172.0f/1024, 697.0f/1024, 79.0f/1024, 89.0f/1024 ));
        bonusBoxesTexture[2, 1] = new PhantomTexture(GfxBonusAssets1, 79.0f/1024, 89.0f/768, new PhantomRect( 253.0f/1024, 697.0f/1024, 79.0f/1024, 89.0f/1024 ));
        bonusBoxesTexture[2, 2] = new PhantomTexture(GfxBonusAssets1, 79.0f/1024, 89.0f/768, new PhantomRect( 91.0f/1024, 697.0f/1024, 79.0f/1024, 89.0f/1024 ));
        
        // Box rows follow the layout in InitBonusCoords. Boxes 0..6 are the back row (y 371) and
        // use art set 2 (79x89 px). Boxes 7..13 are the middle row and use set 1 (87x99). Boxes
        // 14..20 are the front row and use set 0 (97x109).
        for( i = 0; i < 21; ++i )
        {
            // Determine what size-box to use ( index )            
            int index = 0;

            // The two tests run in this order, so a back-row index below 7 ends at 2 even though
            // it also passed the test for below 14.
            if( i < 14 )
            {
                index = 1;
            }

            if( i < 7 )
            {
                index = 2;
            }

            for( j = 0; j < 3; j++ )
            {
                // All three size variants of each box are made up front, so a size change only
                // swaps which column is drawn.
                bonusBoxesSprite[i,j] = new PhantomSprite(bonusBoxesTexture[index,j]);            
                // x is centred on the art width. y is the box anchor plus 0.1 of the screen height
                // (60 px), and HandleBonusInput uses the same point as the centre of its click
                // rectangle.
                bonusBoxesSprite[i,j].SetMidPosition( pBoxDisplayCoords[i].x+bonusBoxesTexture[index,j].GetWidth()/2, (pBoxDisplayCoords[i].y+0.1f) );
                // Starts invisible. RenderBonusRound sets the fade level on every frame it draws a
                // box.
                bonusBoxesSprite[i,j].SetFadeLevel(0.0f);
            }
        }

        bonusSelectItemsTexture = new PhantomTexture(GfxBonusAssets1, 488.0f/1024, 33.0f/768, new PhantomRect( 2.0f/1024, 932.0f/1024, 488.0f/1024, 33.0f/1024 ));

        // Symbols Animation

        pTileMapAliceGrowAnim = new PhantomTileMap(GfxSymbolsGrow, SlotUtilityFunctions.GetSymbolWidth(m_eSlotType), (SlotUtilityFunctions.GetSymbolHeight(m_eSlotType)*3.0f), 126.0f, 378.0f,  8, 2, 1,  1024, 1024 );
        // Frames in the grow sheet are three symbols tall (378 px), so one overlay can show any
        // wild size. GetAliceMidPoint centres it on the covered cells.
        pSpriteAliceWildOverlay = new PhantomSprite(pTileMapAliceGrowAnim);
        // Hidden until ActivateAliceWild fades it in.
        pSpriteAliceWildOverlay.SetFadeLevel(0.0f);
        pSpriteAliceWildOverlay.SetMidPosition(0.0f, 0.0f);

        // Jam Jars

        bonusJamJarsTexture[ALICE_BONUS_JAM_NORMAL] = new PhantomTexture(GfxBonusAssets1, 191.0f/1024, 290.0f/768, new PhantomRect( 195.0f/1024, 2.0f/1024, 191.0f/1024, 290.0f/1024 ));
        // The loop below builds every look for every jar, so fades can be set separately for each
        // jar and look.
        bonusJamJarsTexture[ALICE_BONUS_JAM_MO] = new PhantomTexture(GfxBonusAssets1, 191.0f/1024, 290.0f/768, new PhantomRect( 195.0f/1024, 294.0f/1024, 191.0f/1024, 290.0f/1024 ));
        bonusJamJarsTexture[ALICE_BONUS_JAM_BLANK] = new PhantomTexture(GfxBonusAssets1, 191.0f/1024, 290.0f/768, new PhantomRect( 581.0f/1024, 2.0f/1024,  191.0f/1024, 290.0f/1024 ));
        bonusJamJarsTexture[ALICE_BONUS_JAM_BONUS_OVER] = new PhantomTexture(GfxBonusAssets1, 191.0f/1024, 290.0f/768, new PhantomRect( 2.0f/1024,   2.0f/1024,  191.0f/1024, 290.0f/1024 ));
        bonusJamJarsTexture[ALICE_BONUS_JAM_JAM_QUEEN] = new PhantomTexture(GfxBonusAssets1, 191.0f/1024, 290.0f/768, new PhantomRect( 2.0f/1024,   294.0f/1024, 191.0f/1024, 290.0f/1024 ));

        for( i = 0; i < 5; ++i )
        {
            for( j = 0; j < 3; ++j )
            {
                // Sprites are indexed [jar, look] even though the loop runs over the looks first.
                bonusJamJarsSprite[j,i] = new PhantomSprite(bonusJamJarsTexture[i]);
                bonusJamJarsSprite[j,i].SetMidPosition( rJamJarRects[j].Center() );
            }
        }

        // Reveal burst frames. RenderBonusRound shows frames 0 to 15 while a picked box animates.
        bonusPrizeParticleTilemap = new PhantomTileMap( GfxAnimationParticleTilemap, 0.0987500f, (150.0f/600.0f), 79, 150, 6, 3, 0, 512, 512);
        
        bonusPrizeRevealSprite = new PhantomSprite(bonusPrizeParticleTilemap);

        bonusPrizeValuesIncreasedWordingTexture = new PhantomTexture(GfxBonusAssets1, 220.0f/1024, 71.0f/768, new PhantomRect( 334.0f/1024, 697.0f/1024, 220.0f/1024, 71.0f/1024 ));
        bonusPrizeValuesDecreasedWordingTexture = new PhantomTexture(GfxBonusAssets1, 220.0f/1024, 71.0f/768, new PhantomRect( 556.0f/1024, 697.0f/1024, 220.0f/1024, 71.0f/1024 ));
        
        bonusPrizeValuesIncreaseSprite = new PhantomSprite(bonusPrizeValuesIncreasedWordingTexture);
        bonusPrizeValuesDecreaseSprite = new PhantomSprite(bonusPrizeValuesDecreasedWordingTexture);

        // Payout popup, centred and faded in by RenderBonusRound once the total screen is up.
        bonusAlicePayoutScreenTexture = new PhantomTexture(GfxBonusAssets2, 620.0f/1024, 420.0f/768, new PhantomRect( 2.0f/1024, 603.0f/1024, 620.0f/1024, 420.0f/1024 ));
        bonusAlicePayoutScreenSprite = new PhantomSprite(bonusAlicePayoutScreenTexture);

        // Gray jars are stored by outcome: 0 bonus-over, 1 credit and 2 jam-the-queen, the same
        // numbers as the ALICE_JAM_PRIZE_* values.
        bonusGrayJamJarsTexture[1] = new PhantomTexture(GfxBonusAssets1, 191.0f/1024, 290.0f/768, new PhantomRect( 388.0f/1024, 2.0f/1024,   191.0f/1024, 290.0f/1024 ));
        bonusGrayJamJarsTexture[0] = new PhantomTexture(GfxBonusAssets1, 191.0f/1024, 290.0f/768, new PhantomRect( 774.0f/1024, 2.0f/1024,   191.0f/1024, 290.0f/1024 ));
        bonusGrayJamJarsTexture[2] = new PhantomTexture(GfxBonusAssets1, 191.0f/1024, 290.0f/768, new PhantomRect( 388.0f/1024, 294.0f/1024, 191.0f/1024, 290.0f/1024 ));
    }

    /// <summary>
    /// Creates and loads every game and bonus sample after the base sounds.
    /// </summary>
    public override void InitSounds()
    {
        base.InitSounds();

        int i;

        // File names take a 1-based suffix, so entry i loads the name ending in i + 1.
        for( i = 0; i < ALICE_NUMBER_OF_BONUS_TRIGGERS; ++i )
        {
            m_pSampleBonusTriggers[i] = new PhantomSample();
            m_pSampleBonusTriggers[i].LoadSound("AIWBonusTrig" + (i+1).ToString());
        }
        
        pSample_EatMeSymbol = new PhantomSample();
        pSample_EatMeSymbol.LoadSound("AIWEatMe");

        pSample_DrinkMeSymbol = new PhantomSample();
        pSample_DrinkMeSymbol.LoadSound("AIWDrinkMe");

        pSample_AliceGrow[0] = new PhantomSample();
        pSample_AliceGrow[0].LoadSound("AIWAliceGrow1");
        pSample_AliceGrow[1] = new PhantomSample();
        pSample_AliceGrow[1].LoadSound("AIWAliceGrow2");

        pSample_AliceShrink[0] = new PhantomSample();
        pSample_AliceShrink[0].LoadSound("AIWAliceShrink1");
        pSample_AliceShrink[1] = new PhantomSample();
        pSample_AliceShrink[1].LoadSound("AIWAliceShrink2");

        // Free-spin landing sounds. PlaySymbolLandingSound picks one by how many landing sounds it
        // has already played.
        for( i = 0; i < 5; i++ )
        {
            pSample_FreeSpinsLand[i] = new PhantomSample();
            pSample_FreeSpinsLand[i].LoadSound("AIWSpinTrig" + (1+i).ToString());
        }
        
        //- Init Bonus SFX ------------------------- 

        bonusMusic = new PhantomSample();
        bonusMusic.LoadSound("AIWBonusMusic");

        pSample_BonusPrizesGrow = new PhantomSample();
        pSample_BonusPrizesGrow.LoadSound("AIWPrizesGrow");

        pSample_BonusPrizesShrink = new PhantomSample();
        pSample_BonusPrizesShrink.LoadSound("AIWPrizesShrink");

        pSample_BonusQueenMove = new PhantomSample();
        pSample_BonusQueenMove.LoadSound("AIWQueenMove");
        
        pSample_BonusMouseOver = new PhantomSample();
        pSample_BonusMouseOver.LoadSound("AIWMouseOver");

        for( i = 0; i < 5; i++ )
        {
            pSample_BonusCredits[i] = new PhantomSample();
            pSample_BonusCredits[i].LoadSound("AIWCredits" + (1+i).ToString());
        }

        for( i = 0; i < 3; ++i )
        {
            pSample_BonusCongrats[i] = new PhantomSample();
            pSample_BonusCongrats[i].LoadSound("AIWCongrats" + (1+i).ToString());
        }

        pSample_BonusCollect = new PhantomSample();
        pSample_BonusCollect.LoadSound("AIWCollect");

        pSample_BonusEndCredits = new PhantomSample();
        pSample_BonusEndCredits.LoadSound("AIWEndPickCredits");

        for( i = 0; i < 8; ++i )
        {
            pSample_BonusAliceWin[i] = new PhantomSample();
            pSample_BonusAliceWin[i].LoadSound("AIWWin" + (1+i).ToString());
        }

        for( i = 0; i < 8; ++i )
        {
            pSample_BonusAliceLose[i] = new PhantomSample();
            pSample_BonusAliceLose[i].LoadSound("AIWLose" + (1+i).ToString());
        }

        for( i = 0; i < 5; ++i )
        {
            pSample_BonusJamQueen[i] = new PhantomSample();
            pSample_BonusJamQueen[i].LoadSound("AIWQueenJam" + (1+i).ToString());
        }

        for( i = 0; i < 4; ++i )
        {
            pSample_BonusJamSplat[i] = new PhantomSample();
            pSample_BonusJamSplat[i].LoadSound("AIWJamSplat" + (1+i).ToString());
        }

        for( i = 0; i < 2; ++i )
        {
            pSample_BonusGrow[i] = new PhantomSample();
            pSample_BonusGrow[i].LoadSound("AIWGrow" + (1+i).ToString());
            pSample_BonusShrink[i] = new PhantomSample();
            pSample_BonusShrink[i].LoadSound("AIWShrink" + (1+i).ToString());
        }

        for( i = 0; i < 5; ++i )
        {
            pSample_BonusLaugh[i] = new PhantomSample();
            pSample_BonusLaugh[i].LoadSound("AIWLaugh" + (1+i).ToString());
        }

        for( i = 0; i < 8; ++i )
        {
            pSample_BonusMisc[i] = new PhantomSample();
            pSample_BonusMisc[i].LoadSound("AIWMisc" + (1+i).ToString());
        }

        for( i = 0; i < 3; ++i )
        {
            pSample_BonusQueenApproaches[i] = new PhantomSample();
            pSample_BonusQueenApproaches[i].LoadSound("AIWQueenApproaches" + (1+i).ToString());
        }
    }


    //- Game Specific Properties --------------------------------

    public override string GetSlotSoundFilename(SoundTypes eSoundType)
    {
        // Maps base sound kinds to this game's file names. An empty name means no sound for the
        // jackpot kinds and for the default case.
        switch( eSoundType )
        {
            case SoundTypes.INTRO:
                return "AIWIntro";
            
            case SoundTypes.LEVER_PULL:
                return "AIWLeverPull";

            case SoundTypes.REEL_STOP:
                // Random.Range with int bounds excludes the upper bound, so the suffix here is 1
                // or 2.
                return "AIWReelStop" + (1+UnityEngine.Random.Range(0, 2)).ToString();

            case SoundTypes.SMALL_JACKPOT:
                return string.Empty;

            case SoundTypes.LARGE_JACKPOT:
                return string.Empty;

            default:
                return string.Empty;
        }
    }

    public override string GetStoryboardMusicFilename()
    {
        return "AIWStoryboard";
    }

    public override string GetFreeSpinMusicSoundFilename()
    {
        return "AIWSpinMusic";
    }

    public override string GetWinningWildSoundFilename()
    {
        // A suffix from 1 to 3 is drawn fresh on every call.
        return "AIWWild" + (1+UnityEngine.Random.Range(0, 3)).ToString();
    }

    /// <summary>
    /// Chooses the trigger stinger from the bonus that is now current. The grow and shrink bonuses
    /// get no stinger.
    /// </summary>
    public override string GetTriggeredFeatureSoundFilename(int triggeringSymbol)
    {
        if( GetCurrentBonusID() == ALICE_BONUS_FREE_SPIN )
        {
            return "AIWBonus2";
        }
        else if( GetCurrentBonusID() == ALICE_BONUS_JAM_THE_QUEEN )
        {
            return "AIWBonus1";
        }

        return string.Empty;
    }

    /// <summary>
    /// Chooses the voice for the best-paying winning line. The table is rebuilt on every call, so
    /// each call draws new random variants.
    /// </summary>
    public override string GetWinningSymbolSoundFilename()
    {
        int indexOfBestSymbol = -1;
        int bestCreditPrize = -1;
        string soundUsed = string.Empty;

        string[] symbolWinSounds = new string[ALICE_SYMBOL_COUNT];

        symbolWinSounds[ALICE_SYMBOL_CATERPILLAR] = "AIWCaterpillar" + (1+UnityEngine.Random.Range(0, 3)).ToString();
        symbolWinSounds[ALICE_SYMBOL_ALICE]       = "AIWAlice";
        symbolWinSounds[ALICE_SYMBOL_DUCHESS]     = "AIWDuchess" + (1+UnityEngine.Random.Range(0, 3)).ToString();
        symbolWinSounds[ALICE_SYMBOL_GAURD]       = "AIWGuard";
            
        // There is a 40-in-100 chance of the alternate Mad Hatter set. The scatter below uses the
        // same split.
        if( UnityEngine.Random.Range(0, 100) < 40 )
            symbolWinSounds[ALICE_SYMBOL_MADHATTER]   = "AIWMadHatterAlt" + (1+UnityEngine.Random.Range(0, 2)).ToString();
        else
            symbolWinSounds[ALICE_SYMBOL_MADHATTER]   = "AIWMadHatter" + (1+UnityEngine.Random.Range(0, 3)).ToString();
            
        symbolWinSounds[ALICE_SYMBOL_TWEEDLEDEE]  = "AIWTweedledee";
        symbolWinSounds[ALICE_SYMBOL_TWEEDLEDUM]  = "AIWTweedledum";
        symbolWinSounds[ALICE_SYMBOL_WHITE_RABBIT] = "AIWWhiteRabbit" + (1+UnityEngine.Random.Range(0, 3)).ToString();

        if( UnityEngine.Random.Range(0, 100) < 40 )
            symbolWinSounds[ALICE_SYMBOL_SCATTER]     = "AIWScatterAlt";
        else
            symbolWinSounds[ALICE_SYMBOL_SCATTER]     = "AIWScatter" + (1+UnityEngine.Random.Range(0, 3)).ToString();

        symbolWinSounds[ALICE_SYMBOL_BONUS]       = string.Empty;
        symbolWinSounds[ALICE_SYMBOL_FREE_SPINS]  = string.Empty;
        symbolWinSounds[ALICE_SYMBOL_EAT_ME]      = string.Empty;
        symbolWinSounds[ALICE_SYMBOL_DRINK_ME]    = string.Empty;
        symbolWinSounds[ALICE_SYMBOL_WILD]        = "AIWWild" + (1+UnityEngine.Random.Range(0, 3)).ToString();

        // No voice is returned during free spins.
        if( m_bDoingFreeSpins )
        {
            return string.Empty;
        }

        // IGNORE WIN SOUND IF WIN IS LESS THEN 1x FOR ALL LINES BET
        if( GetTotalWinAmount() <= (1 * (m_iNumberOfPaylines * m_iMaxBetPerLine) ) && GetSmallPaySFXFilename().Length > 0 )
        {
            // A win of at most one times the full max bet gets no voice. The early return also
            // requires a non-empty small-pay name, which this class's GetSmallPaySFXFilename does
            // not give.
            return string.Empty;
        }

        // Scans every winning line and keeps the one with the highest creditsWon whose symbol has
        // a non-empty voice. Because the test is strict, the first of several equal lines wins.
        for(int i = 0; i < currentWinningLines.Size(); ++i )
        {            
            if( currentWinningLines[i].winningLineType == WinningLineTypes.SYMBOLS_LINE )
            {                
                // Handle symbol winning lines    
                for( int j = 0; j < ALICE_SYMBOL_COUNT; ++ j)
                {
                    // A line's symbol type is taken as the lowest id it reports. The break stops
                    // the scan at that first match even when that symbol has no voice.
                    if(currentWinningLines[i].IsWinningSymbolType(j))
                    {
                        if(currentWinningLines[i].creditsWon > bestCreditPrize && symbolWinSounds[j].Length > 0 )
                        {
                            bestCreditPrize = currentWinningLines[i].creditsWon;
                            indexOfBestSymbol = j;
                        }

                        break;
                    }
                }
            }
            else if( currentWinningLines[i].winningLineType == WinningLineTypes.SPECIFIC_SYMBOLS )
            {                
                // Handle scatter symbol paytable entry
                if( currentWinningLines[i].IsWinningSymbolType(GetScatterSymbol()) && currentWinningLines[i].creditsWon > bestCreditPrize && symbolWinSounds[GetScatterSymbol()].Length > 0 )
                {
                    // Scatter pays are SPECIFIC_SYMBOLS lines and are checked by the scatter id
                    // alone.
                    bestCreditPrize = currentWinningLines[i].creditsWon;
                    indexOfBestSymbol = GetScatterSymbol();
                }
            }
        }

        // bestCreditPrize stays at -1 when nothing qualifies, and zero-credit lines give no voice
        // either, so an empty string comes back.
        if( bestCreditPrize > 0 )
        {            
            // Handle Wild Sound Not Needing to be played seperately
            if( indexOfBestSymbol == GetWildSymbol() )
            {
                // The wild voice has already been chosen as the line voice, so the separate wild
                // voice is turned off and the same clip is not played twice.
                m_bNeedToPlayWinningWildSound = false;
            }

            soundUsed = symbolWinSounds[indexOfBestSymbol];
        }
        
        return soundUsed;
    }

    /// <summary>
    /// Plays stingers as symbols land. In the main game a bonus stinger plays only if each earlier
    /// bonus reel also showed a bonus symbol; for example, reel 4's stinger needs bonus symbols on
    /// reels 0 and 2 as well.
    /// </summary>
    public override void PlaySymbolLandingSound(int reel, int row)
    {
        if( m_bDoingFreeSpins == false )
        {
            if( reel == 0 )
            {
                if( GetNumberOfSymbolsOnReel(reel, ALICE_SYMBOL_BONUS, false) > 0 )
                {
                    m_pSampleBonusTriggers[0].Play();             
                }                
            }
            else if( reel == 2 )
            {
                if( GetNumberOfSymbolsOnReel(0, ALICE_SYMBOL_BONUS, false) > 0 && GetNumberOfSymbolsOnReel(reel, ALICE_SYMBOL_BONUS, false) > 0 )
                {
                    m_pSampleBonusTriggers[1].Play();
                }
            }
            else if( reel == 4 )
            {
                if( GetNumberOfSymbolsOnReel(0, ALICE_SYMBOL_BONUS, false) > 0 && GetNumberOfSymbolsOnReel(2, ALICE_SYMBOL_BONUS, false) > 0 && GetNumberOfSymbolsOnReel(reel, ALICE_SYMBOL_BONUS, false) > 0 )
                {
                    m_pSampleBonusTriggers[2].Play();
                }
            }

            // Free-spin landing: reels 0 to 2 play on any free-spin symbol, reel 3 only after at
            // least one earlier hit and reel 4 after at least two. The counter picks the next
            // clip, so three hits play clips 0, 1 and 2.
            if( reel < 3 )
            {
                if( GetNumberOfSymbolsOnReel(reel, ALICE_SYMBOL_FREE_SPINS, false) > 0 )
                {
                    pSample_FreeSpinsLand[m_nBonusTriggerSoundsPlayed].Play();
                    m_nBonusTriggerSoundsPlayed++;
                }                
            }
            else if( reel == 3 && m_nBonusTriggerSoundsPlayed >= 1 )
            {
                if( GetNumberOfSymbolsOnReel(reel, ALICE_SYMBOL_FREE_SPINS, false) > 0 )
                {
                    pSample_FreeSpinsLand[m_nBonusTriggerSoundsPlayed].Play();
                    m_nBonusTriggerSoundsPlayed++;
                }
            }
            else if( reel == 4 && m_nBonusTriggerSoundsPlayed >= 2 )
            {
                if( GetNumberOfSymbolsOnReel(reel, ALICE_SYMBOL_FREE_SPINS, false) > 0 )
                {
                    pSample_FreeSpinsLand[m_nBonusTriggerSoundsPlayed].Play();
                    m_nBonusTriggerSoundsPlayed++;
                }
            }
        }
        else
        {
            // During free spins only the last reel matters, matching the checks in
            // AddPrePayBonusRoundsToQueue. Eat Me sounds only while the wild can still shrink, and
            // Drink Me only while it can still grow.
            if( reel == 4 )
            {
                if( m_iAliceWildSize > 0 && GetNumberOfSymbolsOnReel(reel, ALICE_SYMBOL_EAT_ME, false) > 0 )
                {
                    pSample_EatMeSymbol.Play();                   
                }

                if( m_iAliceWildSize < 2 && GetNumberOfSymbolsOnReel(reel, ALICE_SYMBOL_DRINK_ME, false) > 0 )
                {
                    pSample_DrinkMeSymbol.Play();
                }                
            }            
        }
    }

    /// <summary>
    /// Beat spacing for each counter loop kind. GENERIC_DING and any unlisted kind share 125.
    /// </summary>
    public override float GetCounterLoopBeatTime(CreditCounterLoopTypes eType)
    {
        switch(eType)
        {
            case CreditCounterLoopTypes.GENERIC_DING:
                return 125.0f;
            case CreditCounterLoopTypes.NORMAL:
                return 500.0f;
            case CreditCounterLoopTypes.SMALL_JACKPOT:
                return 375.0f;
            case CreditCounterLoopTypes.LARGE_JACKPOT:
                return 500.0f;
            default:
                return 125.0f;
        }
    }

    /// <summary>
    /// Gives loop and stinger names for the three counter kinds, and an empty name for the rest.
    /// </summary>
    public override string GetCounterLoopSFXFilename(CreditCounterLoopTypes eType)
    {
        switch( eType )
        {
            case CreditCounterLoopTypes.NORMAL:
                return "AIWCounterLoop";

            case CreditCounterLoopTypes.SMALL_JACKPOT:
                return "AIWSmallJackLoop";

            case CreditCounterLoopTypes.LARGE_JACKPOT:
                return "AIWLargeJackLoop";

            default:
                return string.Empty;
        }
    }

    public override string GetStingerSFXFilename(CreditCounterLoopTypes eType)
    {
        switch( eType )
        {
            case CreditCounterLoopTypes.NORMAL:
                return "AIWStinger";

            case CreditCounterLoopTypes.SMALL_JACKPOT:
                return "AIWSmallJackStinger";

            case CreditCounterLoopTypes.LARGE_JACKPOT:
                return "AIWLargeJackStinger";

            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// This game has no small-pay clip. GetWinningSymbolSoundFilename checks the length of this
    /// name.
    /// </summary>
    public override string GetSmallPaySFXFilename()
    {
        return string.Empty;
    }

    /// <summary>
    /// Ids the base class uses for its wild, free-spin and scatter handling.
    /// </summary>
    public override int GetWildSymbol()
    {
        return ALICE_SYMBOL_WILD;
    }

    public override int GetFreeSpinSymbol()
    {
        return ALICE_SYMBOL_FREE_SPINS;
    }

    public override int GetScatterSymbol()
    {
        return ALICE_SYMBOL_SCATTER;
    }

    /// <summary>
    /// Returns one of the banner strings at random. Eight of the thirteen reachable entries are the
    /// same greeting, so it comes up with a chance of 8 in 13.
    /// </summary>
    public override string GetEncouragementText()
    {
        // Random.Range(0, 13) returns 0..12, so only the thirteen filled entries are ever read.
        int indexOfEncourage = UnityEngine.Random.Range(0, 13);

        string[] encouragementText = new string[14];
        encouragementText[0] = "Good Luck";
        encouragementText[1] = "Alice";
        encouragementText[2] = "Through the Looking Glass";
        encouragementText[3] = "I am late!";
        encouragementText[4] = "Tea Party";
        encouragementText[5] = "Jam The Queen";
        encouragementText[6] = "Good Luck";
        encouragementText[7] = "Good Luck";
        encouragementText[8] = "Good Luck";
        encouragementText[9] = "Good Luck";
        encouragementText[10] = "Good Luck";
        encouragementText[11] = "Good Luck";
        encouragementText[12] = "Good Luck";

        return encouragementText[indexOfEncourage];
    }    
    
    public override void RenderGameLogoAndInfoBanners()
    {
        base.RenderGameLogoAndInfoBanners();
    }

    public override void RenderGameOverlay()
    {
        base.RenderGameOverlay();
    }

    //------------------------------
    //- + M A I N   L O O P   O F +-
    //------------------------------

    public override void InitBonusCoords()
    {
        // The layout is written in pixels of an 800 × 600 screen and converted to fractions below,
        // so edits should stay in pixel units.
        base.InitBonusCoords();

        //- Layout
        pBoxDisplayCoords[0].Init(124.0f, 371.0f);
        // The horizontal spacing in each row equals that row's box art width (79, 87 and 97 px),
        // so boxes sit edge to edge. The front row is lowest, at y 425.
        pBoxDisplayCoords[1].Init(203.0f, 371.0f);
        pBoxDisplayCoords[2].Init(282.0f, 371.0f);
        pBoxDisplayCoords[3].Init(361.0f, 371.0f);
        pBoxDisplayCoords[4].Init(440.0f, 371.0f);
        pBoxDisplayCoords[5].Init(519.0f, 371.0f);
        pBoxDisplayCoords[6].Init(598.0f, 371.0f);
        pBoxDisplayCoords[7].Init(96.0f, 397.0f);
        pBoxDisplayCoords[8].Init(183.0f, 397.0f);
        pBoxDisplayCoords[9].Init(270.0f, 397.0f);
        pBoxDisplayCoords[10].Init(357.0f, 397.0f);
        pBoxDisplayCoords[11].Init(444.0f, 397.0f);
        pBoxDisplayCoords[12].Init(531.0f, 397.0f);
        pBoxDisplayCoords[13].Init(618.0f, 397.0f);
        pBoxDisplayCoords[14].Init(61.0f, 425.0f);
        pBoxDisplayCoords[15].Init(158.0f, 425.0f);
        pBoxDisplayCoords[16].Init(255.0f, 425.0f);
        pBoxDisplayCoords[17].Init(352.0f, 425.0f);
        pBoxDisplayCoords[18].Init(449.0f, 425.0f);
        pBoxDisplayCoords[19].Init(546.0f, 425.0f);
        pBoxDisplayCoords[20].Init(643.0f, 425.0f);

        //- Convert to %'s

        for( int i = 0; i < 21; ++i )
        {            
            // Converted in place. For example, box 0 at (124, 371) px becomes (0.155, about
            // 0.618).
            pBoxDisplayCoords[i].x /= 800;
            pBoxDisplayCoords[i].y /= 600;
        }   

        // Thirty marker spots along the track, one per queen position. x rises steadily from 135
        // to 644 px.
        pQueenMarkerCoords[0].Init(135.0f, 40.0f);
        pQueenMarkerCoords[1].Init(153.0f, 33.0f);
        pQueenMarkerCoords[2].Init(171.0f, 29.0f);
        pQueenMarkerCoords[3].Init(189.0f, 27.0f);
        pQueenMarkerCoords[4].Init(207.0f, 28.0f);
        pQueenMarkerCoords[5].Init(226.0f, 30.0f);
        pQueenMarkerCoords[6].Init(243.0f, 35.0f);
        pQueenMarkerCoords[7].Init(261.0f, 41.0f);
        pQueenMarkerCoords[8].Init(277.0f, 49.0f);
        pQueenMarkerCoords[9].Init(295.0f, 54.0f);
        pQueenMarkerCoords[10].Init(313.0f, 59.0f);
        pQueenMarkerCoords[11].Init(331.0f, 61.0f);
        pQueenMarkerCoords[12].Init(349.0f, 60.0f);
        pQueenMarkerCoords[13].Init(367.0f, 57.0f);
        pQueenMarkerCoords[14].Init(385.0f, 52.0f);
        pQueenMarkerCoords[15].Init(402.0f, 47.0f);
        pQueenMarkerCoords[16].Init(419.0f, 41.0f);
        pQueenMarkerCoords[17].Init(437.0f, 34.0f);
        pQueenMarkerCoords[18].Init(454.0f, 28.0f);
        pQueenMarkerCoords[19].Init(471.0f, 23.0f);
        pQueenMarkerCoords[20].Init(489.0f, 19.0f);
        pQueenMarkerCoords[21].Init(507.0f, 16.0f);
        pQueenMarkerCoords[22].Init(526.0f, 16.0f);
        pQueenMarkerCoords[23].Init(544.0f, 17.0f);
        pQueenMarkerCoords[24].Init(562.0f, 22.0f);
        pQueenMarkerCoords[25].Init(580.0f, 27.0f);
        pQueenMarkerCoords[26].Init(597.0f, 34.0f);
        pQueenMarkerCoords[27].Init(613.0f, 44.0f);
        pQueenMarkerCoords[28].Init(629.0f, 54.0f);
        pQueenMarkerCoords[29].Init(644.0f, 65.0f);
        
        for( int i = 0; i < 30; ++i )
        {
            pQueenMarkerCoords[i].x /= 800;
            pQueenMarkerCoords[i].y /= 600;
        }
        
        // Jars are 191 × 290 px, the same size as the jar art, and start 199 px apart. All four
        // fields are converted to fractions.
        rJamJarRects[0].Init(106, 221, 191, 290 );
        rJamJarRects[1].Init(305, 221, 191, 290 );
        rJamJarRects[2].Init(504, 221, 191, 290 );

        for( int i = 0; i < 3; ++i )
        {
            rJamJarRects[i].x /= 800;
            rJamJarRects[i].y /= 600;
            rJamJarRects[i].w /= 800;
            rJamJarRects[i].h /= 600;
        }
    }

    /// <summary>
    /// Queues bonuses found on the landed reels before pays. Outside free spins it may queue free
    /// spins. Inside free spins it queues at most one of shrink or grow, and shrink wins when both
    /// symbols landed. The jam-the-queen check runs in both cases.
    /// </summary>
    protected override void AddPrePayBonusRoundsToQueue(PhantomArrayList<BonusInformation> pQueue)
    {   
        if( !m_bDoingFreeSpins )
        {
            //- Add Free Spins Trigger

            if( GetTotalNumberOfSymbolsOnReels(ALICE_SYMBOL_FREE_SPINS) >= 3 )
            {
                // Free spins run through the payout task queue, and each free-spin symbol position
                // is highlighted through AddSymbolOfInterest.
                BonusInformation freeSpins = new BonusInformation();

                freeSpins.eTaskType = BonusRoundTasks.FREE_SPINS;
                freeSpins.iUniqueID = ALICE_BONUS_FREE_SPIN;
                freeSpins.m_bUsePayoutTaskQueue = true;

                // Three symbols give 7 spins, exactly four give 15 and exactly five give 30. Any
                // other count of three or more keeps 7.
                int freeSpinCount = 7;

                if( GetTotalNumberOfSymbolsOnReels(ALICE_SYMBOL_FREE_SPINS) == 4 )
                {
                    freeSpinCount = 15;
                }
                else if( GetTotalNumberOfSymbolsOnReels(ALICE_SYMBOL_FREE_SPINS) == 5 )
                {
                    freeSpinCount = 30;
                }

                freeSpins.iFreeSpinCount = freeSpinCount;

                freeSpins.line.winningLineType = WinningLineTypes.SPECIFIC_SYMBOLS;
                freeSpins.line.payboxColor = SlotUtilityFunctions.GetBonusPayboxColor(m_eSlotType);

                //- Configure Wining Line to show what is up

                freeSpins.line.AddWinningSymbol( ALICE_SYMBOL_FREE_SPINS );

                //- Locate Paylines with white dots

                for( int r = 0; r < NUMBER_OF_REELS; ++r )
                {
                    // Rows are scanned 1-based, matching GetReelSymbol.
                    for( int c = 1; c <= SlotUtilityFunctions.GetSlotRowCount(m_eSlotType); ++c )
                    {
                        if( slotReels[r].GetReelSymbol(c) == ALICE_SYMBOL_FREE_SPINS )
                        {
                            freeSpins.line.AddSymbolOfInterest( r, c );
                        }
                    }
                }

                AddBonusToQueue( freeSpins, pQueue );    
            }
        }
        else if( m_iAliceWildSize > 0 && GetNumberOfSymbolsOnReel(4, ALICE_SYMBOL_EAT_ME, false) > 0  )
        {
            //- Add Alice Shrink Bonus

            BonusInformation beShrinkingAlice = new BonusInformation();

            // Shrink needs the wild above size 0 and an Eat Me on reel 4. The HUD stays visible
            // because the reels remain on screen during this bonus.
            beShrinkingAlice.eTaskType = BonusRoundTasks.BONUS;
            
            beShrinkingAlice.iUniqueID = ALICE_BONUS_SHRINKING;
            beShrinkingAlice.bHideHUDItems = false;
            beShrinkingAlice.bNeedsToShowPaylineInfo = false;
            
            beShrinkingAlice.line.winningLineType = WinningLineTypes.SPECIFIC_SYMBOLS;
            beShrinkingAlice.line.payboxColor = SlotUtilityFunctions.GetBonusPayboxColor(m_eSlotType);            

            beShrinkingAlice.line.AddWinningSymbol( ALICE_SYMBOL_EAT_ME );

            for( int r = 0; r < NUMBER_OF_REELS; ++r )
            {
                for( int c = 1; c <= SlotUtilityFunctions.GetSlotRowCount(m_eSlotType); ++c )
                {
                    if( slotReels[r].GetReelSymbol(c) == ALICE_SYMBOL_EAT_ME )
                    {                        
                        beShrinkingAlice.line.AddSymbolOfInterest( r, c );
                    }
                }
            }

            AddBonusToQueue( beShrinkingAlice, pQueue );            
        }
        else if( m_iAliceWildSize < 2 && GetNumberOfSymbolsOnReel(4, ALICE_SYMBOL_DRINK_ME, false) > 0 )
        {
            //- Add Alice Grow Bonus

            BonusInformation beGrowingAlice = new BonusInformation();

            // Grow needs the wild below size 2 and a Drink Me on reel 4. Otherwise it is set up
            // like the shrink entry.
            beGrowingAlice.eTaskType = BonusRoundTasks.BONUS;
            
            beGrowingAlice.iUniqueID = ALICE_BONUS_GROWING;                    
            beGrowingAlice.bHideHUDItems = false;
            beGrowingAlice.bNeedsToShowPaylineInfo = false;

            beGrowingAlice.line.winningLineType = WinningLineTypes.SPECIFIC_SYMBOLS;
            beGrowingAlice.line.payboxColor = SlotUtilityFunctions.GetBonusPayboxColor(m_eSlotType);        

            beGrowingAlice.line.AddWinningSymbol( ALICE_SYMBOL_DRINK_ME );

            for( int r = 0; r < NUMBER_OF_REELS; ++r )
            {
                for( int c = 1; c <= SlotUtilityFunctions.GetSlotRowCount(m_eSlotType); ++c )
                {
                    if( slotReels[r].GetReelSymbol(c) == ALICE_SYMBOL_DRINK_ME )
                    {                        
                        beGrowingAlice.line.AddSymbolOfInterest( r, c );
                    }
                }
            }

            AddBonusToQueue( beGrowingAlice, pQueue ); 
        }
   
        // Three or more bonus symbols anywhere trigger the pick bonus, which hides the HUD and
        // shows its payline info.
        if( GetTotalNumberOfSymbolsOnReels(ALICE_SYMBOL_BONUS) >= 3 )
        {
            //- Add Jam The Queen Bonus

            BonusInformation theQueenBonus = new BonusInformation();

            theQueenBonus.eTaskType = BonusRoundTasks.BONUS;
            theQueenBonus.iUniqueID = ALICE_BONUS_JAM_THE_QUEEN;
            theQueenBonus.bHideHUDItems = true;
            theQueenBonus.bNeedsToShowPaylineInfo = true;

            theQueenBonus.line.winningLineType = WinningLineTypes.SPECIFIC_SYMBOLS;
            theQueenBonus.line.payboxColor = SlotUtilityFunctions.GetBonusPayboxColor(m_eSlotType);

            theQueenBonus.line.AddWinningSymbol( ALICE_SYMBOL_BONUS );

            //- Locate Paylines with white dots

            for( int r = 0; r < NUMBER_OF_REELS; ++r )
            {
                for( int c = 1; c <= SlotUtilityFunctions.GetSlotRowCount(m_eSlotType); ++c )
                {
                    if( slotReels[r].GetReelSymbol(c) == ALICE_SYMBOL_BONUS )
                    {
                        theQueenBonus.line.AddSymbolOfInterest( r, c );
                    }
                }
            }

            AddBonusToQueue( theQueenBonus, pQueue );
        }
    }

    /// <summary>
    /// No bonuses are queued after pays.
    /// </summary>
    protected override void AddPostPayBonusRoundsToQueue(PhantomArrayList<BonusInformation> pQueue)
    {
        //- Nothing to do
    }

    /// <summary>
    /// The wild is switched on after the base has started free spins and switched off after the
    /// base leaves them.
    /// </summary>
    public override void InitFreeSpinsTriggered()
    {
        base.InitFreeSpinsTriggered();      
        ActivateAliceWild();
    }

    public override void TransitionOutOfFreeSpins()
    {
        base.TransitionOutOfFreeSpins();
        TurnOffAliceWild();
    }

    //- Bonus Round Hooks --------------------------------

    public override void InitBonus()
    {   
        // Prepares whichever bonus is current. The pick bonus resets all board state. Grow and
        // shrink play a voice for the size being left and start the overlay animation that
        // UpdateBonus waits on.
        base.InitBonus();

        if( GetCurrentBonusID() == ALICE_BONUS_JAM_THE_QUEEN )
        {             
            // The pick bonus starts by waiting for a pick, with the queen at 0, no box selected or
            // hovered, and boxes at the middle size 1.
            m_eSubGameState = AliceStates.BONUS_WAITING_FOR_INPUT;            

            totalBonusCreditsWon = 0;            

            m_bInAJam = false;
            m_iSelectedBox = -1;    
            m_iCurrentBoxSize = 1;
            m_iCurrentBoxMO = -1;
            
            m_iQueenPosition = 0;
            m_iTargetQueenPosition = m_iQueenPosition;
            
            m_bPlayedTheQueenIsCloseSFX = false;

            m_iBoxParticleAnimFrame = 0;
            m_dwBoxParticleUpdateTime = PhantomUtil.PhantomGetTimeMS();            
            // The size-change flags are reset so the change sequence starts clean the first time a
            // Drink Me or Eat Me box resolves.
            m_bMovingPrizeToCenter = true; 
            m_bFadingPrizeOut = false;
            m_bSlidingUpWording = false;

            // These values are rewritten at each bonus start. The index is the queen position, and
            // the last value, 526, is the full bar width.
            m_iQueenProgressXLimits[0] = 18;
            m_iQueenProgressXLimits[1] = 35;
            m_iQueenProgressXLimits[2] = 53;
            m_iQueenProgressXLimits[3] = 71;
            m_iQueenProgressXLimits[4] = 89;
            m_iQueenProgressXLimits[5] = 107;
            m_iQueenProgressXLimits[6] = 125;
            m_iQueenProgressXLimits[7] = 142;
            m_iQueenProgressXLimits[8] = 159;
            m_iQueenProgressXLimits[9] = 177;
            m_iQueenProgressXLimits[10] = 195;
            m_iQueenProgressXLimits[11] = 213;
            m_iQueenProgressXLimits[12] = 231;
            m_iQueenProgressXLimits[13] = 249;
            m_iQueenProgressXLimits[14] = 267;
            m_iQueenProgressXLimits[15] = 284;
            m_iQueenProgressXLimits[16] = 301;
            m_iQueenProgressXLimits[17] = 318;
            m_iQueenProgressXLimits[18] = 336;
            m_iQueenProgressXLimits[19] = 354;
            m_iQueenProgressXLimits[20] = 372;
            m_iQueenProgressXLimits[21] = 390;
            m_iQueenProgressXLimits[22] = 408;
            m_iQueenProgressXLimits[23] = 426;
            m_iQueenProgressXLimits[24] = 444;
            m_iQueenProgressXLimits[25] = 462;
            m_iQueenProgressXLimits[26] = 478;
            m_iQueenProgressXLimits[27] = 494;
            m_iQueenProgressXLimits[28] = 510;
            m_iQueenProgressXLimits[29] = 526;            
        
            m_fBoxSizeModifiers[0] = 0.5f;
            m_fBoxSizeModifiers[1] = 1.0f;
            m_fBoxSizeModifiers[2] = 2.0f;
            
            // Deals new prizes, advances and types to all 21 boxes and clears their picked flags.
            SetupBonusBoxPrizes();

            this.m_bPointerFloatingUp = true;
            this.fPointerYOffset = 0.0f;
            this.dwLastPointerUpdateTime = PhantomUtil.PhantomGetTimeMS();

            // Jars are dealt here and again on each arrival at the jam screen.
            SetupJamJarPrizes();

            // Bonus music fades in at the start of the pick bonus. It is faded out again when the
            // payout popup is closed.
            bonusMusic.SetFadeIn(1000);            
        }
        else if( GetCurrentBonusID() == ALICE_BONUS_GROWING )
        {            
            m_eSubGameState = AliceStates.IN_GAME_GROWING_ALICE;

            // The voice depends on the size before growing: size 0 uses clip 0 and size 1 uses
            // clip 1. At size 2 nothing plays and AliceWildGrow changes nothing.
            if( m_iAliceWildSize == 0 )
            {
                pSample_AliceGrow[0].Play();
            }
            else if( m_iAliceWildSize == 1 )
            {
                pSample_AliceGrow[1].Play();
            }
            else
            {
            }

            pSample_BonusGrow[UnityEngine.Random.Range(0, 2)].Play();

            // Queues the grow animation and move. UpdateBonus ends this bonus when the overlay has
            // finished them.
            AliceWildGrow();
        }
        else if( GetCurrentBonusID() == ALICE_BONUS_SHRINKING )
        {            
            // The shrink voice mirrors growing: none from size 0, clip 0 from size 1 and clip 1
            // from size 2.
            m_eSubGameState = AliceStates.IN_GAME_SHRINKING_ALICE;

            if( m_iAliceWildSize == 0 )
            {
            }
            else if( m_iAliceWildSize == 1 )
            {
                pSample_AliceShrink[0].Play();
            }
            else
            {
                pSample_AliceShrink[1].Play();
            }

            pSample_BonusShrink[UnityEngine.Random.Range(0, 2)].Play();

            AliceWildShrink();
        }       
    }

    /// <summary>
    /// Runs the per-frame logic of the active bonus. For the pick bonus it updates the pointer bob
    /// and then takes one step of the state machine. For grow and shrink it only waits for the
    /// overlay.
    /// </summary>
    public override void UpdateBonus()
    {
        base.UpdateBonus();

        PhantomPoint mouseCoords = PhantomUtil.GetCurrentMouseCoord();
        PhantomRect boxArea = new PhantomRect();
        float dwTimeDiff;

        if( GetCurrentBonusID() == ALICE_BONUS_JAM_THE_QUEEN )
        {
            // The bob moves 30 units per second, updated at most every 15 ms, and it flips
            // direction at ±5 where it is clamped. One sweep from -5 to +5 takes about 333 ms.
            if ( this.m_bPointerFloatingUp )
            {
                dwTimeDiff = PhantomUtil.PhantomGetTimeMS() - this.dwLastPointerUpdateTime;
                if ( dwTimeDiff >= 15.0f )
                {
                    this.fPointerYOffset -= ((dwTimeDiff / 1000.0f)*30);
                    if ( (int)this.fPointerYOffset <= -5 )
                    {
                        this.fPointerYOffset = -5.0f;
                        this.m_bPointerFloatingUp = false;
                    }
                    this.dwLastPointerUpdateTime = PhantomUtil.PhantomGetTimeMS();
                }
            }
            else
            {
                dwTimeDiff = PhantomUtil.PhantomGetTimeMS() - this.dwLastPointerUpdateTime;
                if ( dwTimeDiff >= 15.0f )
                {
                    this.fPointerYOffset += ((dwTimeDiff / 1000.0f)*30);
                    if ( (int)this.fPointerYOffset >= 5 )
                    {
                        this.m_bPointerFloatingUp = true;
                        this.fPointerYOffset = 5.0f;
                    }
                    this.dwLastPointerUpdateTime = PhantomUtil.PhantomGetTimeMS();
                }
            }

            switch( m_eSubGameState )
            {            
                // This state only tracks hovering. Clicks are handled in HandleBonusInput.
                case AliceStates.BONUS_WAITING_FOR_INPUT:
                    bool hasFoundOverBox = false;
                    int prevMO = m_iCurrentBoxMO;

                    // Scans from box 20 down, so front-row boxes, which are drawn last and on top,
                    // win where rows overlap. Boxes already picked are skipped.
                    for( int i = 20; i >= 0 && hasFoundOverBox == false; --i)
                    {
                        // Form Box Rectangles

                        if( m_bHasBoxBeenSelected[i] == false )
                        {
                            // The hover rectangle scales with the box size. At size 0 it is 37 ×
                            // 40 px, offset (25, 43) from the anchor. At size 1 it is 61 × 59 px,
                            // offset (9, 18). At size 2 it is 97 × 109 px at the anchor itself.
                            if( m_iCurrentBoxSize == 0 )
                            {
                                boxArea.Init( pBoxDisplayCoords[i].x + 0.03125f, pBoxDisplayCoords[i].y + 0.071666665f, 0.04625f, 0.06666667f);
                            }
                            else if( m_iCurrentBoxSize == 1 )
                            {
                                boxArea.Init( pBoxDisplayCoords[i].x + 0.011250f, pBoxDisplayCoords[i].y + 0.030f, 0.07625f, 0.09833334f);
                            }
                            else
                            {
                                boxArea.Init( pBoxDisplayCoords[i].x, pBoxDisplayCoords[i].y, 0.12125f, 0.18166667f);
                            }

                            if( boxArea.Contains(mouseCoords) )
                            {
                                hasFoundOverBox = true;
                                m_iCurrentBoxMO = i;
                            }
                        }
                    }

                    if( hasFoundOverBox )
                    {
                        // The hover sound plays only when the hovered box changes.
                        if( prevMO != m_iCurrentBoxMO )
                        {
                            pSample_BonusMouseOver.Play();
                        }
                    }
                    else 
                    {
                        if( m_iSelectedBox == -1 )
                        {
                            m_iCurrentBoxMO = -1;
                        }
                    }
                break;

                case AliceStates.BONUS_ANIMATING_SELECTED_BOX:
                    // The reveal runs on its own timer, advancing one frame every 67 ms.
                    if( (PhantomUtil.PhantomGetTimeMS() - m_dwBoxParticleUpdateTime) > 67.0f )
                    {
                        // At frame 20 a win voice plays for a credit box worth at least three
                        // times the total bet (375 at a 125 bet). It does not play if the pick
                        // will carry the queen to 29, where the queen-approach voice plays
                        // instead.
                        if( m_iBoxParticleAnimFrame == 20 && m_iBoxPrizeTypes[m_iSelectedBox] == ALICE_BONUS_PRIZE_CREDITS && Mathf.Min(Mathf.Max(0, m_iQueenPosition+m_iBoxQueenAdvancementValues[m_iSelectedBox]), 29) < 29 && m_iBoxPrizeValues[m_iSelectedBox] >= 3*(m_iPaylinesBetCount*m_iBetPerLine))
                        {
                            pSample_BonusAliceWin[UnityEngine.Random.Range(0, 5)].Play();
                        }

                        // After frame 30, about 31 × 67 ms ≈ 2.1 s, the pick is resolved: the
                        // state moves on, the queen target is set and the credits are added.
                        if( ((++m_iBoxParticleAnimFrame) > 30) )
                        {
                            m_iBoxParticleAnimFrame = 0;

                            m_eSubGameState = AliceStates.BONUS_ADVANCING_QUEEN_MARKER;
                            m_bShowingQueenAdvancement = false;

                            // Drink Me and Eat Me boxes stay unmarked so their icon keeps drawing
                            // through the queen step. They are marked picked later in the
                            // advancing or size-change steps.
                            if( m_iBoxPrizeTypes[m_iSelectedBox] == ALICE_BONUS_PRIZE_DRINK_ME || m_iBoxPrizeTypes[m_iSelectedBox] == ALICE_BONUS_PRIZE_EAT_ME )
                            {
                                //- DO NOT DISABLE IF SHRINK OR GROW PRIZE 
                            }
                            else
                            {
                                m_bHasBoxBeenSelected[m_iSelectedBox] = true;                                
                            }

                            // The target is clamped to 0..29. For example, a queen at 26 with an
                            // advance of 5 gives 31, clamped to 29, which opens the jam screen.
                            m_iTargetQueenPosition = Mathf.Min(Mathf.Max(0, m_iQueenPosition+m_iBoxQueenAdvancementValues[m_iSelectedBox]), 29);

                            // Every box type pays, scaled by the current size and truncated to
                            // int. For example, a 250-credit box at size 0 adds 125.
                            totalBonusCreditsWon += (int)(m_iBoxPrizeValues[m_iSelectedBox]*m_fBoxSizeModifiers[m_iCurrentBoxSize]);

                            // Restarts the shared timer for the queen steps.
                            lastUpdateTime = PhantomUtil.PhantomGetTimeMS();
                        }

                        m_dwBoxParticleUpdateTime = PhantomUtil.PhantomGetTimeMS();
                    }
                break;

                // Three timed phases: the icon slides to the centre over 500 ms, then it fades out
                // while the increase or decrease wording fades in over 1500 ms, then the wording
                // slides up over 1020 ms.
                case AliceStates.BONUS_SHOWING_PRIZES_CHANGE_SIZE:
                    if( m_bMovingPrizeToCenter )
                    {
                        dwTimeDiff = PhantomUtil.PhantomGetTimeMS() - lastUpdateTime;

                        if( dwTimeDiff >= 500.0f )
                        {
                            m_bMovingPrizeToCenter = false;
                            m_bFadingPrizeOut = true;
                            lastUpdateTime = PhantomUtil.PhantomGetTimeMS();
                        }
                    }
                    else if( m_bFadingPrizeOut )
                    {                        
                        dwTimeDiff = PhantomUtil.PhantomGetTimeMS() - lastUpdateTime;

                        if( dwTimeDiff >= 1500.0f )
                        {
                            // The size changes at the end of the fade phase and is clamped to
                            // 0..2. The sound plays only when the size actually moves.
                            if( m_iBoxPrizeTypes[m_iSelectedBox] == ALICE_BONUS_PRIZE_EAT_ME )
                            {
                                if( m_iCurrentBoxSize > 0 )
                                {
                                    pSample_BonusPrizesShrink.Play();
                                }

                                if( --m_iCurrentBoxSize < 0)
                                {
                                    m_iCurrentBoxSize = 0;
                                }
                            }
                            else if( m_iBoxPrizeTypes[m_iSelectedBox] == ALICE_BONUS_PRIZE_DRINK_ME )
                            {
                                if( m_iCurrentBoxSize < 2 )
                                {
                                    pSample_BonusPrizesGrow.Play();
                                }

                                if( ++m_iCurrentBoxSize > 2)
                                {
                                    m_iCurrentBoxSize = 2;
                                }
                            }

                            m_bFadingPrizeOut = false;
                            m_bSlidingUpWording = true;
                            lastUpdateTime = PhantomUtil.PhantomGetTimeMS();
                        }
                    }
                    else if( m_bSlidingUpWording )
                    {
                        dwTimeDiff = PhantomUtil.PhantomGetTimeMS() - lastUpdateTime;                        

                        if( dwTimeDiff >= 1020.0f )
                        {
                            // Only at this point is a Drink Me or Eat Me box marked picked, and
                            // the board returns to waiting with no selection.
                            m_bHasBoxBeenSelected[m_iSelectedBox] = true;
                            m_bSlidingUpWording = false;
                            m_bFadingPrizeOut = false;
                            m_bMovingPrizeToCenter = false;

                            m_eSubGameState = AliceStates.BONUS_WAITING_FOR_INPUT;

                            m_iSelectedBox = -1;
                            m_iCurrentBoxMO = -1;
                        }
                    }
                break;

                case AliceStates.BONUS_ADVANCING_QUEEN_MARKER:
                    //- when showing queen advancement
                    if( m_bShowingQueenAdvancement )
                    {                        
                        // Holds the landed marker for 1 s before choosing the next step.
                        if( (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime) > 1000.0f )
                        {                            
                            m_bShowingQueenAdvancement = false;

                            //- if at the end of the journey
                            if( m_iQueenPosition == 29 )
                            {
                                // At the end of the track the first queen background fades in over
                                // 500 ms and a queen-approach voice plays.
                                m_eSubGameState = AliceStates.BONUS_FADING_TO_QUEEN_BACKGROUND;                                                            
                                bonusQueenBackgroundSprite.SetFadeLevel(0.0f);
                                bonusQueenBackgroundSprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.0f, 1.0f, 500.0f);

                                pSample_BonusQueenApproaches[UnityEngine.Random.Range(0, 3)].Play();

                                lastUpdateTime = PhantomUtil.PhantomGetTimeMS();
                            }
                            else if( (m_iBoxPrizeTypes[m_iSelectedBox] == ALICE_BONUS_PRIZE_EAT_ME && m_iCurrentBoxSize > 0)
                                     || (m_iBoxPrizeTypes[m_iSelectedBox] == ALICE_BONUS_PRIZE_DRINK_ME && m_iCurrentBoxSize < 2) )
                            {
                                // DO NOT PLAY IF DOING AN ALICE WIN
                                if( !pSample_BonusAliceWin[0].IsPlaying(0) && !pSample_BonusAliceWin[1].IsPlaying(0) && !pSample_BonusAliceWin[2].IsPlaying(0) && !pSample_BonusAliceWin[3].IsPlaying(0) && !pSample_BonusAliceWin[4].IsPlaying(0))
                                {
                                    // Eat Me plays a losing line and Drink Me a winning one.
                                    // Neither plays while one of the first five win clips from the
                                    // reveal is still sounding.
                                    if( m_iBoxPrizeTypes[m_iSelectedBox] == ALICE_BONUS_PRIZE_EAT_ME )
                                    {
                                        pSample_BonusAliceLose[UnityEngine.Random.Range(0, 8)].Play();
                                    }
                                    else if( m_iBoxPrizeTypes[m_iSelectedBox] == ALICE_BONUS_PRIZE_DRINK_ME )
                                    {
                                        pSample_BonusAliceWin[UnityEngine.Random.Range(0, 8)].Play();
                                    }
                                }

                                // Starts the slide, fade and slide sequence only when the size can
                                // actually change. An Eat Me at size 0 or a Drink Me at size 2
                                // falls to the else branch and behaves like a plain credit box.
                                m_eSubGameState = AliceStates.BONUS_SHOWING_PRIZES_CHANGE_SIZE;

                                m_bMovingPrizeToCenter = true; 
                                m_bFadingPrizeOut = false;
                                m_bSlidingUpWording = false;

                                lastUpdateTime = PhantomUtil.PhantomGetTimeMS();
                            }
                            //- if only to finish tranfering the number of box selections to credits
                            else
                            {
                                // Credit boxes were already marked during the reveal. This marks a
                                // size box whose size could not change.
                                if( m_bHasBoxBeenSelected[m_iSelectedBox] == false )
                                {
                                    m_bHasBoxBeenSelected[m_iSelectedBox] = true;
                                }

                                m_eSubGameState = AliceStates.BONUS_WAITING_FOR_INPUT;

                                m_iSelectedBox = -1;
                                m_iCurrentBoxMO = -1;                                
                            }
                        }
                    }
                    //- when moving the queen
                    else
                    {
                        // The marker advances one slot every 250 ms with a step sound, so an
                        // advance of 3 takes about 750 ms.
                        if( (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime) > 250.0f )
                        {
                            pSample_BonusQueenMove.Play();
                                                        
                            // The pre-increment compares the new slot with the target. The target
                            // is above the starting slot whenever the queen starts below 29,
                            // because advances run from 1 to 5.
                            if( ++m_iQueenPosition == m_iTargetQueenPosition )
                            {
                                m_iQueenPosition = m_iTargetQueenPosition;
                                m_bShowingQueenAdvancement = true;

                                if( !pSample_BonusAliceWin[0].IsPlaying(0) && !pSample_BonusAliceWin[1].IsPlaying(0) && !pSample_BonusAliceWin[2].IsPlaying(0) && !pSample_BonusAliceWin[3].IsPlaying(0) && !pSample_BonusAliceWin[4].IsPlaying(0) )
                                {
                                    if( (m_iBoxPrizeTypes[m_iSelectedBox] == ALICE_BONUS_PRIZE_EAT_ME && m_iCurrentBoxSize > 0)
                                        || (m_iBoxPrizeTypes[m_iSelectedBox] == ALICE_BONUS_PRIZE_DRINK_ME && m_iCurrentBoxSize < 2) )
                                    {                                        
                                    }
                                    else if( m_bPlayedTheQueenIsCloseSFX == false && m_iQueenPosition >= 20 && m_iQueenPosition != 29 )
                                    {
                                        // The queen-close voice plays once per board when the
                                        // marker stops between 20 and 28 after a credit pick or a
                                        // size box that cannot change.
                                        m_bPlayedTheQueenIsCloseSFX = true;
                                        pSample_BonusQueenApproaches[UnityEngine.Random.Range(0, 3)].Play();
                                    }
                                }
                            }  

                            lastUpdateTime = PhantomUtil.PhantomGetTimeMS();
                        }
                    }
                break;

                // Waits for the fade queued on entry to finish. The sprite's own fade level
                // decides when this state ends.
                case AliceStates.BONUS_FADING_TO_QUEEN_BACKGROUND:
                    dwTimeDiff = PhantomUtil.PhantomGetTimeMS() - lastUpdateTime;
                    int fadeAmount = (int)Mathf.Min(Mathf.Max(0, dwTimeDiff/7.0f), 255);                               

                    if( bonusQueenBackgroundSprite.GetFadeLevel() == 1.0f )
                    {
                        m_eSubGameState = AliceStates.BONUS_FADING_TO_JAM_BACKGROUND;
                        bonusQueenBackground2Sprite.SetFadeLevel(0.0f);
                        bonusQueenBackground2Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.0f, 1.0f, 500.0f);
                        lastUpdateTime = PhantomUtil.PhantomGetTimeMS();
                    }
                break;

                case AliceStates.BONUS_FADING_TO_JAM_BACKGROUND:
                    dwTimeDiff = PhantomUtil.PhantomGetTimeMS() - lastUpdateTime;
                    fadeAmount = (int)Mathf.Min(Mathf.Max(0, dwTimeDiff/7.0f), 255);                

                    if( bonusQueenBackground2Sprite.GetFadeLevel() == 1.0f )
                    {
                        // The jam screen opens, and the jars are dealt again so each visit gets a
                        // new order.
                        m_eSubGameState = AliceStates.BONUS_WAITING_FOR_JAM_SELECTION;                

                        //- Only Used For Drawing
                        m_bInAJam = true;

                        SetupJamJarPrizes();
                    }
                break;

                // Jar hovering works like box hovering, but it tests the jars left to right and
                // any miss clears the hover.
                case AliceStates.BONUS_WAITING_FOR_JAM_SELECTION:
                    hasFoundOverBox = false;
                    prevMO = m_iCurrentBoxMO;

                    for( int i = 0; hasFoundOverBox == false && i < 3; ++i )
                    {
                        if( rJamJarRects[i].Contains(mouseCoords) )
                        {
                            m_iCurrentBoxMO = i;
                            hasFoundOverBox = true;
                        }
                    }

                    if( hasFoundOverBox )
                    {
                        if( prevMO != m_iCurrentBoxMO )
                        {
                            pSample_BonusMouseOver.Play();
                        }
                    }
                    else
                    {
                        m_iCurrentBoxMO = -1;
                    }

                break;

                // The reveal lasts 1020 ms (255 × 4). A credit jar adds its prize once, at the
                // moment the reveal completes.
                case AliceStates.BONUS_REVEALING_SELECTED_JAM:
                    dwTimeDiff = (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime);
                    fadeAmount = (int)Mathf.Min(Mathf.Max(0, dwTimeDiff/4.0f), 255 );                

                    if( fadeAmount == 255 )
                    {
                        m_eSubGameState = AliceStates.BONUS_SHOWING_UNSELECTED_JAMS;                                           

                        if( m_iJamJarPrizeTypes[m_iSelectedJamJar] == ALICE_JAM_PRIZE_CREDITS )
                        {
                            totalBonusCreditsWon += (ALICE_JAM_CREDITS_PRIZE_MULTIPLIER*(m_iPaylinesBetCount*m_iBetPerLine));
                        }                        

                        lastUpdateTime = PhantomUtil.PhantomGetTimeMS();
                    }
                break;

                // Unpicked jars fade to their gray look over the same 1020 ms, and the result is
                // held until 2 s have passed.
                case AliceStates.BONUS_SHOWING_UNSELECTED_JAMS:
                    dwTimeDiff = (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime);
                    fadeAmount = (int)Mathf.Min(Mathf.Max(0, dwTimeDiff/4.0f), 255);                

                    if( fadeAmount == 255 && dwTimeDiff >= 2000.0f )
                    {
                        // Credit and bonus-over jars end the bonus: music stops and a
                        // congratulation voice plays over the payout popup, which waits for a
                        // click.
                        if( m_iJamJarPrizeTypes[m_iSelectedJamJar] == ALICE_JAM_PRIZE_GAME_OVER ||
                            m_iJamJarPrizeTypes[m_iSelectedJamJar] == ALICE_JAM_PRIZE_CREDITS )
                        {                    
                            m_eSubGameState = AliceStates.BONUS_SHOWING_TOTAL_CREDITS_WON;                            

                            bonusMusic.Stop();     
                            pSample_BonusCongrats[UnityEngine.Random.Range(0, 3)].Play();                        
                                                    
                            lastUpdateTime = PhantomUtil.PhantomGetTimeMS();
                        }
                        else if( m_iJamJarPrizeTypes[m_iSelectedJamJar] == ALICE_JAM_PRIZE_JAM_QUEEN )
                        {
                            // Jam-the-queen returns to the boxes. The queen steps back 2 to 8
                            // slots, drawn from a 14-entry table weighted toward 3 to 5, and a new
                            // board is dealt. From 29 the queen lands on 21 to 27.
                            m_eSubGameState = AliceStates.BONUS_FADING_BACK_TO_TEA_PARTY;                        
                            // The jam background fades out over 500 ms while the first queen
                            // background is cleared to transparent.
                            bonusQueenBackgroundSprite.SetFadeLevel(0.0f);                                        
                            bonusQueenBackground2Sprite.SetFadeLevel(1.0f);
                            bonusQueenBackground2Sprite.QueueFade(PhantomUtil.PhantomGetTimeMS(), 1.0f, 0.0f, 500.0f);                            
                            lastUpdateTime = PhantomUtil.PhantomGetTimeMS();

                            m_bInAJam = false;

                            int[] queenStepBackPossibilities = new int[14];
                            queenStepBackPossibilities[0] = 2;
                            queenStepBackPossibilities[1] = 2;
                            queenStepBackPossibilities[2] = 3;
                            queenStepBackPossibilities[3] = 3;
                            queenStepBackPossibilities[4] = 3;
                            queenStepBackPossibilities[5] = 4;
                            queenStepBackPossibilities[6] = 4;
                            queenStepBackPossibilities[7] = 4;
                            queenStepBackPossibilities[8] = 5;
                            queenStepBackPossibilities[9] = 5;
                            queenStepBackPossibilities[10] = 5;
                            queenStepBackPossibilities[11] = 6;
                            queenStepBackPossibilities[12] = 7;
                            queenStepBackPossibilities[13] = 8;

                            m_iQueenPosition -= queenStepBackPossibilities[UnityEngine.Random.Range(0, 14)];
                            m_iSelectedBox = -1;
                            // Dealing a new board also clears the queen-close flag, so that voice
                            // can play again on the way back up.
                            SetupBonusBoxPrizes();
                        }
                    }
                break;

                // Nothing is done in this state.
                case AliceStates.BONUS_MOVING_BACK_QUEEN_MARKER:
                break;

                // The fade back takes about 1785 ms (255 × 7), after which the board waits for a
                // pick.
                case AliceStates.BONUS_FADING_BACK_TO_TEA_PARTY:

                    dwTimeDiff = PhantomUtil.PhantomGetTimeMS() - lastUpdateTime;
                    fadeAmount = (int)Mathf.Min(Mathf.Max(0, dwTimeDiff/7.0f), 255);                

                    if( fadeAmount == 255 )
                    {
                        m_eSubGameState = AliceStates.BONUS_WAITING_FOR_INPUT;
                        m_iSelectedBox = -1;
                        m_iCurrentBoxMO = -1;
                    }
                break;

                case AliceStates.BONUS_SHOWING_TOTAL_CREDITS_WON:
                    //- Hold screen until hit
                break;
            }            
        }
        else if( GetCurrentBonusID() == ALICE_BONUS_GROWING )
        {
            // Grow and shrink end once the overlay's queued actions finish. The sub-state returns
            // to its initial value and the base carries on with the payout.
            if( pSpriteAliceWildOverlay.ActionsComplete() )
            {
                m_eSubGameState = AliceStates.INITIAL_STATE;
                CheckPayoutStatus();
            }
        }
        else if( GetCurrentBonusID() == ALICE_BONUS_SHRINKING )
        {
            if( pSpriteAliceWildOverlay.ActionsComplete() )
            {
                m_eSubGameState = AliceStates.INITIAL_STATE;
                CheckPayoutStatus();
            }
        }
    }
    
    public override string GetTriggeredBonusText()
    {
        return base.GetTriggeredBonusText();
    }

    /// <summary>
    /// Reports every spin as paid.
    /// </summary>
    public override bool PaidForSpin()
    {                       
        return true;
    }

    /// <summary>
    /// During free spins, each reset of the per-spin state moves the wild to a new random cell. In
    /// the main game the wild is left alone.
    /// </summary>
    public override void ResetSpinBasedVariables()
    {
        base.ResetSpinBasedVariables();

        if( m_bDoingFreeSpins )
        {
            MoveAliceWild();
        }
    }

    public override void RenderDashboardInformationText()
    {
        base.RenderDashboardInformationText();
    }

    /// <summary>
    /// Draws the active bonus each frame. The pick bonus has three layouts: the jam screen when
    /// m_bInAJam is set, the crossfade into it, and the tea-party board with its overlays. Grow and
    /// shrink redraw the normal reel screen layer by layer so the overlay animation shows over the
    /// reels.
    /// </summary>
    public override void RenderBonusRound()
    {
        base.RenderBonusRound();

        float dwTimeDelta;
        float fadeAmount;
        PhantomPoint mouseCoords = PhantomUtil.GetCurrentMouseCoord();
        PhantomRect boxArea = new PhantomRect();
        int i;
        float fBoxMOXOffset,fBoxMOYOffset;
        int currentBoxType,j;

        // Pointer nudges in pixels. x depends on the row art (front 0, middle -5, back -10), and y
        // depends on the box size (30 px lower at size 0).
        int[] xOffsets = new int[3];
        xOffsets[0] = 0;
        xOffsets[1] = -5;
        xOffsets[2] = -10;

        int[] yOffsets = new int[3];
        yOffsets[0] = 30;
        yOffsets[1] = 0;
        yOffsets[2] = 0;

        if( GetCurrentBonusID() == ALICE_BONUS_JAM_THE_QUEEN )
        {            
            if( m_bInAJam )
            {
                bonusQueenBackground2Texture.DrawMid(0.5f, 0.5f);
                
                for( j = 0; j < 3; ++j )
                {
                    // Draw Box Above
                
                    if( m_eSubGameState == AliceStates.BONUS_WAITING_FOR_JAM_SELECTION && rJamJarRects[j].Contains(mouseCoords) )
                    {                  
                        // The hovered jar shows its highlighted look. The hover test is repeated
                        // here from the mouse position rather than read from m_iCurrentBoxMO.
                        bonusJamJarsSprite[j,ALICE_BONUS_JAM_MO].Draw();
                    }
                    else if( m_eSubGameState == AliceStates.BONUS_REVEALING_SELECTED_JAM && j == m_iSelectedJamJar )
                    {
                        dwTimeDelta = (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime);
                        fadeAmount = Mathf.Min(Mathf.Max(0, dwTimeDelta/4.0f), 255);
                
                        // The picked jar cross-fades from highlighted to its outcome look over
                        // 1020 ms, the same rate at which UpdateBonus ends the reveal.
                        bonusJamJarsSprite[j,ALICE_BONUS_JAM_MO].SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                        bonusJamJarsSprite[j,ALICE_BONUS_JAM_MO].Draw();

                        if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_CREDITS )
                        {
                            bonusJamJarsSprite[j,ALICE_BONUS_JAM_BLANK].SetFadeLevel( fadeAmount/255.0f );
                            bonusJamJarsSprite[j,ALICE_BONUS_JAM_BLANK].Draw();

                            // The credit value, 5 × total bet, is recomputed each frame rather
                            // than stored.
                            pTextJamJarPrizeValues[j,1].SetText((ALICE_JAM_CREDITS_PRIZE_MULTIPLIER*(m_iPaylinesBetCount*m_iBetPerLine)).ToString());
                            pTextJamJarPrizeValues[j,1].SetFadeLevel( fadeAmount/255.0f );
                            pTextJamJarPrizeValues[j,1].Update();
                            pTextJamJarPrizeValues[j,1].Draw();                            
                        }
                        else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_GAME_OVER )
                        {
                            bonusJamJarsSprite[j,ALICE_BONUS_JAM_BONUS_OVER].SetFadeLevel( fadeAmount/255.0f );
                            bonusJamJarsSprite[j,ALICE_BONUS_JAM_BONUS_OVER].Draw();
                        }
                        else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_JAM_QUEEN )
                        {
                            bonusJamJarsSprite[j,ALICE_BONUS_JAM_JAM_QUEEN].SetFadeLevel( fadeAmount/255.0f );
                            bonusJamJarsSprite[j,ALICE_BONUS_JAM_JAM_QUEEN].Draw();
                        }
                    }
                    else if( m_eSubGameState == AliceStates.BONUS_SHOWING_UNSELECTED_JAMS )
                    {
                        // The picked jar keeps its outcome. Other jars fade from plain to a gray
                        // look of their own outcome.
                        dwTimeDelta = (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime);
                        fadeAmount = Mathf.Min(Mathf.Max(0, dwTimeDelta/4.0f), 255);
                
                        if( j == m_iSelectedJamJar )
                        {
                            if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_CREDITS )
                            {
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_BLANK].SetFadeLevel(1.0f);
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_BLANK].Draw();

                                pTextJamJarPrizeValues[j,1].SetText((ALICE_JAM_CREDITS_PRIZE_MULTIPLIER*(m_iPaylinesBetCount*m_iBetPerLine)).ToString());
                                pTextJamJarPrizeValues[j,1].SetFadeLevel( 1.0f );
                                pTextJamJarPrizeValues[j,1].Update();
                                pTextJamJarPrizeValues[j,1].Draw();                            
                            }
                            else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_GAME_OVER )
                            {
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_BONUS_OVER].SetFadeLevel( fadeAmount/255.0f );
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_BONUS_OVER].Draw();
                            }
                            else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_JAM_QUEEN )
                            {
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_JAM_QUEEN].SetFadeLevel( fadeAmount/255.0f );
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_JAM_QUEEN].Draw();
                            }
                        }
                        else
                        {
                            bonusJamJarsSprite[j,ALICE_BONUS_JAM_NORMAL].SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                            bonusJamJarsSprite[j,ALICE_BONUS_JAM_NORMAL].Draw();

                            if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_CREDITS )
                            {
                                bonusGrayJamJarsTexture[1].DrawMid(rJamJarRects[j].Center());

                                pTextJamJarPrizeValues[j,0].SetText((ALICE_JAM_CREDITS_PRIZE_MULTIPLIER*(m_iPaylinesBetCount*m_iBetPerLine)).ToString());
                                pTextJamJarPrizeValues[j,0].SetFadeLevel( fadeAmount/255.0f );
                                pTextJamJarPrizeValues[j,0].Update();
                                pTextJamJarPrizeValues[j,0].Draw();  
                            }
                            else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_GAME_OVER )
                            {
                                bonusGrayJamJarsTexture[0].DrawMid(rJamJarRects[j].Center());
                            }
                            else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_JAM_QUEEN )
                            {
                                bonusGrayJamJarsTexture[2].DrawMid(rJamJarRects[j].Center());
                            }
                        }                                        
                    }
                    else if( m_eSubGameState == AliceStates.BONUS_SHOWING_TOTAL_CREDITS_WON )
                    {
                        // The final screen shows every jar fully revealed, with no fades.
                        if( j == m_iSelectedJamJar )
                        {
                            if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_CREDITS )
                            {
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_BLANK].SetFadeLevel(1.0f);
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_BLANK].Draw();

                                pTextJamJarPrizeValues[j,1].SetText((ALICE_JAM_CREDITS_PRIZE_MULTIPLIER*(m_iPaylinesBetCount*m_iBetPerLine)).ToString());
                                pTextJamJarPrizeValues[j,1].SetFadeLevel( 1.0f );
                                pTextJamJarPrizeValues[j,1].Update();
                                pTextJamJarPrizeValues[j,1].Draw();                            
                            }
                            else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_GAME_OVER )
                            {
                                bonusJamJarsTexture[ALICE_BONUS_JAM_BONUS_OVER].DrawMid(rJamJarRects[j].Center());
                            }
                            else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_JAM_QUEEN )
                            {
                                bonusJamJarsTexture[ALICE_BONUS_JAM_JAM_QUEEN].DrawMid(rJamJarRects[j].Center());
                            }
                        }
                        else
                        {
                            bonusJamJarsSprite[j,ALICE_BONUS_JAM_NORMAL].SetFadeLevel(1.0f);
                            bonusJamJarsSprite[j,ALICE_BONUS_JAM_NORMAL].Draw();

                            if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_CREDITS )
                            {
                                bonusGrayJamJarsTexture[1].DrawMid(rJamJarRects[j].Center());

                                pTextJamJarPrizeValues[j,0].SetText((ALICE_JAM_CREDITS_PRIZE_MULTIPLIER*(m_iPaylinesBetCount*m_iBetPerLine)).ToString());
                                pTextJamJarPrizeValues[j,0].SetFadeLevel( 1.0f );
                                pTextJamJarPrizeValues[j,0].Update();
                                pTextJamJarPrizeValues[j,0].Draw();  
                            }
                            else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_GAME_OVER )
                            {
                                bonusGrayJamJarsTexture[0].DrawMid(rJamJarRects[j].Center());
                            }
                            else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_JAM_QUEEN )
                            {
                                bonusGrayJamJarsTexture[2].DrawMid(rJamJarRects[j].Center());
                            }
                        }
                    }
                    else
                    {
                        // Any other state draws plain jars.
                        bonusJamJarsTexture[ALICE_BONUS_JAM_NORMAL].DrawMid(rJamJarRects[j].Center());
                    }
                     
                }

                pTextBonusGameTotalBonus.SetText(totalBonusCreditsWon.ToString());
                pTextBonusGameTotalBonus.Update();
                pTextBonusGameTotalBonus.Draw();

                // The payout popup and the final total fade in over 1020 ms.
                if( m_eSubGameState == AliceStates.BONUS_SHOWING_TOTAL_CREDITS_WON )
                {                    
                    dwTimeDelta = (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime);
                    fadeAmount = Mathf.Min(Mathf.Max(0, dwTimeDelta/4.0f), 255);
                
                    bonusAlicePayoutScreenSprite.SetMidPosition(0.5f, 0.5f);
                    bonusAlicePayoutScreenSprite.SetFadeLevel( fadeAmount/255.0f );
                    bonusAlicePayoutScreenSprite.Draw();

                    pTextAwardPopupTotalWon.SetText(totalBonusCreditsWon.ToString());
                    pTextAwardPopupTotalWon.SetFadeLevel( fadeAmount/255.0f );
                    pTextAwardPopupTotalWon.Update();
                    pTextAwardPopupTotalWon.Draw();
                }
            }
            else if( m_eSubGameState == AliceStates.BONUS_FADING_TO_JAM_BACKGROUND )
            {
                // Crossfade into the jam: both queen backgrounds follow their queued fades while
                // the bar and marker fade out over about 1785 ms.
                dwTimeDelta = (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime);
                fadeAmount = Mathf.Min(Mathf.Max(0, dwTimeDelta/7.0f), 255);           
            
                bonusQueenBackgroundSprite.Update();
                bonusQueenBackgroundSprite.Draw();

                boxArea.x = 0.0f;
                boxArea.y = m_iQueenProgressXLimits[m_iQueenPosition]/600.0f;
                boxArea.w = 0.0f;
                boxArea.h = bonusProgressBar2Texture.GetHeight();

                bonusProgressBar2Sprite.SetMidPosition(0.5025f, 0.10666667f);
                bonusProgressBar2Sprite.SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                bonusProgressBar2Sprite.Update();
                bonusProgressBar2Sprite.Draw();
                
                bonusQueenMarkerSprite.SetMidPosition( (pQueenMarkerCoords[m_iQueenPosition].x + bonusQueenMarkerTexture.GetWidth()/2.0f), (pQueenMarkerCoords[m_iQueenPosition].y + bonusQueenMarkerTexture.GetHeight()/2.0f) );
                bonusQueenMarkerSprite.SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                bonusQueenMarkerSprite.Update();
                bonusQueenMarkerSprite.Draw();

                bonusQueenBackground2Sprite.Update();
                bonusQueenBackground2Sprite.Draw();

                for( j = 0; j < 3; ++j )
                {
                    bonusJamJarsTexture[ALICE_BONUS_JAM_NORMAL].DrawMid(rJamJarRects[j].Center());
                }
                
                pTextBonusGameTotalBonus.SetText(totalBonusCreditsWon.ToString());
                pTextBonusGameTotalBonus.Update();
                pTextBonusGameTotalBonus.Draw();
            }
            else
            {
                // Draw Background
                
                bonusBackgroundTexture.DrawMid(0.5f, 0.5f);

                // The progress bar is clipped from its left edge to the queen's width. At position
                // 10 the clip is 195/800 of the screen wide.
                boxArea.x = 0.5025f - bonusProgressBarTexture.GetWidth()/2.0f;
                boxArea.w = m_iQueenProgressXLimits[m_iQueenPosition]/800.0f;
                boxArea.y = 0.10666667f - bonusProgressBarTexture.GetHeight()/2.0f;
                boxArea.h = bonusProgressBarTexture.GetHeight();

                DrawUtils.SetClipRect(boxArea);
                bonusProgressBarTexture.DrawMid(0.5025f, 0.10666667f);
                DrawUtils.UnSetClipRect();

                bonusQueenMarkerSprite.SetMidPosition(pQueenMarkerCoords[m_iQueenPosition].x + bonusQueenMarkerTexture.GetWidth()/2.0f, pQueenMarkerCoords[m_iQueenPosition].y + bonusQueenMarkerTexture.GetHeight()/2.0f);
                bonusQueenMarkerSprite.SetFadeLevel( 1.0f );
                bonusQueenMarkerSprite.Update();
                bonusQueenMarkerSprite.Draw();

                // Draw Boxes
                
                currentBoxType = 0;

                // Row art is chosen by box index the same way as in InitGraphics.
                for(i = 0; i < 21; ++i)
                {
                    if( i < 7 )
                    {
                        currentBoxType = 2;
                    }
                    else if(i < 14 )
                    {
                        currentBoxType = 1;
                    }
                    else
                    {
                        currentBoxType = 0;
                    }

                    // Picked boxes are not drawn, which leaves a gap in the board.
                    if( m_bHasBoxBeenSelected[i] == false )
                    {
                        // The picked box fades out over 765 ms (255 × 3) while its Drink Me or Eat
                        // Me icon fades in, but only if that size change is still possible.
                        if( i == m_iSelectedBox && m_eSubGameState == AliceStates.BONUS_ANIMATING_SELECTED_BOX )
                        {
                            dwTimeDelta = (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime);
                            fadeAmount = Mathf.Min(Mathf.Max(0, dwTimeDelta/3.0f), 255);       
                        
                            bonusBoxesSprite[i,m_iCurrentBoxSize].SetFadeLevel( ((255.0f-fadeAmount)/255.0f) );
                            bonusBoxesSprite[i,m_iCurrentBoxSize].Draw();


                            // The Drink Me or Eat Me icon is drawn only when the size can change.
                            if( m_iBoxPrizeTypes[i] == ALICE_BONUS_PRIZE_DRINK_ME && m_iCurrentBoxSize < 2 )
                            {
                                bonusPrizeDrinkMeSprite.SetMidPosition(bonusBoxesSprite[i,m_iCurrentBoxSize].GetMidPosition());
                                bonusPrizeDrinkMeSprite.SetFadeLevel( (fadeAmount/255.0f) );
                                bonusPrizeDrinkMeSprite.Draw();
                            }
                            else if( m_iBoxPrizeTypes[i] == ALICE_BONUS_PRIZE_EAT_ME && m_iCurrentBoxSize > 0 )
                            {
                                bonusPrizeEatMeSprite.SetMidPosition(bonusBoxesSprite[i,m_iCurrentBoxSize].GetMidPosition());
                                bonusPrizeEatMeSprite.SetFadeLevel( (fadeAmount/255.0f) );
                                bonusPrizeEatMeSprite.Draw();
                            }

                            // The burst shows frames 0 to 15 only. UpdateBonus keeps counting to
                            // 30 for timing.
                            if( m_iBoxParticleAnimFrame < 16 )
                            {
                                bonusPrizeRevealSprite.SetMidPosition( bonusBoxesSprite[i,m_iCurrentBoxSize].GetMidPosition().x, bonusBoxesSprite[i,m_iCurrentBoxSize].GetMidPosition().y-0.033333335f);                
                                bonusPrizeRevealSprite.SetCurrentTile(m_iBoxParticleAnimFrame);
                                bonusPrizeRevealSprite.Update();
                                bonusPrizeRevealSprite.Draw();                    
                            }
                        }
                        else if( i == m_iSelectedBox && m_eSubGameState == AliceStates.BONUS_ADVANCING_QUEEN_MARKER )
                        {
                            // While the marker moves, only the icon remains, because the box
                            // itself has already faded.
                            if( m_iBoxPrizeTypes[i] == ALICE_BONUS_PRIZE_DRINK_ME && m_iCurrentBoxSize < 2 )
                            {
                                bonusPrizeDrinkMeSprite.SetMidPosition(bonusBoxesSprite[i,m_iCurrentBoxSize].GetMidPosition());
                                bonusPrizeDrinkMeSprite.SetFadeLevel( 1.0f );
                                bonusPrizeDrinkMeSprite.Draw();
                            }
                            else if( m_iBoxPrizeTypes[i] == ALICE_BONUS_PRIZE_EAT_ME && m_iCurrentBoxSize > 0 )
                            {
                                bonusPrizeEatMeSprite.SetMidPosition(bonusBoxesSprite[i,m_iCurrentBoxSize].GetMidPosition());
                                bonusPrizeEatMeSprite.SetFadeLevel( 1.0f );
                                bonusPrizeEatMeSprite.Draw();
                            }
                        }
                        else if( i == m_iSelectedBox && m_eSubGameState == AliceStates.BONUS_SHOWING_PRIZES_CHANGE_SIZE )
                        {
                            int x,y;

                            if( m_bMovingPrizeToCenter )
                            {                    
                                dwTimeDelta = (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime);

                                // Slides from 3 px left of and 6 px above the box anchor to (350,
                                // 139) px over 500 ms. For box 0 the start is (121, 365), and at
                                // 250 ms the icon is at (235, 252).
                                float sX = (pBoxDisplayCoords[i].x*800.0f)-3.0f;
                                float sY = (pBoxDisplayCoords[i].y*600.0f)-6.0f;
                                float dX = 350.0f;
                                float dY = 139.0f;
                                float pt = (dwTimeDelta/500.0f);
            
                                x = (int)((sX * (1.0f-pt)) + (dX * pt));
                                y = (int)((sY * (1.0f-pt)) + (dY * pt));            

                                if( m_iBoxPrizeTypes[i] == ALICE_BONUS_PRIZE_DRINK_ME )
                                {
                                    bonusPrizeDrinkMeSprite.SetMidPosition(x/800.0f, y/600.0f);
                                    bonusPrizeDrinkMeSprite.Update();
                                    bonusPrizeDrinkMeSprite.Draw();
                                }
                                else if( m_iBoxPrizeTypes[i] == ALICE_BONUS_PRIZE_EAT_ME )
                                {
                                    bonusPrizeEatMeSprite.SetMidPosition(x/800.0f, y/600.0f);
                                    bonusPrizeEatMeSprite.Update();
                                    bonusPrizeEatMeSprite.Draw();
                                }
                            }
                            else if( m_bFadingPrizeOut )
                            {
                                // The icon fades out at the centre while the increase or decrease
                                // wording fades in at (290, 164) px.
                                dwTimeDelta = (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime);
                                fadeAmount = Mathf.Min(Mathf.Max(0, dwTimeDelta/3.0f), 255);       
                        
                                if( m_iBoxPrizeTypes[i] == ALICE_BONUS_PRIZE_DRINK_ME )
                                {                            
                                    bonusPrizeDrinkMeSprite.SetMidPosition(350.0f/800.0f, 138.0f/600.0f);
                                    bonusPrizeDrinkMeSprite.SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                                    bonusPrizeDrinkMeSprite.Draw();

                                    bonusPrizeValuesIncreaseSprite.SetMidPosition(290.0f/800.0f, 164.0f/600.0f);
                                    bonusPrizeValuesIncreaseSprite.SetFadeLevel( fadeAmount/255.0f );
                                    bonusPrizeValuesIncreaseSprite.Draw();
                                }
                                else if( m_iBoxPrizeTypes[i] == ALICE_BONUS_PRIZE_EAT_ME )
                                {
                                    bonusPrizeEatMeSprite.SetMidPosition(350.0f/800.0f, 138.0f/600.0f);
                                    bonusPrizeEatMeSprite.SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                                    bonusPrizeEatMeSprite.Draw();

                                    bonusPrizeValuesDecreaseSprite.SetMidPosition(290.0f/800.0f, 164.0f/600.0f);
                                    bonusPrizeValuesDecreaseSprite.SetFadeLevel( fadeAmount/255.0f );
                                    bonusPrizeValuesDecreaseSprite.Draw();
                                }
                            }
                            else if( m_bSlidingUpWording )
                            {
                                // The wording slides from y 164 up to y 10 px over 1020 ms while
                                // it fades out.
                                dwTimeDelta = (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime);
                                fadeAmount = Mathf.Min(Mathf.Max(0, (dwTimeDelta/4.0f)), 255);       
                                    
                                float sX = 290.0f;
                                float sY = 164.0f;
                                float dX = 290.0f;
                                float dY = 10.0f;
                                float pt = (dwTimeDelta/1020.0f);
            
                                x = (int)((sX * (1.0f-pt)) + (dX * pt));
                                y = (int)((sY * (1.0f-pt)) + (dY * pt));            

                                if( m_iBoxPrizeTypes[i] == ALICE_BONUS_PRIZE_DRINK_ME )
                                {
                                    bonusPrizeValuesIncreaseSprite.SetMidPosition(x/800.0f, y/600.0f);
                                    bonusPrizeValuesIncreaseSprite.SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                                    bonusPrizeValuesIncreaseSprite.Draw();
                                }
                                else if( m_iBoxPrizeTypes[i] == ALICE_BONUS_PRIZE_EAT_ME )
                                {
                                    bonusPrizeValuesDecreaseSprite.SetMidPosition(x/800.0f, y/600.0f);
                                    bonusPrizeValuesDecreaseSprite.SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                                    bonusPrizeValuesDecreaseSprite.Draw();
                                }
                            }
                        }                        
                        else
                        {
                            // Ordinary unpicked boxes are drawn opaque in the art for the current
                            // size.
                            bonusBoxesSprite[i,m_iCurrentBoxSize].SetFadeLevel(1.0f);
                            bonusBoxesSprite[i,m_iCurrentBoxSize].Draw();

                        }
                    }
                }

                // Draw Prize Banner

                if( m_eSubGameState == AliceStates.BONUS_ANIMATING_SELECTED_BOX )
                {
                    // The banner, value and advance badge fade in with the box. The value shown is
                    // prize × size multiplier, the same amount UpdateBonus adds.
                    dwTimeDelta = PhantomUtil.PhantomGetTimeMS() - lastUpdateTime;
                    fadeAmount = Mathf.Min(Mathf.Max(0, dwTimeDelta/3.0f), 255);       
            
                    bonusPrizeBannerSprite.SetFadeLevel( (fadeAmount/255.0f) );
                    bonusPrizeBannerSprite.Update();
                    bonusPrizeBannerSprite.Draw();

                    pTextPickedBoxPrizeValue.SetText( (m_iBoxPrizeValues[m_iSelectedBox]*m_fBoxSizeModifiers[m_iCurrentBoxSize] ).ToString() );
                    pTextPickedBoxPrizeValue.SetFadeLevel( (fadeAmount/255.0f) );
                    pTextPickedBoxPrizeValue.Update();
                    pTextPickedBoxPrizeValue.Draw();
                    
                    // Advance values 1 to 5 select badges 0 to 4.
                    bonusAdvanceSprite[m_iBoxQueenAdvancementValues[m_iSelectedBox]-1].SetFadeLevel( (fadeAmount/255.0f) );
                    bonusAdvanceSprite[m_iBoxQueenAdvancementValues[m_iSelectedBox]-1].Draw();
                }
                else if( m_eSubGameState == AliceStates.BONUS_ADVANCING_QUEEN_MARKER )
                {
                    bonusPrizeBannerSprite.SetFadeLevel(1.0f);
                    bonusPrizeBannerSprite.Update();
                    bonusPrizeBannerSprite.Draw();

                    pTextPickedBoxPrizeValue.SetText( (m_iBoxPrizeValues[m_iSelectedBox]*m_fBoxSizeModifiers[m_iCurrentBoxSize] ).ToString() );
                    pTextPickedBoxPrizeValue.SetFadeLevel( 1.0f );
                    pTextPickedBoxPrizeValue.Update();
                    pTextPickedBoxPrizeValue.Draw();

                    bonusAdvanceSprite[m_iBoxQueenAdvancementValues[m_iSelectedBox]-1].SetFadeLevel( 1.0f );
                    bonusAdvanceSprite[m_iBoxQueenAdvancementValues[m_iSelectedBox]-1].Draw();
                }

                // Draw "Select Item"
                
                if( m_eSubGameState == AliceStates.BONUS_WAITING_FOR_INPUT )
                {
                    // The prompt and pointer show only while waiting. The pointer is centred using
                    // the front-row art width plus the row and size nudges.
                    bonusSelectItemsTexture.DrawMid(0.195f+(bonusSelectItemsTexture.GetWidth()/2.0f), 0.25166667f+(bonusSelectItemsTexture.GetHeight()/2.0f));

                    if( m_iCurrentBoxMO != -1 )
                    {
                        fBoxMOXOffset = pBoxDisplayCoords[m_iCurrentBoxMO].x + bonusBoxesTexture[0,1].GetWidth()/2.0f;
                        // The pointer sits 25 px above the box anchor before the size and bob
                        // offsets are added.
                        fBoxMOYOffset = pBoxDisplayCoords[m_iCurrentBoxMO].y - 0.041666668f;

                        currentBoxType = 0;

                        if(m_iCurrentBoxMO < 14 )
                        {
                            currentBoxType = 1;
                        }

                        if( m_iCurrentBoxMO < 7 )
                        {
                            currentBoxType = 2;
                        }
                        
                        bonusPointerSprite.SetMidPosition(fBoxMOXOffset + xOffsets[currentBoxType]/800.0f, fBoxMOYOffset + (yOffsets[m_iCurrentBoxSize]+fPointerYOffset)/600);
                        bonusPointerSprite.Update();
                        bonusPointerSprite.Draw();
                    }
                }                

                // The tea-party total is hidden during the two crossfades, which draw their own
                // fading copies.
                if( !(m_eSubGameState == AliceStates.BONUS_FADING_TO_QUEEN_BACKGROUND || m_eSubGameState == AliceStates.BONUS_FADING_BACK_TO_TEA_PARTY) )
                {
                    pTextInAJamTotalBonus.SetText(totalBonusCreditsWon.ToString());
                    pTextInAJamTotalBonus.Update();
                    pTextInAJamTotalBonus.Draw();                 
                }                                

                // Crossfade to the queen screen: the bar and marker fade in over about 1785 ms
                // while the two total texts swap.
                if( m_eSubGameState == AliceStates.BONUS_FADING_TO_QUEEN_BACKGROUND )
                {
                    dwTimeDelta = (PhantomUtil.PhantomGetTimeMS() - lastUpdateTime);
                    fadeAmount = Mathf.Min(Mathf.Max(0, dwTimeDelta/7.0f), 255);           
            
                    bonusQueenBackgroundSprite.Update();
                    bonusQueenBackgroundSprite.Draw();

                    boxArea.x = 0.0f;
                    boxArea.w = m_iQueenProgressXLimits[m_iQueenPosition];
                    boxArea.y = 0.0f;
                    boxArea.h = bonusProgressBarTexture.GetHeight();
                
                    bonusProgressBar2Sprite.SetMidPosition(0.5025f, 0.10666667f);
                    bonusProgressBar2Sprite.SetFadeLevel(fadeAmount/255.0f );
                    bonusProgressBar2Sprite.Update();
                    bonusProgressBar2Sprite.Draw();
                    
                    bonusQueenMarkerSprite.SetMidPosition( (pQueenMarkerCoords[m_iQueenPosition].x + bonusQueenMarkerTexture.GetWidth()/2.0f), (pQueenMarkerCoords[m_iQueenPosition].y + bonusQueenMarkerTexture.GetHeight()/2.0f) );
                    bonusQueenMarkerSprite.SetFadeLevel( fadeAmount/255.0f );
                    bonusQueenMarkerSprite.Update();
                    bonusQueenMarkerSprite.Draw();

                    pTextInAJamTotalBonus.SetText(totalBonusCreditsWon.ToString());
                    pTextInAJamTotalBonus.SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                    pTextInAJamTotalBonus.Update();
                    pTextInAJamTotalBonus.Draw();                
                                
                    pTextBonusGameTotalBonus.SetText(totalBonusCreditsWon.ToString());
                    pTextBonusGameTotalBonus.SetFadeLevel( fadeAmount/255.0f );
                    pTextBonusGameTotalBonus.Update();
                    pTextBonusGameTotalBonus.Draw();
                }

                // Fade back from the jam: the jar results fade out while the totals swap back.
                if( m_eSubGameState == AliceStates.BONUS_FADING_BACK_TO_TEA_PARTY )
                {
                    dwTimeDelta = PhantomUtil.PhantomGetTimeMS() - lastUpdateTime;
                    fadeAmount = Mathf.Min(Mathf.Max(0, dwTimeDelta/7.0f), 255);           

                    bonusQueenBackground2Sprite.Update();
                    bonusQueenBackground2Sprite.Draw();

                    for( j = 0; j < 3; ++j )
                    {
                        if( j == m_iSelectedJamJar )
                        {
                            if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_CREDITS )
                            {
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_BLANK].SetMidPosition(rJamJarRects[j].Center());
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_BLANK].SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_BLANK].Draw();

                                pTextJamJarPrizeValues[j,1].SetText((ALICE_JAM_CREDITS_PRIZE_MULTIPLIER*(m_iPaylinesBetCount*m_iBetPerLine)).ToString());
                                pTextJamJarPrizeValues[j,1].SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                                pTextJamJarPrizeValues[j,1].Update();
                                pTextJamJarPrizeValues[j,1].Draw();                            
                            }
                            else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_GAME_OVER )
                            {
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_BONUS_OVER].SetMidPosition(rJamJarRects[j].Center());
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_BONUS_OVER].SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_BONUS_OVER].Draw();
                            }
                            else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_JAM_QUEEN )
                            {
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_JAM_QUEEN].SetMidPosition(rJamJarRects[j].Center());
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_JAM_QUEEN].SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                                bonusJamJarsSprite[j,ALICE_BONUS_JAM_JAM_QUEEN].Draw();
                            }
                        }
                        else
                        {
                            if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_CREDITS )
                            {
                                bonusGrayJamJarsTexture[1].DrawMid(rJamJarRects[j].Center());

                                pTextJamJarPrizeValues[j,0].SetText((ALICE_JAM_CREDITS_PRIZE_MULTIPLIER*(m_iPaylinesBetCount*m_iBetPerLine)).ToString());
                                pTextJamJarPrizeValues[j,0].SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                                pTextJamJarPrizeValues[j,0].Update();
                                pTextJamJarPrizeValues[j,0].Draw();  
                            }
                            else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_GAME_OVER )
                            {
                                bonusGrayJamJarsTexture[0].DrawMid(rJamJarRects[j].Center());
                            }
                            else if( m_iJamJarPrizeTypes[j] == ALICE_JAM_PRIZE_JAM_QUEEN )
                            {
                                bonusGrayJamJarsTexture[2].DrawMid(rJamJarRects[j].Center());
                            }
                        }
                    }

                    pTextInAJamTotalBonus.SetText(totalBonusCreditsWon.ToString());
                    pTextInAJamTotalBonus.SetFadeLevel( fadeAmount/255.0f );
                    pTextInAJamTotalBonus.Update();
                    pTextInAJamTotalBonus.Draw();   

                    pTextBonusGameTotalBonus.SetText(totalBonusCreditsWon.ToString());
                    pTextBonusGameTotalBonus.SetFadeLevel( (255.0f-fadeAmount)/255.0f );
                    pTextBonusGameTotalBonus.Update();
                    pTextBonusGameTotalBonus.Draw();                
                }
            }
        }          
        else if( GetCurrentBonusID() == ALICE_BONUS_GROWING )
        {
            // Grow and shrink redraw the full reel screen in the base layer order.
            // RenderSymbolOverlayLayer brings in the wild overlay.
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
        else if( GetCurrentBonusID() == ALICE_BONUS_SHRINKING )
        {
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
    }
    
    public override void HandleReelLandedEvent(int reel, int row)
    {
        base.HandleReelLandedEvent(reel, row);
    }

    /// <summary>
    /// The wild overlay is updated and drawn right after the base symbol overlays, so it sits above
    /// the symbols.
    /// </summary>
    public override void RenderSymbolOverlayLayer()
    {
        base.RenderSymbolOverlayLayer();        

        UpdateWildAlice();
        RenderWildAlice();
    }

    public override void UpdateSymbolOverlayLayer()
    {
        base.UpdateSymbolOverlayLayer();
    }

    public override void UpdateFreeSpinsTriggeredState()
    {
        base.UpdateFreeSpinsTriggeredState();
    }

    /// <summary>
    /// Covered cells draw as the wild. The row is 1-based, so the flag table is read at row − 1.
    /// </summary>
    public override int GetSymbolImageIndex(int reel, int row)
    {       
        if( m_bSymbolHasTurnedWild[reel, row-1] )
        {
            return GetWildSymbol();
        }

        return base.GetSymbolImageIndex(reel, row);
    }

    /// <summary>
    /// Deals a new board: a credit value for each box, an advance for each box, then a shuffled set
    /// of types.
    /// </summary>
    public void SetupBonusBoxPrizes()
    {
        int iTemp,r,w;

        // In the weight table, 9 of 14 entries are 2, 3 are 4 and 2 are 6. A box therefore pays
        // 2×, 4× or 6× the total bet with chances 9/14, 3/14 and 2/14, which is 250, 500 or 750
        // credits at a 125 bet.
        int[] weights = new int[14];
        weights[0] = 2;
        weights[1] = 2;
        weights[2] = 2;
        weights[3] = 2;
        weights[4] = 2;
        weights[5] = 2;
        weights[6] = 2;
        weights[7] = 2;
        weights[8] = 2;
        weights[9] = 4;
        weights[10] = 4;
        weights[11] = 4;
        weights[12] = 6;
        weights[13] = 6;

        for(int i = 0; i < 21; ++i)
        {
            m_bHasBoxBeenSelected[i] = false;
            m_iBoxPrizeValues[i] = weights[UnityEngine.Random.Range(0, 14)]*(m_iPaylinesBetCount*m_iBetPerLine);
            // -1 marks the type as unset until the type deal below fills every slot.
            m_iBoxPrizeTypes[i] = -1;
        }

        // Advance table: 1 appears once, 2 twice, 3 four times, and 4 and 5 six times each, out of
        // 19 entries.
        int[] queenAdvancementPossibilities = new int[19];
        queenAdvancementPossibilities[0] = 1;
        queenAdvancementPossibilities[1] = 2;
        queenAdvancementPossibilities[2] = 2;
        queenAdvancementPossibilities[3] = 3;
        queenAdvancementPossibilities[4] = 3;
        queenAdvancementPossibilities[5] = 3;
        queenAdvancementPossibilities[6] = 3;
        queenAdvancementPossibilities[7] = 4;
        queenAdvancementPossibilities[8] = 4;
        queenAdvancementPossibilities[9] = 4;
        queenAdvancementPossibilities[10] = 4;
        queenAdvancementPossibilities[11] = 4;
        queenAdvancementPossibilities[12] = 4;
        queenAdvancementPossibilities[13] = 5;
        queenAdvancementPossibilities[14] = 5;
        queenAdvancementPossibilities[15] = 5;
        queenAdvancementPossibilities[16] = 5;
        queenAdvancementPossibilities[17] = 5;
        queenAdvancementPossibilities[18] = 5;

        for(int i = 0; i < 21; ++i)
        {
            m_iBoxQueenAdvancementValues[i] = queenAdvancementPossibilities[UnityEngine.Random.Range(0, 19)];
        }

        // Shift Forward and back
        
        for( int i = 0; i < 1000; ++i )
        {
            // 1000 random pair swaps reorder the advances. A swap where r equals w leaves the
            // values unchanged.
            r = UnityEngine.Random.Range(0, 21);
            w = UnityEngine.Random.Range(0, 21);

            iTemp = m_iBoxQueenAdvancementValues[r];
            m_iBoxQueenAdvancementValues[r] = m_iBoxQueenAdvancementValues[w];
            m_iBoxQueenAdvancementValues[w] = iTemp;
        }

        // Exactly three Drink Me, three Eat Me and fifteen credit boxes. The 250 random swaps
        // below scatter them across the board.
        m_iBoxPrizeTypes[0] = ALICE_BONUS_PRIZE_DRINK_ME;
        m_iBoxPrizeTypes[1] = ALICE_BONUS_PRIZE_DRINK_ME;
        m_iBoxPrizeTypes[2] = ALICE_BONUS_PRIZE_DRINK_ME;

        m_iBoxPrizeTypes[3] = ALICE_BONUS_PRIZE_EAT_ME;
        m_iBoxPrizeTypes[4] = ALICE_BONUS_PRIZE_EAT_ME;
        m_iBoxPrizeTypes[5] = ALICE_BONUS_PRIZE_EAT_ME;

        for(int i = 6; i < 21; ++i)
        {
            m_iBoxPrizeTypes[i] = ALICE_BONUS_PRIZE_CREDITS;
        }
       
        // Shift Forward and back
        
        for( int i = 0; i < 250; ++i )
        {
            r = UnityEngine.Random.Range(0, 21);
            w = UnityEngine.Random.Range(0, 21);

            iTemp = m_iBoxPrizeTypes[r];
            m_iBoxPrizeTypes[r] = m_iBoxPrizeTypes[w];
            m_iBoxPrizeTypes[w] = iTemp;
        }

        // Also resets the queen-close voice for the new board.
        m_bPlayedTheQueenIsCloseSFX = false;
    }

    /// <summary>
    /// Places a size-1 wild on a random reel and row. Rows 0 and 2 also cover the middle row, and
    /// row 1 covers rows 1 and 2. For example, reel 3, row 2 sets cells [3,2] and [3,1].
    /// </summary>
    public void ActivateAliceWild()
    {
        m_iAliceWildSize = 1;
        m_iCurrentAliceRow = UnityEngine.Random.Range(0, 3);
        m_iCurrentAliceReel = UnityEngine.Random.Range(0, NUMBER_OF_REELS); 

        for( int r = 0; r < NUMBER_OF_REELS; ++r )
        {
            for( int c = 0; c < 3; ++c )
            {
                m_bSymbolHasTurnedWild[r, c] = false;
            }
        }
        
        m_bSymbolHasTurnedWild[m_iCurrentAliceReel, m_iCurrentAliceRow] = true;

        if( m_iCurrentAliceRow == 0 || m_iCurrentAliceRow == 2 )
        {
            m_bSymbolHasTurnedWild[m_iCurrentAliceReel, 1] = true;
        }
        else if( m_iCurrentAliceRow == 1 )
        {
            m_bSymbolHasTurnedWild[m_iCurrentAliceReel, 2] = true;
        }
        
        // Starts on tile 7, the tile the grow-to-size-2 animation starts from. The overlay fades
        // in over 1000 ms.
        pSpriteAliceWildOverlay.SetCurrentTile(7);
        pSpriteAliceWildOverlay.SetMidPosition( GetAliceMidPoint(m_iCurrentAliceReel, m_iCurrentAliceRow, m_iAliceWildSize) );
        pSpriteAliceWildOverlay.QueueFade(PhantomUtil.PhantomGetTimeMS(), 1.0f, 1000.0f);
    }

    /// <summary>
    /// Fades the overlay out over 1500 ms and clears all covered cells. The size goes back to 1,
    /// the size ActivateAliceWild sets.
    /// </summary>
    public void TurnOffAliceWild()
    {
        pSpriteAliceWildOverlay.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.0f, 1500.0f);

        m_iAliceWildSize = 1;
        
        for( int r = 0; r < NUMBER_OF_REELS; ++r )
        {
            for( int c = 0; c < 3; ++c )
            {
                m_bSymbolHasTurnedWild[r, c] = false;
            }
        }
    }

    /// <summary>
    /// Grows the wild by one step, up to size 2. Cells on its reel are rebuilt: size 1 covers the
    /// anchor and its neighbour as in ActivateAliceWild, and size 2 covers the whole reel. The
    /// overlay then animates and moves to the new centre over about 467 ms.
    /// </summary>
    public void AliceWildGrow()
    {        
        if( m_iAliceWildSize < 2 )
        {
            ++m_iAliceWildSize;

            for( int c = 0; c < 3; ++c )
            {
                m_bSymbolHasTurnedWild[m_iCurrentAliceReel, c] = false;
            }

            m_bSymbolHasTurnedWild[m_iCurrentAliceReel, m_iCurrentAliceRow] = true;

            if( m_iAliceWildSize == 1 )
            {
                if( m_iCurrentAliceRow == 0 || m_iCurrentAliceRow == 2 )
                {
                    m_bSymbolHasTurnedWild[m_iCurrentAliceReel, 1] = true;
                }
                else if( m_iCurrentAliceRow == 1 )
                {
                    m_bSymbolHasTurnedWild[m_iCurrentAliceReel, 2] = true;
                }
            }
            else if( m_iAliceWildSize == 2 )
            {
                for( int c = 0; c < 3; ++c )
                {
                    m_bSymbolHasTurnedWild[m_iCurrentAliceReel, c] = true;
                }
            }

            // Growing to size 1 starts at tile 0 with 7. Growing to size 2 starts at tile 7 with
            // 14.
            pSpriteAliceWildOverlay.QueueTileMapAnimation(PhantomUtil.PhantomGetTimeMS(), m_iAliceWildSize == 1 ? 0 : 7, (7*m_iAliceWildSize), 15.0f);
            pSpriteAliceWildOverlay.QueueMove( PhantomUtil.PhantomGetTimeMS(), GetAliceMidPoint(m_iCurrentAliceReel, m_iCurrentAliceRow, m_iAliceWildSize), 466.66666f);
        }
    }

    /// <summary>
    /// Shrinks the wild by one step, down to size 0, and rebuilds its cells. Size 1 covers the
    /// cells as in growing, and size 0 covers only the anchor cell.
    /// </summary>
    public void AliceWildShrink()
    {
        if( m_iAliceWildSize > 0 )
        {
            --m_iAliceWildSize;

            for( int c = 0; c < 3; ++c )
            {
                m_bSymbolHasTurnedWild[m_iCurrentAliceReel, c] = false;
            }

            m_bSymbolHasTurnedWild[m_iCurrentAliceReel, m_iCurrentAliceRow] = true;

            if( m_iAliceWildSize == 1 )
            {
                if( m_iCurrentAliceRow == 0 || m_iCurrentAliceRow == 2 )
                {
                    m_bSymbolHasTurnedWild[m_iCurrentAliceReel, 1] = true;
                }
                else if( m_iCurrentAliceRow == 1 )
                {
                    m_bSymbolHasTurnedWild[m_iCurrentAliceReel, 2] = true;
                }
            }

            // Shrinking to size 1 runs backwards from tile 7 with 14, and shrinking to size 0 from
            // tile 0 with 7. These are the grow arguments reversed.
            int numberOfTiles = 7;

            if( m_iAliceWildSize == 1 )
            {
                numberOfTiles = 14;
            }

            int currentTile = 0;

            if( m_iAliceWildSize == 1 )
            {
                currentTile = 7;
            }

            pSpriteAliceWildOverlay.QueueBackwardsTileMapAnimation(PhantomUtil.PhantomGetTimeMS(), currentTile, numberOfTiles, 15.0f);
            pSpriteAliceWildOverlay.QueueMove( PhantomUtil.PhantomGetTimeMS(), GetAliceMidPoint(m_iCurrentAliceReel, m_iCurrentAliceRow, m_iAliceWildSize), 466.66666f);
        }
    }

    /// <summary>
    /// Moves the wild to a random reel and row and keeps its current size.
    /// </summary>
    public void MoveAliceWild()
    {
        m_iCurrentAliceRow = UnityEngine.Random.Range(0, 3);
        m_iCurrentAliceReel = UnityEngine.Random.Range(0, NUMBER_OF_REELS);

        // The cells follow the size the wild carries over: size 2 takes the whole reel.
        for (int r = 0; r < NUMBER_OF_REELS; ++r)
        {
            for (int c = 0; c < 3; ++c)
            {
                m_bSymbolHasTurnedWild[r, c] = (m_iAliceWildSize == 2 && r == m_iCurrentAliceReel);
            }
        }

        m_bSymbolHasTurnedWild[m_iCurrentAliceReel, m_iCurrentAliceRow] = true;

        // Size 1 adds the row below the anchor, or the middle row when the anchor is row 2. Size 0
        // keeps only the anchor.
        if (m_iAliceWildSize == 1 && (m_iCurrentAliceRow == 0 || m_iCurrentAliceRow == 2))
        {
            m_bSymbolHasTurnedWild[m_iCurrentAliceReel, 1] = true;
        }
        else if (m_iAliceWildSize == 1 && m_iCurrentAliceRow == 1)
        {
            m_bSymbolHasTurnedWild[m_iCurrentAliceReel, 2] = true;
        }

        // The overlay fades out over 500 ms, jumps to the new spot at 500 ms, then fades in from
        // 2000 ms over 1000 ms. The cells change at once, before the overlay shows them.
        pSpriteAliceWildOverlay.QueueFade(PhantomUtil.PhantomGetTimeMS(), 0.0f, 500.0f);
        pSpriteAliceWildOverlay.QueueMove(PhantomUtil.PhantomGetTimeMS() + 500.0f, GetAliceMidPoint(m_iCurrentAliceReel, m_iCurrentAliceRow, m_iAliceWildSize), 500.0f);
        pSpriteAliceWildOverlay.QueueFade(PhantomUtil.PhantomGetTimeMS() + 2000.0f , 0.0f, 1.0f, 1000.0f);
    }

    /// <summary>
    /// Hides the wild overlay by setting its fade level to zero.
    /// </summary>
    public void InitWildAlice()
    {
        pSpriteAliceWildOverlay.SetFadeLevel(0.0f);
    }

    public void UpdateWildAlice()
    {        
        pSpriteAliceWildOverlay.Update();        
    }

    public void RenderWildAlice()
    {
        pSpriteAliceWildOverlay.Draw();        
    }

    /// <summary>
    /// Centres the tall overlay on the cells the wild covers. Size 0 centres it on the anchor cell.
    /// Size 1 moves it half a symbol down for rows 0 and 1, or half a symbol up for row 2, so it
    /// sits between the two covered cells. Size 2 centres it on the middle row.
    /// </summary>
    public PhantomPoint GetAliceMidPoint(int aliceReel, int aliceRow, int aliceSize)
    {
        PhantomPoint aliceMidPoint = SlotUtilityFunctions.GetSymbolMidPosition(aliceReel, aliceRow+1, m_eSlotType);
        
        if( aliceSize == 1 )
        {
            if( aliceRow == 0 || aliceRow == 1 )
            {
                aliceMidPoint.y += (SlotUtilityFunctions.GetSymbolHeight(m_eSlotType)/2.0f);                                               
            }
            else if( aliceRow == 2 )
            {
                aliceMidPoint.y -= (SlotUtilityFunctions.GetSymbolHeight(m_eSlotType)/2.0f);                
            }
        }
        else
        {
            if( aliceSize == 2 )
            {
                aliceMidPoint = SlotUtilityFunctions.GetSymbolMidPosition(aliceReel, 2, m_eSlotType);
            }
        }

        return aliceMidPoint;
    }    

    /// <summary>
    /// Deals one jar of each outcome and reorders them with 50 random swaps. All jar looks are
    /// reset to fully opaque, because the reveal fades change them.
    /// </summary>
    public void SetupJamJarPrizes()
    {
        m_iSelectedJamJar = -1;

        m_iJamJarPrizeTypes[0] = ALICE_JAM_PRIZE_CREDITS;
        m_iJamJarPrizeTypes[1] = ALICE_JAM_PRIZE_GAME_OVER;
        m_iJamJarPrizeTypes[2] = ALICE_JAM_PRIZE_JAM_QUEEN;

        for( int i = 0; i < 50; ++i )
        {
            int iTemp;

            int r = UnityEngine.Random.Range(0, 3);
            int w = UnityEngine.Random.Range(0, 3);

            iTemp = m_iJamJarPrizeTypes[r];
            m_iJamJarPrizeTypes[r] = m_iJamJarPrizeTypes[w];
            m_iJamJarPrizeTypes[w] = iTemp;
        }
        
        for( int i = 0; i < 5; ++i )
        {
            for( int j = 0; j < 3; ++j )
            {
                bonusJamJarsSprite[j,i].SetFadeLevel(1.0f);
            }
        }
    }

    /// <summary>
    /// Acts on a mouse button release. Depending on the state it picks a box, picks a jar or closes
    /// the payout popup.
    /// </summary>
    public override void HandleBonusInput()
    {
        base.HandleBonusInput();
        
        PhantomPoint mouseCoords = PhantomUtil.GetCurrentMouseCoord();
        PhantomRect boxArea = new PhantomRect();
        int i,j;

        if( UnityEngine.Input.GetMouseButtonUp(0) )
        {
            if( m_eSubGameState == AliceStates.BONUS_WAITING_FOR_INPUT )
            {
                bool hasFoundBox = false;

                // The click scan also runs from box 20 down. Its rectangle is centred on the box
                // sprite's x and 60 px below the anchor, with the same sizes as the size-2 and
                // smaller hover rectangles.
                for( i = 20; hasFoundBox == false && i >= 0; --i )
                {
                    // Form Box Rectangles 
                   
                    if( m_bHasBoxBeenSelected[i] == false )
                    {
                        if( m_iCurrentBoxSize == 0 )
                        {
                            boxArea = PhantomUtil.CreateRectFromCenterCoord(bonusBoxesSprite[i,0].GetMidPosition().x, (pBoxDisplayCoords[i].y+0.1f), 0.04625f, 0.06666667f);
                        }
                        
                        if( m_iCurrentBoxSize == 1 )
                        {
                            boxArea = PhantomUtil.CreateRectFromCenterCoord(bonusBoxesSprite[i,1].GetMidPosition().x, (pBoxDisplayCoords[i].y+0.1f), 0.07625f, 0.09833334f);
                        }
                        
                        if( m_iCurrentBoxSize == 2 )
                        {
                            boxArea = PhantomUtil.CreateRectFromCenterCoord(bonusBoxesSprite[i,2].GetMidPosition().x, (pBoxDisplayCoords[i].y+0.1f), 0.12125f, 0.18166667f);
                        }

                        if( boxArea.Contains(mouseCoords) )
                        {
                            m_eSubGameState = AliceStates.BONUS_ANIMATING_SELECTED_BOX;
                            
                            hasFoundBox = true;
                            m_iSelectedBox = i;

                            // The credit sound goes by value: up to 1×, 2×, 3× or 4× the total
                            // bet, or more. With dealt values of 2×, 4× and 6×, this plays clip 1,
                            // 3 or 4.
                            if( m_iBoxPrizeValues[m_iSelectedBox] <= 1*(m_iPaylinesBetCount*m_iBetPerLine) )
                            {
                                pSample_BonusCredits[0].Play();
                            }
                            else if( m_iBoxPrizeValues[m_iSelectedBox] <= 2*(m_iPaylinesBetCount*m_iBetPerLine) )
                            {
                                pSample_BonusCredits[1].Play();
                            }
                            else if( m_iBoxPrizeValues[m_iSelectedBox] <= 3*(m_iPaylinesBetCount*m_iBetPerLine) )
                            {
                                pSample_BonusCredits[2].Play();
                            }
                            else if( m_iBoxPrizeValues[m_iSelectedBox] <= 4*(m_iPaylinesBetCount*m_iBetPerLine) )
                            {
                                pSample_BonusCredits[3].Play();
                            }
                            else
                            {
                                pSample_BonusCredits[4].Play();
                            }
                            
                            // Both timers restart together, so the reveal frames and the box fade
                            // begin at the same moment.
                            m_iBoxParticleAnimFrame = 0;
                            m_dwBoxParticleUpdateTime = PhantomUtil.PhantomGetTimeMS();
                            lastUpdateTime = PhantomUtil.PhantomGetTimeMS();
                        }
                    }
                }
            }
            else if( m_eSubGameState == AliceStates.BONUS_WAITING_FOR_JAM_SELECTION )
            {
                // There is no break after a hit, but the jar rectangles do not overlap, so at most
                // one matches.
                for( j = 0; j < 3; ++j )
                {
                    if( rJamJarRects[j].Contains(mouseCoords) )
                    {                        
                        m_eSubGameState = AliceStates.BONUS_REVEALING_SELECTED_JAM;
                        m_iSelectedJamJar = j;

                        if( m_iJamJarPrizeTypes[m_iSelectedJamJar] == ALICE_JAM_PRIZE_CREDITS )
                        {
                            pSample_BonusEndCredits.Play();
                        }
                        else if( m_iJamJarPrizeTypes[m_iSelectedJamJar] == ALICE_JAM_PRIZE_GAME_OVER )
                        {
                            pSample_BonusCollect.Play();
                        }
                        else if( m_iJamJarPrizeTypes[m_iSelectedJamJar] == ALICE_JAM_PRIZE_JAM_QUEEN )
                        {
                            pSample_BonusJamSplat[UnityEngine.Random.Range(0, 4)].Play();
                            pSample_BonusJamQueen[UnityEngine.Random.Range(0, 5)].Play();                                        
                        }

                        lastUpdateTime = PhantomUtil.PhantomGetTimeMS();                       
                    }
                }
            }   
            else if( m_eSubGameState == AliceStates.BONUS_SHOWING_TOTAL_CREDITS_WON )
            {
                // Ends the pick bonus: the music fades, the voices stop, the total becomes the
                // bonus win and the base checks the payout.
                m_eSubGameState = AliceStates.INITIAL_STATE;
                bonusMusic.SetFadeOut(1000);

                pSample_BonusCongrats[0].Stop();
                pSample_BonusCongrats[1].Stop();
                pSample_BonusCongrats[2].Stop();

                m_i64BonusWinAmount = totalBonusCreditsWon;

                CheckPayoutStatus();
            }
        }
    }
}
