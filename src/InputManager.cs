/*
 * Tracks a fixed set of game controls, each reachable by a pad button or a keyboard key and named
 * by a one-character id, and reports whether each is held or was just pressed, plus direction
 * flags from both thumbsticks. A single lazily created instance builds its control list on
 * construction and records each control's list position in a static index field. Once per frame,
 * update polls the pad of Game's PlayerNum and the keyboard and rewrites every control's flags and
 * the static stick booleans. Queries and remaps go through getIndex, which turns a character id
 * into that list position.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

public class InputManager
{
    private InputManager()
    {
        propigateControls();
    }

    /// <summary>
    /// Creates the instance on the first call and returns the same one on every later call, so the
    /// controls list is built once.
    /// </summary>
    public static InputManager getSingleton()
    {
        if (im == null)
        {
            im = new InputManager();
        }
        return im;
    }

    private static InputManager im = null;
   
    /// <summary>
    /// Public character ids for each control; getIndex compares against their current values, so
    /// reassigning one changes which character a query must pass. Each paired INDEX field stays -1
    /// until propigateControls stores the list position.
    /// </summary>
    public static char LEFT_BUTTON = 'q';
    private static int LEFT_INDEX = -1;
    public static char RIGHT_BUTTON= 'w';
    private static int RIGHT_INDEX = -1;
    public static char LEFT_ARROW_BUTTON = 'e';
    private static int LEFT_ARROW_INDEX = -1;
    public static char RIGHT_ARROW_BUTTON = 'r';
    private static int RIGHT_ARROW_INDEX = -1;
    public static char UP_BUTTON = 't';
    private static int UP_INDEX = -1;
    public static char DOWN_BUTTON = 'y';
    private static int DOWN_INDEX = -1;
    public static char PAUSE_BUTTON = 'u';
    private static int PAUSE_INDEX = -1;
    public static char BACK_BUTTON = 'i';
    private static int BACK_INDEX = -1;
    public static char SHOOT_BUTTON = 'o';
    private static int SHOOT_INDEX = -1;
    public static char A_BUTTON = 'p';
    private static int A_BUTTON_INDEX = -1;
    public static char B_BUTTON = 'k';
    private static int B_BUTTON_INDEX = -1;
    public static char STATE_BUTTON = 'l';
    private static int STATE_BUTTON_INDEX = -1;

    /// <summary>
    /// Filled by propigateControls in the order of its calls; the static index fields point into
    /// it.
    /// </summary>
    public List<Control> controls;
    /// <summary>
    /// Direction flags written by checkControls from the right and left thumbsticks; a direction is
    /// true only while its axis is beyond analogThreshold.
    /// </summary>
    public static bool RIGHT_ANALOG_UP = false;
    public static bool RIGHT_ANALOG_DOWN = false;
    public static bool RIGHT_ANALOG_LEFT = false;
    public static bool RIGHT_ANALOG_RIGHT = false;

    public static bool LEFT_ANALOG_UP = false;
    public static bool LEFT_ANALOG_DOWN = false;
    public static bool LEFT_ANALOG_LEFT = false;
    public static bool LEFT_ANALOG_RIGHT = false;

    private float analogThreshold = 0.25f;

    /// <summary>
    /// Appends a new control and returns its position, found by searching from the end of the list,
    /// which for the freshly appended entry is the last index.
    /// </summary>
    public int addControl(Char controlType, Buttons button, Keys key)
    {
        Control control = new Control(button, key, controlType);
        controls.Add(control);
        return controls.LastIndexOf(control);

    }

    /// <summary>
    /// Must run once per frame before the get...State queries, since isJustPressed stays true only
    /// for the one poll in which a press begins.
    /// </summary>
    public void checkControls()
    {

        // While the game is starting up, the first pad from One to Four holding Start becomes
        // PlayerNum; if none does, PlayerNum keeps its value.
        if (Game.getGame().StartUp)
        {
            GamePadState playerOne = GamePad.GetState(PlayerIndex.One);
            if (playerOne.IsButtonDown(Buttons.Start))
            {
                Game.getGame().PlayerNum = PlayerIndex.One;
            }
            else
            {
                GamePadState playerTwo = GamePad.GetState(PlayerIndex.Two);
                if (playerTwo.IsButtonDown(Buttons.Start))
                {
                    Game.getGame().PlayerNum = PlayerIndex.Two;
                }
                else
                {
                    GamePadState playerThree = GamePad.GetState(PlayerIndex.Three);
                    if (playerThree.IsButtonDown(Buttons.Start))
                    {
                        Game.getGame().PlayerNum = PlayerIndex.Three;
                    } else {
                        GamePadState playerFour = GamePad.GetState(PlayerIndex.Four);
                        if (playerFour.IsButtonDown(Buttons.Start)) {

                            Game.getGame().PlayerNum = PlayerIndex.Four;
                        }
                    }
                }
            }
        }

        for (int i = 0; i < controls.Count; i++)
        {
            
                Control control = controls[i];
                // A control counts as held if either its button on the active player's pad or its
                // key is down, so either input can drive it.
                if (GamePad.GetState(Game.getGame().PlayerNum).IsButtonDown(control.button) || Keyboard.GetState().IsKeyDown(control.key))
                {
                    control.isPressed = true;

                    // Edge detection: justPressedValue 0 means the control was not held at the
                    // last poll. Holding for three polls gives isJustPressed true, false, false;
                    // releasing resets the value so the next press reports true again.
                    if (control.justPressedValue == 0)
                    {
                        control.isJustPressed = true;
                        control.justPressedValue = 1;
                    }
                    else if (control.justPressedValue == 1)
                    {
                        control.isJustPressed = false;

                    }
                }
                else
                {
                    control.justPressedValue = 0;
                    control.isPressed = false;
                    control.isJustPressed = false;
                }
            
           
        }

        // Each axis sets two flags against a dead zone of analogThreshold: with Left.X at 0.3
        // LEFT_ANALOG_RIGHT is true and LEFT_ANALOG_LEFT false; at 0.2 or -0.2 both are false.
        if (GamePad.GetState(Game.getGame().PlayerNum).ThumbSticks.Left.X > analogThreshold)
        {
            InputManager.LEFT_ANALOG_RIGHT = true;
        }
        else
        {
            InputManager.LEFT_ANALOG_RIGHT = false;
        }
        if (GamePad.GetState(Game.getGame().PlayerNum).ThumbSticks.Left.X < -analogThreshold)
        {
            InputManager.LEFT_ANALOG_LEFT = true;
        }
        else
        {
            InputManager.LEFT_ANALOG_LEFT = false;
        }
        if (GamePad.GetState(Game.getGame().PlayerNum).ThumbSticks.Left.Y > analogThreshold)
        {
            InputManager.LEFT_ANALOG_UP = true;
        }
        else
        {
            InputManager.LEFT_ANALOG_UP = false;
        }
        if (GamePad.GetState(Game.getGame().PlayerNum).ThumbSticks.Left.Y < -analogThreshold)
        {
            InputManager.LEFT_ANALOG_DOWN = true;
        }
        else
        {
            InputManager.LEFT_ANALOG_DOWN = false;
        }
        if (GamePad.GetState(Game.getGame().PlayerNum).ThumbSticks.Right.X > analogThreshold)
        {
            InputManager.RIGHT_ANALOG_RIGHT = true;
        }
        else
        {
            InputManager.RIGHT_ANALOG_RIGHT = false;
        }
        if (GamePad.GetState(Game.getGame().PlayerNum).ThumbSticks.Right.X < -analogThreshold)
        {
            InputManager.RIGHT_ANALOG_LEFT = true;
        }
        else
        {
            InputManager.RIGHT_ANALOG_LEFT = false;
        }
        if (GamePad.GetState(Game.getGame().PlayerNum).ThumbSticks.Right.Y > analogThreshold)
        {
            InputManager.RIGHT_ANALOG_UP = true;
        }
        else
        {
            InputManager.RIGHT_ANALOG_UP = false;
        }
        if (GamePad.GetState(Game.getGame().PlayerNum).ThumbSticks.Right.Y < -analogThreshold)
        {
            InputManager.RIGHT_ANALOG_DOWN = true;
        }
        else
        {
            InputManager.RIGHT_ANALOG_DOWN = false;
        }
       
    }

    /// <summary>
    /// Rebuilds the list from scratch with twelve default bindings; the order of the calls fixes
    /// each control's list position.
    /// </summary>
    public void propigateControls()
    {

        controls = new List<Control>();

        UP_INDEX = this.addControl(UP_BUTTON, Buttons.DPadUp, Keys.W);
        LEFT_INDEX = this.addControl(LEFT_BUTTON, Buttons.DPadLeft, Keys.A);
        DOWN_INDEX = this.addControl(DOWN_BUTTON, Buttons.DPadDown, Keys.S);
        RIGHT_INDEX = this.addControl(RIGHT_BUTTON, Buttons.DPadRight, Keys.D);
        LEFT_ARROW_INDEX = this.addControl(LEFT_ARROW_BUTTON, Buttons.LeftShoulder, Keys.Left);
        RIGHT_ARROW_INDEX = this.addControl(RIGHT_ARROW_BUTTON, Buttons.RightShoulder, Keys.Right);
        PAUSE_INDEX = this.addControl(PAUSE_BUTTON, Buttons.Start, Keys.Enter);
        BACK_INDEX = this.addControl(BACK_BUTTON, Buttons.Back, Keys.Escape);
        SHOOT_INDEX = this.addControl(SHOOT_BUTTON, Buttons.RightTrigger, Keys.Space);
        // Enter is bound to both PAUSE and A, and Escape to both BACK and B, so one key press sets
        // two controls.
        A_BUTTON_INDEX = this.addControl(A_BUTTON, Buttons.A, Keys.Enter);
        B_BUTTON_INDEX = this.addControl(B_BUTTON, Buttons.B, Keys.Escape);
        STATE_BUTTON_INDEX = this.addControl(STATE_BUTTON, Buttons.Y, Keys.L);
    
    }

    public void update()
    {
        this.checkControls();
    }

    /// <summary>
    /// Replaces both bindings of an existing control; the overloads below change only one. The
    /// control keeps its list position.
    /// </summary>
    public void modifyControl(Char controlType, Buttons button, Keys key)
    {
        Control control = controls[getIndex(controlType)];

        control.changeKey(key);
        control.changeButton(button);

    }

    public void modifyControl(Char controlType, Buttons button)
    {
        Control control = controls[getIndex(controlType)];

        control.changeButton(button);
    }

    public void modifyControl(Char controlType, Keys key)
    {
        Control control = controls[getIndex(controlType)];

        control.changeKey(key);
    }

    /// <summary>
    /// Checks ids in a fixed order and returns the first match, so if two ids hold the same
    /// character the earlier check wins.
    /// </summary>
    private int getIndex(Char controlType)
    {
        if (controlType == LEFT_BUTTON)
        {
            return LEFT_INDEX;
        }
        if (controlType == RIGHT_BUTTON)
        {
            return RIGHT_INDEX;
        }
        if (controlType == LEFT_ARROW_BUTTON)
        {
            return LEFT_ARROW_INDEX;
        }
        if (controlType == RIGHT_ARROW_BUTTON)
        {
            return RIGHT_ARROW_INDEX;
        }
        if (controlType == UP_BUTTON)
        {
            return UP_INDEX;
        }
        if (controlType == DOWN_BUTTON)
        {
            return DOWN_INDEX;
        }
        if (controlType == BACK_BUTTON)
        {
            return BACK_INDEX;
        }
        if (controlType == PAUSE_BUTTON)
        {
            return PAUSE_INDEX;
        }
        if (controlType == SHOOT_BUTTON)
        {
            return SHOOT_INDEX;
        }
        if (controlType == A_BUTTON)
        {
            return A_BUTTON_INDEX;
        }
        if (controlType == B_BUTTON)
        {
            return B_BUTTON_INDEX;
        }
        if (controlType == STATE_BUTTON)
        {
            return STATE_BUTTON_INDEX;
        }
        // An unrecognised id yields 120, beyond the twelve entries, so the callers that index the
        // list with it get ArgumentOutOfRangeException.
        return 120;
    }

    /// <summary>
    /// Reads the held flag as of the last update; no polling happens here.
    /// </summary>
    public bool getControlState(Char inputType)
    {
        return controls[getIndex(inputType)].isPressed;
    }

    public bool getToggledControlState(Char inputType)
    {
        return controls[getIndex(inputType)].isToggled;
    }

    /// <summary>
    /// True only for the single update in which the control went from released to held.
    /// </summary>
    public bool getJustPressedControlState(Char inputType)
    {
        return controls[getIndex(inputType)].isJustPressed;
    }

}
