/*
 * Runs the game as one XNA Game instance, reached through getGame, which builds it on the first
 * call. The constructor fixes a 1280 by 720 window and adds the gamer services component.
 * LoadContent then creates the sprite batch, console, fonts, assets and sounds, and pushes the
 * first screen chosen by StartEnv. Each frame, Update advances the environment stack and console
 * by the elapsed milliseconds and exits when the stack returns false, and Draw renders both inside
 * one depth-sorted sprite batch. Shared state read elsewhere lives here too: the save device,
 * player index and flags such as AskSaveLoc.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

public class Game : Microsoft.Xna.Framework.Game
{
    private bool startup = true;

    //screen dimensions
    public static int kScreenWidth = 1280;
    public static int kScreenHeight = 720;

    //debugger
    public static bool debug = false;

    public static bool kConsoleOn = false;

    private GraphicsDeviceManager m_graphics;
    private EnvStack m_envStack;
    private AssetLibrary m_assetLibrary;
    private SpriteBatch m_spriteBatch;
    private Console m_console;
    private SoundManager m_soundManager;

    private static Game s_this = null;

    public StorageDevice SaveDevice
    {
        get { return this.savedevice; }
        set { this.savedevice = value; }
    }
    private StorageDevice savedevice;

    /// <summary>
    /// The constructor is private, so every class reaches the game, its sprite batch and its
    /// environment stack through this one lazily made instance.
    /// </summary>
    public static Game getGame()
    {
        if (s_this == null)
        {

            s_this = new Game();
        }
        return s_this;
    }

    private Game()
    {
        this.Window.Title = "The Angry Hand of God";
        this.Window.AllowUserResizing = false;
        Content.RootDirectory = "Content";

        this.m_graphics = new GraphicsDeviceManager(this);
        this.m_graphics.PreferredBackBufferWidth = kScreenWidth;
        this.m_graphics.PreferredBackBufferHeight = kScreenHeight;
        m_graphics.ApplyChanges();

        //needed for GamerServicesDispatcher
        Components.Add(new GamerServicesComponent(this));
    }

    protected override void Initialize()
    {
        base.Initialize();

    }

    /// <summary>
    /// Callback for StorageDevice.BeginShowSelector; stores the chosen device in storageDevice,
    /// which is a separate field from SaveDevice, the one EnvBase's save and load code reads.
    /// </summary>
    static void SelectStorageDevice(IAsyncResult result)
    {
        if (result != null && result.IsCompleted)
        {
            // Get the selected storage device.
            s_this.storageDevice = StorageDevice.EndShowSelector(result);
        }
    }

    /// <summary>
    /// Does the same as SelectStorageDevice.
    /// </summary>
    static void SaveUserData(IAsyncResult result)
    {
        if (result != null && result.IsCompleted)
        {
            // Get the selected storage device.
            s_this.storageDevice = StorageDevice.EndShowSelector(result);
        }
    }

    /// <summary>
    /// Order matters: the environment stack is assigned before the first screen is constructed,
    /// because EnvBase's constructor fetches it through getEnvStack.
    /// </summary>
    protected override void LoadContent()
    {
        m_spriteBatch = new SpriteBatch(GraphicsDevice);
        m_console = new Console(Content);

        HUD.loadFonts(Content);
        ScoreBoard.loadFonts(Content);

        m_assetLibrary = new AssetLibrary();
        m_soundManager = new SoundManager();
        m_assetLibrary.loadAssetImagesFromDisk(Content);
        m_assetLibrary.loadSoundAndMusic(Content);

         m_envStack = new EnvStack();
         // A null or unrecognised StartEnv falls through to the menu.
         switch (startenv)
         {
             case "final":
                 m_envStack.push(new FinalLevelBase());
                 break;
             case "editor":
                 // The editor speaks through the console, and debug draws the hit boxes.
                 debug = true;
                 kConsoleOn = true;
                 m_envStack.push(new EditorLoader());
                 break;
             default:
                 m_envStack.push(new MenuBase());
                 break;
         }

         base.LoadContent();
    }

    public EnvStack getEnvStack()
    {
        return m_envStack;
    }

    public AssetLibrary getAssetLibrary()
    {
        return m_assetLibrary;
    }

    public SoundManager getSoundManager()
    {
        return m_soundManager;
    }

    public SpriteBatch getSpriteBatch()
    {
        return m_spriteBatch;
    }

    public Console getConsole()
    {
        return m_console;
    }

    public GraphicsDeviceManager getGraphics()
    {
        return m_graphics;
    }

    public StorageDevice storageDevice 
    {
        get { return m_storageDevice; }
        set { m_storageDevice = value;  }
    }

    public PlayerIndex PlayerNum
    {
        get { return playernum; }
        set { playernum = value; }
    }
    private PlayerIndex playernum;

    /// <summary>
    /// The first screen, from the command line: "final" for the final fight stage, "editor" for the
    /// level editor, anything else for the menu.
    /// </summary>
    public string StartEnv
    {
        get { return startenv; }
        set { this.startenv = value; }
    }
    private string startenv;

    public bool StartUp
    {
        get { return startup; }
        set { this.startup = value; }
    }

    public bool Unlock
    {
        get { return showunlockscreen; }
        set { this.showunlockscreen = value; }
    }

    public bool AskSaveLoc
    {
        get { return asksaveloc; }
        set { this.asksaveloc = value; }
    }

    private StorageDevice m_storageDevice;
    private bool showunlockscreen;
    private bool asksaveloc;

    public SignedInGamer Gamer
    {
        get { return gamer; }
        set { this.gamer = value; }
    }
    private SignedInGamer gamer;

    protected override void Update(GameTime dt)
    {
        base.Update(dt);

        // Nothing advances while the window is inactive or the Guide overlay is showing, so the
        // elapsed time of those frames is dropped.
        if (IsActive && !Guide.IsVisible)
        {
            // A false result from the stack ends the game.
            if (!m_envStack.update(dt.ElapsedGameTime.TotalMilliseconds))
            {
                this.Exit();
            }
            m_console.update(dt.ElapsedGameTime.TotalMilliseconds);
        }

    }

    protected override void Draw(GameTime dt)
    {
        m_graphics.GraphicsDevice.Clear(Color.Black);
        // BackToFront sorting lets each Draw call's layer depth, with 0 in front, decide what
        // covers what, whatever the call order.
        m_spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);

        // The console is drawn even while the window is inactive; the screens are not.
        m_console.render();

        if (this.IsActive)
        {
            m_envStack.render();
        }
       
        m_spriteBatch.End();

        base.Draw(dt);
    }

    protected override void OnExiting(object sender, ExitingEventArgs args)
    {
        base.OnExiting(sender, args);
    }
}
