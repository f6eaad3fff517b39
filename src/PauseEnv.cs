/*
 * Runs the pause menu over a snapshot of the game screen taken at construction. The cursor index
 * runs from 0 to 3 for resume, restart, instructions and quit; up, down or the left stick moves
 * it, wrapping at both ends, and pause or A confirms. showInstructions is -1 in menu mode;
 * otherwise it indexes one of three instruction pages, each confirm advances a page, and the last
 * page returns to the menu with the cursor on resume. render layers the snapshot, a
 * semi-transparent underlay, the menu, an arrow beside the selected option and any open page.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class PauseEnv : EnvBase
{
    public PauseEnv(int id, bool tutorial)
    {
        levelID = id;
        // Captures whichever env is current when this env is built, and that image stays the
        // backdrop for the whole pause.
        m_gameScreen = Game.getGame().getEnvStack().currentEnvAsTexture();
        m_pauseSelection = 0;
        loadAssets();

        this.tutorial = tutorial;

        // -1 means the menu is shown rather than an instruction page.
        showInstructions = -1;
    }

    private void loadAssets()
    {
        m_pauseUnderlay = new Animation("pauseScreenUnderlay", 0, false);
        m_pauseUnderlay.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.GUI).get("semiTransparentPixel"), new Rectangle(0, 0, 1, 1), 0, new Vector2(0f, 0f)));

        m_pauseScreen = new Animation("pauseMenu", 0, false);
        m_pauseScreen.addFrame(
            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.GUI).get("pauseMenu"), new Rectangle(0, 0, Game.kScreenWidth, Game.kScreenHeight), 0, new Vector2(0, 0)));

        m_arrows = new Animation("pauseMenuArrow", 0, false);
        m_arrows.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.GUI).get("pauseMenuArrow"), new Rectangle(0, 0, kArrowWidth, kArrowHeight), 0, new Vector2(0, 0)));
        instructionsScreenAnimation[0] = new Animation("instructionsScreen1", 0, false);
        instructionsScreenAnimation[0].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU).get("instructionsMenu1"), instructionsScreenRectangle, 0, new Vector2(0.0f, 0.0f)));
        instructionsScreenAnimation[1] = new Animation("instructionsScreen2", 0, false);
        instructionsScreenAnimation[1].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU).get("instructionsMenu2"), instructionsScreenRectangle, 0, new Vector2(0.0f, 0.0f)));
        instructionsScreenAnimation[2] = new Animation("instructionsScreen3", 0, false);
        instructionsScreenAnimation[2].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU).get("instructionsMenu3"), instructionsScreenRectangle, 0, new Vector2(0.0f, 0.0f)));
    }

    public override void update(double dt)
    {
        // Update input
        InputManager im = InputManager.getSingleton();
        // Input is refreshed here so the just-pressed checks below read this update's state.
        im.update();

        if (im.getJustPressedControlState(InputManager.PAUSE_BUTTON) || im.getJustPressedControlState(InputManager.A_BUTTON))
        {
            Game.getGame().getSoundManager().playOneSoundEffect(
                Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT).get("menu_select").sound, 1.0f);

            // Handle current cursor state
            if (showInstructions == -1)
            {
                switch (m_pauseSelection)
                {
                    case 0:
                        // Resume removes only this env.
                        m_parentStack.popOnce();
                        break;
                    case 1:
                        m_parentStack.popOnce();
                        // The FadeOutEnv is built after the first pop, so its snapshot comes from
                        // the stack as it is then. It fades for 2000 ms into a fresh LevelBase for
                        // the same level and tutorial flag.
                        m_parentStack.popOnce(new FadeOutEnv(new LevelBase((Levels.List)levelID, tutorial), 2000));
                        break;
                    case 2:
                        showInstructions = 0;
                        break;
                    case 3:
                        // Quit clears the whole stack and starts a new MenuBase.
                        m_parentStack.popAll(new MenuBase());
                        break;
                }
            }
            else
            {
                // Each confirm shows the next page; after page 2 the counter reaches 3, so the
                // menu returns with the cursor reset to resume.
                showInstructions++;

                if (showInstructions >= instructionScreenCount)
                {
                    showInstructions = -1;
                    m_pauseSelection = 0;
                }
            }
        }

        // Move menu cursor
        if (showInstructions == -1)
        {

            // A button press moves the cursor at once, but a held stick repeats only after
            // m_analogDelay counts down, once every 15 updates, since the delay counts calls
            // rather than time.
            if (im.getJustPressedControlState(InputManager.UP_BUTTON)
                || (InputManager.LEFT_ANALOG_UP && m_analogDelay <= 0))
            {
                m_pauseSelection--;
                m_analogDelay = 15;

                // Moving up from resume wraps to quit, and moving down from quit wraps to resume.
                if (m_pauseSelection < 0)
                {
                    m_pauseSelection = 3;
                }

                Game.getGame().getSoundManager().playOneSoundEffect(
                    Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT).get("menu_select").sound, 1.0f);
            }
            else if (im.getJustPressedControlState(InputManager.DOWN_BUTTON)
                || (InputManager.LEFT_ANALOG_DOWN && m_analogDelay <= 0))
            {
                m_pauseSelection++;
                m_analogDelay = 15;

                if (m_pauseSelection > 3)
                {
                    m_pauseSelection = 0;
                }

                Game.getGame().getSoundManager().playOneSoundEffect(
                    Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT).get("menu_select").sound, 1.0f);
            }
        }

        if (m_analogDelay > 0)
        {
            m_analogDelay--;
        }
    }

    public override void render()
    {
        Game.getGame().getSpriteBatch().Draw(m_gameScreen, new Vector2(0, 0), null, Color.White,
            0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, Priority.kHUDFar);
        // A 1x1 semi-transparent pixel stretched to screen size covers the snapshot.
        m_pauseUnderlay.render(Vector2.Zero, Color.White, SpriteEffects.None, Priority.kHUDMid, 0, new Vector2(Game.kScreenWidth, Game.kScreenHeight));
        m_pauseScreen.render(Vector2.Zero, Priority.kHUDNear);
        // Arrow positions are hard coded per option
        switch (m_pauseSelection)
        {
            case 0:
                m_arrows.render(new Vector2(kOptionPos, kResumeOption), Priority.kConsoleFar);
                break;
            case 1:
                m_arrows.render(new Vector2(kOptionPos, kRestartOption), Priority.kConsoleFar);
                break;
            case 2:
                m_arrows.render(new Vector2(kOptionPos, kInstOption), Priority.kConsoleFar);
                break;
            case 3:
                m_arrows.render(new Vector2(kOptionPos, kQuitOption), Priority.kConsoleFar);
                break;
        }

        if (showInstructions != -1)
        {
            // showInstructions is 0 to 2 here, because update sets it back to -1 once it reaches
            // instructionScreenCount.
            instructionsScreenAnimation[showInstructions].render(instructionsScreenPosition, Priority.kConsoleNear);
        }
    }

    /// <summary>
    /// Cast to Levels.List when the level is restarted.
    /// </summary>
    private int levelID;

    // Pause menu assets
    // Background will be an image of the current state of the game
    // This is required for the overlay
    private Texture2D m_gameScreen;

    // Overlay screens for the pause menu

    private Animation m_pauseUnderlay;
    private Animation m_pauseScreen;
    private Animation m_arrows;

    // Current selection for Pause Menu (Arrow)
    private int m_pauseSelection;
    /// <summary>
    /// The arrow's x and the y of each option, spaced 100 pixels apart, match options 0 to 3.
    /// </summary>
    private static int kOptionPos = 944;
    private static int kResumeOption = 260;
    private static int kRestartOption = 360;
    private static int kInstOption = 460;
    private static int kQuitOption = 560;
    private static int kArrowWidth = 268;
    private static int kArrowHeight = 127;
    /// <summary>
    /// Counts the updates left before a held stick may move the cursor again.
    /// </summary>
    private int m_analogDelay;

    private bool tutorial;

    // Assets for instructions screens
    private Animation[] instructionsScreenAnimation = new Animation[3];
    /// <summary>
    /// Must equal the array length and the number of pages loaded in loadAssets, because update
    /// uses it to end the instructions.
    /// </summary>
    private int instructionScreenCount = 3;
    private int showInstructions;
    private Rectangle instructionsScreenRectangle = new Rectangle(0, 0, 537, 682);
    private Vector2 instructionsScreenPosition = new Vector2(372f, 19f);

}
