/*
 * Holds the game's shared state and sets it up before any content is loaded. The fields hold
 * flags, counters, timers, menus, object lists, textures and sounds that other parts of the
 * ZombieGame partial class read and change. The constructor gives every list, dictionary and menu
 * a fresh empty instance, enables the start menu, sets the content root folder and registers a
 * gamer services component. A static comparison orders game objects by the vertical position of
 * their sprite and is kept as a delegate for later sorting. The SpriteBatch property hands the
 * sprite batch field to callers outside the class.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using TileEngine;
#endregion

namespace TileGame
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    /// 
    public partial class ZombieGame : Game
    {
        #region Fields
        //Graphics
        GraphicsDeviceManager graphics;

        //Map + Camera
        TileMap tileMap;
        Camera camera;

        //Control Boolean's
        bool freezeCamera = false;
        /// <summary>
        /// All of these switches start false, so a new game begins with no game over, victory,
        /// loading, save request, sign-in or game mode selected; other code flips them as play
        /// moves on.
        /// </summary>
        bool gameOver = false;
        bool victory = false;
        bool loading = false;
        bool GameSaveRequested = false;
        bool signin = false;
        bool OptOutOfSaveDevice = false;
        bool OptOutOfSignIn = false;
        bool exitGame = false;
        bool tutorial = false;
        bool resetLevel = false;
        bool quickPlay = false;
        bool mazeRace = false;
        bool battleMode = false;
        bool displayIncomingMsg = false;
        bool continueLeveling = false;
        bool spawnedMiniBoss = false;
        bool raceToEnd = false;
        bool raceTriggered = false;
        bool replayLevel = false;
        bool showMessage = false;

        //Integers
        int quickPlayLevel = 1;
        /// <summary>
        /// Apart from quickPlayLevel above, which starts at 1, every counter here starts at zero.
        /// </summary>
        int currentFlock = 0;
        int currentLevel = 0;
        int quickPlayScore = 0;
        int player1StartHP = 0;
        int player2StartHP = 0;
        int numberOfKills = 0;

        //Floats
        float pointHitTimer = 2.0f;
        float endLevelTimer = 3.0f;
        float displayLevel = 1.5f;
        float displayIncomingMessageTime = 3.0f;
        float displayIncomingSize = 0.0f;
        float newSongCounter = 0.0f;
        float updateHelperMapCounter = 0.0f;
        float volumeLevel = 0.5f; 

        //Players
        PlayerIndex playerIndex = PlayerIndex.One;

        //Strings
        string keyBoardResult = "";
        string level = "";
        string message = "";
        string playerName = "";

        //Storage Device + Load Containers
        Save save = new Save();   
        /// <summary>
        /// Both start as null, so any code that reads them has to treat null as not set yet.
        /// </summary>
        StorageDevice device = null;
        IAsyncResult deviceResult = null;

        //Menus
        Menu pauseMenu;
        Menu startMenu;
        Menu loadSaveGamesMenu;
        Menu createCharacterMenu;
        SkillMenu characterInfoMenu;
        Menu characterEnterGameMenu;
        Menu exitGameMenu;
        Menu verifyDeleteSavedGameMenu;
        Menu gameOverMenu;
        Menu quickPlayMenu;
        Menu soundCheckMenu;
        Menu mazeRaceMenu;
        Menu autoTargetMenu;
        Menu campaignMenu;
        Menu loadCharacterMenu;
        Menu selectLevelMenu;
        Menu selectSkillsMenu;
        Menu battleMenu;
        Menu battleSettingsMenu;
        Menu volumeMenu;
        Menu newControllerMenu;
        Menu endLevelMenu;

        ZombieGame.Menus menuState = ZombieGame.Menus.PointHitMenu;
        ZombieGame.Menus previousMenuState = ZombieGame.Menus.StartMenu;

        //Colors
        Color selectedTextColor = Color.White;
        Color unselectedTextColor = Color.WhiteSmoke;

        //Vectors
        Vector2 motion = Vector2.Zero;
        Vector2 lastMotion = Vector2.Zero;

        //Animated Sprites
        AnimatedSprite pointHitGames = null;
        /// <summary>
        /// These three sprites stay null after construction and must be created before anything
        /// updates or draws them.
        /// </summary>
        AnimatedSprite pointHitHammer = null;
        AnimatedSprite pointHitPoint = null;

        //Rectangles
        Rectangle pointHitPointRectangle;

        //Lists
        List<Song> backgroundMusic = new List<Song>();
        /// <summary>
        /// Lists and dictionaries declared here without an initializer would default to null; the
        /// constructor gives each one an empty instance, so methods can add to them or loop over
        /// them from the first frame.
        /// </summary>
        List<GameObject> zombieList;
        List<GameObject> humanList;
        List<GameObject> neutralList;
        List<GameObject> renderList;        
        List<GameObject> freezeCameraUntilDeadGameObjects;
        List<GameObject> deleteGameObjectList;
        List<GameObject> bosses;
        List<GameObject> miniBosses;

        List<AttackObject> attackObjectList;
        List<AttackObject> attackObjectToCreateList;
        List<AttackObject> deleteAttackObjectList;

        List<ParticleSystem> particles;
        List<ParticleSystem> deleteParticles;

        List<int> mazeRaceHighScores;
        List<string> mazeRaceHighScoresNames;
        List<int> quickPlayHighScores;
        List<string> quickPlayHighScoresNames;       
        List<int> numberZombiesAtStart;
        List<int> tutorialList;

        List<PreLevelEffects> preLevelEffects;
        List<string> maps;

        List<Flock> flockList;
        List<OnScreenMessage> onScreenMessages;

        List<MainCharacter> players;

        List<TileMapProperties> tileMapProperties;
        List<TileMapProperties> quickTileMapProperties;
        List<TileMapProperties> tutorialMapProperties;

        List<PlayerIndex> playerIndexList;        
        List<BattleSettings> battleSettingsList;

        List<SoundEffect> soundEffects;
        
        //TileSet
        Tileset tileSet;

        //Timer
        Timer timer;        

        //Dictionaries
        Dictionary<GameObject, TrackingParticleSystem> trackingParticles;
        Dictionary<Texture2D, int> numberZombiesToSpawnDictionary;
        Dictionary<string, Texture2D> oneOfEachZombieList;
        Dictionary<string, Texture2D> oneOfEachAttackObjectList;
        Dictionary<string, AnimatedSprite> talkerTextDictionary;
        Dictionary<string, MapTypeSettings> mapTypeSettingDict;

        //Render Sort
        Comparison<GameObject> renderSort;

        //Img
        Texture2D vision;
        Texture2D healthbar;
        Texture2D bullet;
        Texture2D positiveEffect;
        Texture2D splashScreen;
        Texture2D explosion;
        Texture2D box;
        Texture2D xmark;
        Texture2D dialogueBox;
        Texture2D bloodTexture;
        Texture2D slashEffect;
        Texture2D soundWaveEffect;
        Texture2D menuSelectBubble;
        Texture2D controllerA;
        Texture2D controllerB;
        Texture2D controllerY;
        Texture2D controllerX;
        Texture2D controllerRightStick;
        Texture2D controllerLeftStick;
        Texture2D controllerLeft;
        Texture2D controllerRight;
        Texture2D controllerStart;
        Texture2D controllerRightTrigger;
        Texture2D controllerLeftTrigger;
        Texture2D healthpackTexture;
        Texture2D gutsTexture;
        Texture2D downArrow;
        Texture2D upArrow;
        Texture2D targetedIcon;
        Texture2D barIcon;
        Texture2D stars;

        //Spritebatch
        AlignedSpriteBatch spriteBatch;

        //Mouse State
        MouseState mouseState;

        //TileMapProperties
        TileMapProperties mazeRaceTileMapProperties;
        TileMapProperties battleTileMapProperties;

        //PreLevelEffect
        PreLevelEffects preLevelEffect;

        //Scoreboard
        Scoreboard scoreboard;

        //Effects
        Fireworks fireworks;
        BattleNumbers battleNumbers;

        //Tutorial
        Tutorial tut = new Tutorial();

        //Dialogue
        Dialogue dialogue;

        //Music
        SoundEffectInstance instance;
        Song introMusic;
        Song deathMusic;
        Song freezeScreenSong;

        //Battle
        BattleSettings battleSettings;
        #endregion

        /// <summary>
        /// Only in-memory objects are built here: no texture, song, sprite batch, tile set,
        /// scoreboard or dialogue is assigned, so those fields stay null until they are set
        /// elsewhere. Of all the menus created below, only the start menu is enabled.
        /// </summary>
        public ZombieGame()
        {
            // In XNA the GraphicsDeviceManager has to be created in the Game constructor; passing
            // this links it to the game, which uses it to create the graphics device once Run
            // starts.
            graphics = new GraphicsDeviceManager(this);
                
            //This entire section is important to get values INITIALIZED!!!
            tileMap = new TileMap();            
            // None of these assignments reads another field, so their order does not matter; each
            // collection simply gets its own empty instance.
            camera = new Camera();
            zombieList = new List<GameObject>();
            humanList = new List<GameObject>();
            neutralList = new List<GameObject>();
            renderList = new List<GameObject>();
            freezeCameraUntilDeadGameObjects = new List<GameObject>();
            deleteGameObjectList = new List<GameObject>();
            oneOfEachAttackObjectList = new Dictionary<string, Texture2D>();
            oneOfEachZombieList = new Dictionary<string, Texture2D>();
            numberZombiesToSpawnDictionary = new Dictionary<Texture2D, int>();
            attackObjectList = new List<AttackObject>();
            attackObjectToCreateList = new List<AttackObject>();
            deleteAttackObjectList = new List<AttackObject>();
            bosses = new List<GameObject>();
            miniBosses = new List<GameObject>();
            flockList = new List<Flock>();
            particles = new List<ParticleSystem>();
            deleteParticles = new List<ParticleSystem>();            
            onScreenMessages = new List<OnScreenMessage>();
            playerIndexList = new List<PlayerIndex>();
            tileMapProperties = new List<TileMapProperties>();
            quickTileMapProperties = new List<TileMapProperties>();
            tutorialMapProperties = new List<TileMapProperties>();
            backgroundMusic = new List<Song>();
            mazeRaceHighScores = new List<int>();
            mazeRaceHighScoresNames = new List<string>();
            quickPlayHighScores = new List<int>();
            quickPlayHighScoresNames = new List<string>();
            battleSettingsList = new List<BattleSettings>();
            preLevelEffects = new List<PreLevelEffects>();
            maps = new List<string>();

            //Assign IsMouseVisible
            IsMouseVisible = true;

            //Assign Menus
            pauseMenu = new Menu();
            startMenu = new Menu();            
            characterInfoMenu = new SkillMenu();      
            loadSaveGamesMenu = new Menu();
            createCharacterMenu = new Menu();
            characterEnterGameMenu = new Menu();
            exitGameMenu = new Menu();
            verifyDeleteSavedGameMenu = new Menu();
            gameOverMenu = new Menu();
            quickPlayMenu = new Menu();
            soundCheckMenu = new Menu();
            mazeRaceMenu = new Menu();
            autoTargetMenu = new Menu();
            campaignMenu = new Menu();
            loadCharacterMenu = new Menu();
            selectLevelMenu = new Menu();
            selectSkillsMenu = new Menu();
            battleMenu = new Menu();            
            battleSettingsMenu = new Menu();
            volumeMenu = new Menu();
            newControllerMenu = new Menu();
            endLevelMenu = new Menu();            

            //Enable start menu
            startMenu.Enabled = true;

            numberZombiesAtStart = new List<int>();

            //Initialize Players
            players = new List<MainCharacter>();            
                        
            //Timer
            timer = new Timer();

            //Dictionary
            trackingParticles = new Dictionary<GameObject, TrackingParticleSystem>();

            //Dictionaries
            mapTypeSettingDict = new Dictionary<string, MapTypeSettings>();
            talkerTextDictionary = new Dictionary<string, AnimatedSprite>();

            //SoundEffects
            soundEffects = new List<SoundEffect>();

            //Tutorial
            tutorialList = new List<int>();

            //Instantiate Effects
            fireworks = new Fireworks();
            battleNumbers = new BattleNumbers();            

            //Instantiate Battle
            battleSettings = new BattleSettings();

            //Instantiate PreLevelEffects
            preLevelEffect = new PreLevelEffects();

            //Render Sort
            renderSort = new Comparison<GameObject>(renderGameObjectCompare);            

            //Content
            Content.RootDirectory = "Content";

            // The component is added to Components so the game updates it every frame along with
            // its other components; XNA's Guide and signed-in gamer features depend on this
            // component being registered.
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
        }

        /// <summary>
        /// Compares the Y coordinates of the two sprites' positions and returns a negative, zero or
        /// positive result, so a sort with this comparison places objects from smallest Y to
        /// largest. For example, if a is at Y 100 and b is at Y 40, CompareTo returns a positive
        /// value and b goes before a. Both objects must have a non-null AnimatedSprite or the call
        /// throws a NullReferenceException. Equal Y values return 0, and List.Sort does not keep
        /// the earlier order of such objects.
        /// </summary>
        private static int renderGameObjectCompare(GameObject a, GameObject b)
        {
            // Only Y is compared, so X has no effect: two objects on the same row compare as equal
            // wherever they are horizontally.
            return a.AnimatedSprite.Position.Y.CompareTo(b.AnimatedSprite.Position.Y);
        }

        /// <summary>
        /// Exposes the private sprite batch field through the SpriteBatch type to code outside this
        /// class. The constructor never assigns spriteBatch, so reading this property before the
        /// field is set elsewhere returns null.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get
            {
                return spriteBatch;
            }
        }
    }
}
