using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// One rebindable action holding a gamepad button and a key, plus per-frame press state written by
/// InputManager.
/// </summary>
public class Control
{
    public Buttons button;
    public Keys key;

    public bool isPressed = false;
    public bool isToggled = false;
    public bool isJustPressed = false;
    public int justPressedValue = 0;

    /// <summary>
    /// Holds the InputManager character that identifies this control.
    /// </summary>
    public char type = 'n';

    public Control(Buttons button, Keys key, char type)
    {
        this.button = button;
        this.key = key;
        this.type = type;
    }

    public void changeKey(Keys key)
    {
        this.key = key;
    }

    public void changeButton(Buttons button)
    {
        this.button = button;
    }
}
