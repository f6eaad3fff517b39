using Microsoft.Xna.Framework.Input;

/**
 * A class for tracking single button presses within a single button state; toggles and 'just presses'
 */
public class Control
{
    //Various attributes regarding a control
    public bool isPressed;
    public bool isToggled;
    public bool isJustPressed;

    public char controlName = ' ';
    public Buttons button; //Used to identify a XBox 360 button
    public Keys key;       //Used to identify a keyboard button
    /// <summary>
    /// Cycles a held button must wait before registering as just pressed again; the default of 1
    /// allows it every cycle.
    /// </summary>
    public int justPressedWaitTime = 1;   //The amount of cycles before the button becomes another 'just pressed'
    public int justPressedValue;

    /// <summary>
    /// Holds the InputManager character that identifies this control.
    /// </summary>
    public char type = 'n';
    /**
     * Generic construcor for control class. Upon instantiation a control can have three identities; button (used for XBox controller), key (used for the keyboard)
     * and controlName (a letter which will identify the control to the macroscopic input manager). Toggles are initially off. You should not worry about that!
     */
    public Control(Buttons button, Keys key, char controlName)
    {
        this.button = button;
        this.key = key;
        this.controlName = controlName;
        this.type = controlName;
    }

    //A method for setting the toggle. This will return the new toggle state
    public bool setToggle(bool isToggled)
    {
        this.isToggled = isToggled;
        return this.isToggled;
    }

    //Change what control triggers this control
    public void changeButton(Buttons button)
    {
        this.button = button;
    }

    //Change what key triggers this control
    public void changeKey(Keys key)
    {
        this.key = key;
    }
}
