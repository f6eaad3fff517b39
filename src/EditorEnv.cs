/*
 * Runs a level editor on top of the environment stack. The constructor loads the level's spawn
 * points into live objects and aims the camera at the HandOfThor spawn if there is one. Each
 * update reads keyboard, gamepad-style controls and the mouse to pan the camera, pick a type, set
 * the placement height and depth, and add or delete objects. It also prints readouts to the
 * console. The pause control writes the object list back out as spawn data before handing over to
 * a LevelBase for the same level; render draws the objects, the selection highlight, a preview of
 * the next object and the cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

public class EditorEnv : EnvBase
{
    /// <summary>
    /// Side length in pixels of the square white texture, which serves both as the mouse cursor
    /// and, stretched to a rectangle, as the selection highlight.
    /// </summary>
    private static int kCursorSize = 4;

    // input handler for this environment
    private class UserMouse
    {
        /// <summary>
        /// Button states from the previous update call, kept so the edge checks below can compare
        /// them with the current ones.
        /// </summary>
        private bool m_prevLeftPressed;
        private bool m_prevRightPressed;

        /// <summary>
        /// Button states sampled by the most recent update call.
        /// </summary>
        private bool m_leftPressed;
        private bool m_rightPressed;

        private Vector2 m_position;

        /// <summary>
        /// Everything starts released, so a button already held on the first update reads as just
        /// pressed.
        /// </summary>
        public UserMouse()
        {
            m_prevLeftPressed      = false;
            m_prevRightPressed     = false;

            m_leftPressed = false;
            m_rightPressed = false;

            m_position = Vector2.Zero;
        }

        // Updates the mouse based on the current state.
        public void update()
        {
            // Current states must be copied into the previous ones before sampling; in the other
            // order both would always match and no press or release would ever be seen.
            m_prevLeftPressed  = m_leftPressed;
            m_prevRightPressed = m_rightPressed;

            MouseState currentState = Mouse.GetState();

            // Pixel coordinates in the game window, as Mouse.GetState reports them.
            m_position = new Vector2(currentState.X, currentState.Y);

            m_leftPressed = currentState.LeftButton == ButtonState.Pressed;
            m_rightPressed = currentState.RightButton == ButtonState.Pressed;
        }

        // Checks if left and/or right mouse button was pressed.
        // Returns true only if the mouse button was just pressed
        public bool leftPressed()  { return (m_leftPressed  && !m_prevLeftPressed); }
        /// <summary>
        /// Edges are measured between two consecutive update calls, so they last exactly one
        /// update; calling update twice in a frame would swallow them.
        /// </summary>
        public bool rightPressed() { return (m_rightPressed && !m_prevRightPressed); }

        // Checks if left and/or right mouse button is being held down
        public bool leftHeld()  { return (m_leftPressed);  }
        public bool rightHeld() { return (m_rightPressed); }

        // Checks if left and/or right mouse button was released.
        // Returns true only if the mouse button was just released.
        public bool leftReleased() { return (!m_leftPressed && m_prevLeftPressed); }
        public bool rightReleased() { return (!m_rightPressed && m_prevRightPressed); }

        // Gets the current (x, y) position of the user's mouse.
        public Vector2 getPosition() { return m_position; }
    }

    /// <summary>
    /// Level identifier used for loading and saving the spawn data and for starting the level on
    /// pause.
    /// </summary>
    private Levels.List m_name;
    /// <summary>
    /// Built in the constructor as a kCursorSize square of plain white so that draw tints give it
    /// any color.
    /// </summary>
    private Texture2D m_mouseTex;

    private EditorCamera m_camera;
    /// <summary>
    /// Every placed object, in the order it was loaded or added; SaveData writes them out in this
    /// order.
    /// </summary>
    private List<CollidableObject> m_objectList;

    private UserMouse m_mouse;
    /// <summary>
    /// Preview of the type about to be placed; it follows the cursor but is not part of
    /// m_objectList, so it is never saved.
    /// </summary>
    private CollidableObject m_mouseObject;
    /// <summary>
    /// Object under the cursor whose type matches the current working type; rebuilt on every update
    /// and null when nothing matches.
    /// </summary>
    private CollidableObject m_currentSelection;
    /// <summary>
    /// Placement depth, kept between 0 and 2000 by update.
    /// </summary>
    private int m_currentZ;
    /// <summary>
    /// Placement height; while toggleYLimit is set it is never allowed above HUD.GroundLevel.
    /// </summary>
    private int m_currentY;
    /// <summary>
    /// Index into m_workingTypes for the type that is placed and selected.
    /// </summary>
    private int m_currentType;

    /// <summary>
    /// Flipped by the P key; when false the ground-level cap on m_currentY is lifted.
    /// </summary>
    private Boolean toggleYLimit = true;
    /// <summary>
    /// Keyboard state from the last update, used only to detect the frame on which P goes down.
    /// </summary>
    private KeyboardState m_prevKeyState;

    /// <summary>
    /// Placeable types in cycling order, 34 entries with indexes 0 to 33; index 0, HandOfThor, is
    /// the starting type.
    /// </summary>
    private ObjectFactory.TypeEnum[] m_workingTypes =
    {
        ObjectFactory.TypeEnum.HandOfThor,
        ObjectFactory.TypeEnum.Human,
        ObjectFactory.TypeEnum.SmallBuilding,
        ObjectFactory.TypeEnum.MedBuilding,
        ObjectFactory.TypeEnum.LargeBuilding,
        ObjectFactory.TypeEnum.Skyscraper,
        ObjectFactory.TypeEnum.Powerline,
        ObjectFactory.TypeEnum.Powerline2,
        ObjectFactory.TypeEnum.Powerline3,
        ObjectFactory.TypeEnum.Powerline4,
        ObjectFactory.TypeEnum.Transformer,
        ObjectFactory.TypeEnum.Transformer2,
        ObjectFactory.TypeEnum.Tree,
        ObjectFactory.TypeEnum.LightningRod,
        ObjectFactory.TypeEnum.Tower,
        ObjectFactory.TypeEnum.GasStation,
        ObjectFactory.TypeEnum.GasTank,
        ObjectFactory.TypeEnum.FireHydrant,
        ObjectFactory.TypeEnum.WaterTower,
        ObjectFactory.TypeEnum.Car,
        ObjectFactory.TypeEnum.GasTruck,
        ObjectFactory.TypeEnum.Helicopter,
        ObjectFactory.TypeEnum.Elephant,
        ObjectFactory.TypeEnum.FrontCloud,
        ObjectFactory.TypeEnum.BackCloud,
        ObjectFactory.TypeEnum.Sky,
        ObjectFactory.TypeEnum.Hills,
        ObjectFactory.TypeEnum.Street,
        ObjectFactory.TypeEnum.Pope,
        ObjectFactory.TypeEnum.FireTruck,
        ObjectFactory.TypeEnum.HumanLeft,
        ObjectFactory.TypeEnum.TutSign1,
        ObjectFactory.TypeEnum.TutSign2,
        ObjectFactory.TypeEnum.TutSign3
    };

    public EditorEnv(Levels.List levelname)
    {


        // Any playing sound is stopped on entering the editor.
        Game.getGame().getSoundManager().stopSound();
        m_mouse = new UserMouse();

        m_name = levelname;

        m_mouseTex = new Texture2D(Game.getGame().getGraphics().GraphicsDevice, kCursorSize, kCursorSize);

        // One white Color per pixel, kCursorSize squared in all, fills the cursor texture.
        Color[] colors = new Color[kCursorSize * kCursorSize];
        for (int i = 0; i < colors.Length; ++i)
            colors[i] = Color.White;

        m_mouseTex.SetData<Color>(colors);

        // Vector3.Zero doubles as "no hand found", so a HandOfThor spawned exactly at the origin
        // is treated like a missing one.
        Vector3 handPos = Vector3.Zero;

        List<SpawnPoint> spawnList = LoadSpawnList(m_name);

        m_objectList = new List<CollidableObject>();
        // Each spawn point becomes a live object; if several are HandOfThor, the last one's
        // position sets the camera.
        foreach (SpawnPoint point in spawnList)
        {
            m_objectList.Add(point.spawn());

            if (point.getType() == ObjectFactory.TypeEnum.HandOfThor)
                handPos = point.getPosition();
        }

        // The camera is offset half a screen left of the hand and a full screen height above it;
        // for example a hand at X 1000 with a screen width of 800 gives a camera X of 600.
        if (handPos != Vector3.Zero)
            m_camera = new EditorCamera(new Vector3(handPos.X - (Game.kScreenWidth / 2), handPos.Y - Game.kScreenHeight, 0.0f));
        else
            m_camera = new EditorCamera(new Vector3(0, HUD.GroundLevel - Game.kScreenHeight, 0.0f));

        // Depth starts at the front, the lower end of the 0 to 2000 range.
        m_currentZ = 0;
        // New objects start at ground level, the same cap that the height limit enforces.
        m_currentY = HUD.GroundLevel;
        m_currentType = 0;

        // The preview starts at the origin; the first update moves it to the cursor.
        m_mouseObject = ObjectFactory.get(m_workingTypes[m_currentType], Vector3.Zero);
    }

    // save the current state of the level to the corresponding .spawn file
    private void SaveData()
    {
        // Rebuilds spawn data from scratch, keeping only each object's position and type, and
        // passes the same list to both save calls.
        List<SpawnPoint> spawnList = new List<SpawnPoint>();
        foreach (CollidableObject obj in m_objectList)
            spawnList.Add(new SpawnPoint(obj.position, obj.myType));

        SaveSpawnList(spawnList, m_name);
        SaveSpawnLog(spawnList, m_name);
    }

    /// <summary>
    /// Hit-tests a window position against the object's hit box as projected to the screen by
    /// ObjToRect.
    /// </summary>
    private bool PointIsInside(Vector2 screenPos, CollidableObject obj)
    {
        if (ObjToRect(obj).Contains((int)screenPos.X, (int)screenPos.Y))
            return true;

        return false;
    }

    private Rectangle ObjToRect(CollidableObject obj)
    {
        // The min X/Y corner is projected at the max Z and the max X/Y corner at the min Z.
        Vector3 screenMin = Camera.worldToScreen(new Vector3(obj.collisionMin.X, obj.collisionMin.Y, obj.collisionMax.Z));
        Vector3 screenMax = Camera.worldToScreen(new Vector3(obj.collisionMax.X, obj.collisionMax.Y, obj.collisionMin.Z));

        // The rectangle is anchored at the projected min corner, and Math.Abs keeps width and
        // height non-negative whichever way the projection flips the axes.
        return new Rectangle((int)screenMin.X,
                             (int)screenMin.Y,
                             (int)Math.Abs(screenMax.X - screenMin.X),
                             (int)Math.Abs(screenMin.Y - screenMax.Y));
    }

    /// <summary>
    /// Input must be refreshed before any control is read; the edge checks and the placement and
    /// selection logic depend on the updated mouse and keyboard states.
    /// </summary>
    public override void update(double dt)
    {
        InputManager input = InputManager.getSingleton();

        input.update();
        m_mouse.update();


        // Vertical and horizontal panning are independent, so diagonals work; up wins over down
        // and left over right when both are held.
        if (input.getControlState(InputManager.UP_BUTTON))
            m_camera.moveUp();
        else if (input.getControlState(InputManager.DOWN_BUTTON))
            m_camera.moveDown();

        if (input.getControlState(InputManager.LEFT_BUTTON))
            m_camera.moveLeft();
        else if (input.getControlState(InputManager.RIGHT_BUTTON))
            m_camera.moveRight();

        // Back leaves for the menu without saving; pause saves first, then pops the editor once
        // and pushes a LevelBase for the same level.
        if (input.getJustPressedControlState(InputManager.BACK_BUTTON))
            m_parentStack.popAll(new MenuBase());
        else if (input.getJustPressedControlState(InputManager.PAUSE_BUTTON))
        {
            SaveData();
            m_parentStack.popOnce(new LevelBase(m_name, true));
        }

        // Left arrow steps forward and right arrow steps back, both wrapping: from index 33
        // forward gives 0, and from 0 back gives 33.
        if (input.getJustPressedControlState(InputManager.LEFT_ARROW_BUTTON))
        {
            m_currentType = m_currentType + 1 >= m_workingTypes.Length ? 0 : m_currentType + 1;
            // A fresh preview of the new type is created at the cursor's world X and the current
            // height and depth.
            m_mouseObject = ObjectFactory.get(m_workingTypes[m_currentType],
                                              new Vector3(Camera.screenToWorld(m_mouse.getPosition()).X, m_currentY, m_currentZ));
        }
        else if (input.getJustPressedControlState(InputManager.RIGHT_ARROW_BUTTON))
        {
            m_currentType = m_currentType - 1 < 0 ? m_workingTypes.Length - 1 : m_currentType - 1;
            m_mouseObject = ObjectFactory.get(m_workingTypes[m_currentType],
                                              new Vector3(Camera.screenToWorld(m_mouse.getPosition()).X, m_currentY, m_currentZ));
        }
        else if (input.getJustPressedControlState(InputManager.STATE_BUTTON))
        {
            // Cycles the shared display mode HitBox, Conductivity, Explosion, Splash, Attract and
            // back to HitBox; any other value is left as it is.
            switch (Game.getGame().getEnvStack().edit_display)
            {
                case "HitBox":
                    Game.getGame().getEnvStack().edit_display = "Conductivity";
                    break;
                case "Conductivity":
                    Game.getGame().getEnvStack().edit_display = "Explosion";
                    break;
                case "Explosion":
                    Game.getGame().getEnvStack().edit_display = "Splash";
                    break;
                case "Splash":
                    Game.getGame().getEnvStack().edit_display = "Attract";
                    break;
                case "Attract":
                    Game.getGame().getEnvStack().edit_display = "HitBox";
                    break;
            }
        }

        // Keys are polled every frame, so holding one moves height or depth steadily, 50 units per
        // frame for coarse keys and 1 for fine ones.
        KeyboardState currState = Keyboard.GetState();

        // Only one key is handled per frame because of the else-if chain, and the height keys take
        // precedence over the depth keys.
        if (currState.IsKeyDown(Keys.X)) m_currentY -= 50;
        else if (currState.IsKeyDown(Keys.C)) m_currentY--;
        else if (currState.IsKeyDown(Keys.V)) m_currentY++;
        else if (currState.IsKeyDown(Keys.B)) m_currentY += 50;

        else if (currState.IsKeyDown(Keys.G)) m_currentZ -= 50;
        else if (currState.IsKeyDown(Keys.N)) m_currentZ--;
        else if (currState.IsKeyDown(Keys.M)) m_currentZ++;
        else if (currState.IsKeyDown(Keys.F)) m_currentZ += 50;

        // Depth is clamped to 0 through 2000 after any change.
        if (m_currentZ < 0)
            m_currentZ = 0;
        else if (m_currentZ > 2000)
            m_currentZ = 2000;

        // Height is capped at ground level only while the limit toggle is on. There is no lower bound.
        if (m_currentY > HUD.GroundLevel && toggleYLimit)
            m_currentY = HUD.GroundLevel;

        // This flips once per press: only on the frame the key goes down.
        if (currState.IsKeyDown(Keys.P) && !m_prevKeyState.IsKeyDown(Keys.P))
            toggleYLimit = !toggleYLimit;
        // Stored after the P check so that the next frame can compare against this one.
        m_prevKeyState = currState;
        // O resets the camera to the default view used when no hand exists, and does so on every
        // frame it is held.
        if (currState.IsKeyDown(Keys.O))
            m_camera = new EditorCamera(new Vector3(0, HUD.GroundLevel - Game.kScreenHeight, 0.0f));

        // A left click adds a new object of the current type; only its X comes from the mouse,
        // while height and depth come from m_currentY and m_currentZ.
        if (m_mouse.leftPressed())
        {
            CollidableObject newObj = ObjectFactory.get(m_workingTypes[m_currentType],
                                                        new Vector3(Camera.screenToWorld(m_mouse.getPosition()).X, m_currentY, m_currentZ));
            m_objectList.Add(newObj);
        }

        // Right click deletes the selection found on the previous update, before it is recomputed
        // below, so the list is never changed during the loop.
        if (m_mouse.rightPressed() && m_currentSelection != null)
            m_objectList.Remove(m_currentSelection);

        // When several matching objects overlap the cursor, the last one in list order wins;
        // objects of other types can never be selected.
        m_currentSelection = null;
        foreach (CollidableObject obj in m_objectList)
        {
            // Only objects that are ViewableObject get their editor update.
            if (typeof(ViewableObject).IsAssignableFrom(obj.GetType()))
                ((ViewableObject)obj).editorUpdate();

            if (PointIsInside(m_mouse.getPosition(), obj) && obj.myType.myType == m_workingTypes[m_currentType])
                m_currentSelection = obj;
        }

        // The selection line is printed on every update, whether or not something is selected.
        if (m_currentSelection != null)
            Game.getGame().getConsole().print("Selected: " + m_currentSelection.myType);
        else
            Game.getGame().getConsole().print("Selected: None");

        // The offset is taken before the position is overwritten so the hit box moves by the same
        // amount; a preview at X 100 with the cursor at X 130 gets offset 30, added to both
        // collisionMin and collisionMax.
        Vector3 objOffset = new Vector3(Camera.screenToWorld(m_mouse.getPosition()).X, m_currentY, m_currentZ) - m_mouseObject.position;
        m_mouseObject.position = new Vector3(Camera.screenToWorld(m_mouse.getPosition()).X, m_currentY, m_currentZ);
        m_mouseObject.collisionMin += objOffset;
        m_mouseObject.collisionMax += objOffset;
        if (typeof(ViewableObject).IsAssignableFrom(m_mouseObject.GetType()))
            ((ViewableObject)m_mouseObject).editorUpdate();

        // Shows where a left click would place an object next to the raw world position of the
        // cursor.
        Game.getGame().getConsole().print("ObjectPosition: " + new Vector3(Camera.screenToWorld(m_mouse.getPosition()).X, m_currentY, m_currentZ).ToString());
        Game.getGame().getConsole().print("MousePosition:  " + Camera.screenToWorld(m_mouse.getPosition()).ToString());
        // Extra readouts for the preview object depend on the display mode; types that have no
        // matching area print nothing.
        switch (Game.getGame().getEnvStack().edit_display)
        {
            case "HitBox":
                Game.getGame().getConsole().print("Hit Box Dimensions: " + (m_mouseObject.collisionMax - m_mouseObject.collisionMin).ToString());
                Game.getGame().getConsole().print("Hit Box Min Coords: " + m_mouseObject.collisionMin.ToString());
                Game.getGame().getConsole().print("Hit Box Max Coords: " + m_mouseObject.collisionMax.ToString());
                break;
            case "Conductivity":
                // Only a DestructableObject has a conduction area; the box grows on each side by
                // the scale times its size, so width 20 with scale 0.5 grows 10 per side to 40.
                if (!(m_mouseObject is DestructableObject)){
                    break;
                }
                DestructableObject destruct = (DestructableObject)m_mouseObject;
                float destuctScale = destruct.conductionAffectScale;
                float lengthExpand = destuctScale * (m_mouseObject.collisionMax.X - m_mouseObject.collisionMin.X);
                float widthExpand = destuctScale * (m_mouseObject.collisionMax.Y - m_mouseObject.collisionMin.Y);
                float heightExpand = destuctScale * (m_mouseObject.collisionMax.Z - m_mouseObject.collisionMin.Z);
                Vector3 ConMin = new Vector3(m_mouseObject.collisionMin.X - lengthExpand, m_mouseObject.collisionMin.Y - widthExpand, m_mouseObject.collisionMin.Z - heightExpand);
                Vector3 ConMax = new Vector3(m_mouseObject.collisionMax.X + lengthExpand, m_mouseObject.collisionMax.Y + widthExpand, m_mouseObject.collisionMax.Z + heightExpand);
                Game.getGame().getConsole().print("Conductivity Dimensions: " + (ConMax - ConMin).ToString());
                Game.getGame().getConsole().print("Conductivity Min Coords: " + ConMin.ToString());
                Game.getGame().getConsole().print("Conductivity Max Coords: " + ConMax.ToString());
                break;
            case "Explosion":
                // An ExplosiveObject uses explosionAffectSize, grown the same way as the
                // conduction box.
                if (m_mouseObject is ExplosiveObject){
                    ExplosiveObject explosion = (ExplosiveObject)m_mouseObject;
                    float explosionScale = explosion.explosionAffectSize;
                    float explosionLengthExpand = explosionScale * (m_mouseObject.collisionMax.X - m_mouseObject.collisionMin.X);
                    float explosionWidthExpand = explosionScale * (m_mouseObject.collisionMax.Y - m_mouseObject.collisionMin.Y);
                    float explosionHeightExpand = explosionScale * (m_mouseObject.collisionMax.Z - m_mouseObject.collisionMin.Z);
                    Vector3 ExpMin = new Vector3(m_mouseObject.collisionMin.X - explosionLengthExpand, m_mouseObject.collisionMin.Y - explosionWidthExpand, m_mouseObject.collisionMin.Z - explosionHeightExpand);
                    Vector3 ExpMax = new Vector3(m_mouseObject.collisionMax.X + explosionLengthExpand, m_mouseObject.collisionMax.Y + explosionWidthExpand, m_mouseObject.collisionMax.Z + explosionHeightExpand);
                    Game.getGame().getConsole().print("Explosion Dimensions: " + (ExpMax - ExpMin).ToString());
                    Game.getGame().getConsole().print("Explosion Min Coords: " + ExpMin.ToString());
                    Game.getGame().getConsole().print("Explosion Max Coords: " + ExpMax.ToString());
                    break;
                }
                else if (m_mouseObject.myType.Equals(VehicleObject.Type.GasTruck))
                {
                    VehicleObject explosion = (VehicleObject)m_mouseObject;
                    float explosionScale = explosion.explosionAffectArea;
                    float explosionLengthExpand = explosionScale * (m_mouseObject.collisionMax.X - m_mouseObject.collisionMin.X);
                    float explosionWidthExpand = explosionScale * (m_mouseObject.collisionMax.Y - m_mouseObject.collisionMin.Y);
                    float explosionHeightExpand = explosionScale * (m_mouseObject.collisionMax.Z - m_mouseObject.collisionMin.Z);
                    Vector3 ExpMin = new Vector3(m_mouseObject.collisionMin.X - explosionLengthExpand, m_mouseObject.collisionMin.Y - explosionWidthExpand, m_mouseObject.collisionMin.Z - explosionHeightExpand);
                    Vector3 ExpMax = new Vector3(m_mouseObject.collisionMax.X + explosionLengthExpand, m_mouseObject.collisionMax.Y + explosionWidthExpand, m_mouseObject.collisionMax.Z + explosionHeightExpand);
                    Game.getGame().getConsole().print("Explosion Dimensions: " + (ExpMax - ExpMin).ToString());
                    Game.getGame().getConsole().print("Explosion Min Coords: " + ExpMin.ToString());
                    Game.getGame().getConsole().print("Explosion Max Coords: " + ExpMax.ToString());
                    break;
                }
                break;
            case "Splash":
                // A WaterpropObject uses splashAffectSize; otherwise a fire truck preview falls to
                // the VehicleObject branch below.
                if (m_mouseObject is WaterpropObject){
                    WaterpropObject splash = (WaterpropObject)m_mouseObject;
                    float splashScale = splash.splashAffectSize;
                    float splashLengthExpand = splashScale * (m_mouseObject.collisionMax.X - m_mouseObject.collisionMin.X);
                    float splashWidthExpand = splashScale * (m_mouseObject.collisionMax.Y - m_mouseObject.collisionMin.Y);
                    float splashHeightExpand = splashScale * (m_mouseObject.collisionMax.Z - m_mouseObject.collisionMin.Z);
                    Vector3 ExpMin = new Vector3(m_mouseObject.collisionMin.X - splashLengthExpand, m_mouseObject.collisionMin.Y - splashWidthExpand, m_mouseObject.collisionMin.Z - splashHeightExpand);
                    Vector3 ExpMax = new Vector3(m_mouseObject.collisionMax.X + splashLengthExpand, m_mouseObject.collisionMax.Y + splashWidthExpand, m_mouseObject.collisionMax.Z + splashHeightExpand);
                    Game.getGame().getConsole().print("Splash Dimensions: " + (ExpMax - ExpMin).ToString());
                    Game.getGame().getConsole().print("Splash Min Coords: " + ExpMin.ToString());
                    Game.getGame().getConsole().print("Splash Max Coords: " + ExpMax.ToString());
                    break;
                }
                else if (m_mouseObject.myType.Equals(VehicleObject.Type.Firetruck))
                {
                    // Same per-side growth as above, driven by the vehicle's splashAffectArea.
                    VehicleObject splash = (VehicleObject)m_mouseObject;
                    float splashScale = splash.splashAffectArea;
                    float splashLengthExpand = splashScale * (m_mouseObject.collisionMax.X - m_mouseObject.collisionMin.X);
                    float splashWidthExpand = splashScale * (m_mouseObject.collisionMax.Y - m_mouseObject.collisionMin.Y);
                    float splashHeightExpand = splashScale * (m_mouseObject.collisionMax.Z - m_mouseObject.collisionMin.Z);
                    Vector3 ExpMin = new Vector3(m_mouseObject.collisionMin.X - splashLengthExpand, m_mouseObject.collisionMin.Y - splashWidthExpand, m_mouseObject.collisionMin.Z - splashHeightExpand);
                    Vector3 ExpMax = new Vector3(m_mouseObject.collisionMax.X + splashLengthExpand, m_mouseObject.collisionMax.Y + splashWidthExpand, m_mouseObject.collisionMax.Z + splashHeightExpand);
                    Game.getGame().getConsole().print("Splash Dimensions: " + (ExpMax - ExpMin).ToString());
                    Game.getGame().getConsole().print("Splash Min Coords: " + ExpMin.ToString());
                    Game.getGame().getConsole().print("Splash Max Coords: " + ExpMax.ToString());
                    break;
                }
                break;
            case "Attract":
                // Only an AbsorberObject has an attraction area, grown by attractAffectScale in
                // the same way.
                if (m_mouseObject is AbsorberObject){
                    AbsorberObject absorb = (AbsorberObject)m_mouseObject;
                    float absorbScale = absorb.attractAffectScale;
                    float absorbLengthExpand = absorbScale * (m_mouseObject.collisionMax.X - m_mouseObject.collisionMin.X);
                    float absorbWidthExpand = absorbScale * (m_mouseObject.collisionMax.Y - m_mouseObject.collisionMin.Y);
                    float absorbHeightExpand = absorbScale * (m_mouseObject.collisionMax.Z - m_mouseObject.collisionMin.Z);
                    Vector3 AttMin = new Vector3(m_mouseObject.collisionMin.X - absorbLengthExpand, m_mouseObject.collisionMin.Y - absorbWidthExpand, m_mouseObject.collisionMin.Z - absorbHeightExpand);
                    Vector3 AttMax = new Vector3(m_mouseObject.collisionMax.X + absorbLengthExpand, m_mouseObject.collisionMax.Y + absorbWidthExpand, m_mouseObject.collisionMax.Z + absorbHeightExpand);
                    Game.getGame().getConsole().print("Attraction Dimensions: " + (AttMax - AttMin).ToString());
                    Game.getGame().getConsole().print("Attraction Min Coords: " + AttMin.ToString());
                    Game.getGame().getConsole().print("Attraction Max Coords: " + AttMax.ToString());
                }
                break;
        }
        // The current mode is printed last on every update.
        Game.getGame().getConsole().print("Display Mode: " + Game.getGame().getEnvStack().edit_display);
    }

    /// <summary>
    /// Draw order sets layering: each highlight sits under its object, and the preview and then the
    /// cursor go on top of the whole level.
    /// </summary>
    public override void render()
    {
        foreach (CollidableObject obj in m_objectList)
        {
            // The selected object gets the white texture stretched over its projected hit box,
            // tinted red at half alpha.
            if (obj == m_currentSelection)
                Game.getGame().getSpriteBatch().Draw(m_mouseTex, ObjToRect(obj), new Color(255, 0, 0, 128));
            
            obj.draw();
        }

        // The preview is drawn every frame, even though it is not a placed object.
        m_mouseObject.draw();

        // The cursor square is drawn with its top-left corner at the pointer position.
        Game.getGame().getSpriteBatch().Draw(m_mouseTex, m_mouse.getPosition(), Color.White);
    }
}
