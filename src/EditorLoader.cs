/*
 * Runs a level-choice menu for the editor. Each update reads input and moves the selected
 * Levels.List value, then clamps it. It prints the list to the console with the choice between
 * markers. On the pause button it replaces itself with an EditorEnv for that level, and on the
 * back button it pops itself.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

public class EditorLoader : EnvBase
{
    private Levels.List m_currChoice;

    public EditorLoader()
    {
        m_currChoice = Levels.List.kHandOfThor;
    }

    public override void update(double dt)
    {
        InputManager im = InputManager.getSingleton();
        im.update();
        if(im.getJustPressedControlState(InputManager.DOWN_BUTTON))
        {
            m_currChoice++;
        }
        else if (im.getJustPressedControlState(InputManager.UP_BUTTON))
        {
            m_currChoice--;
        }

        // The choice is clamped, not wrapped: up on kHandOfThor or down on kHandOfThor4 leaves it
        // where it was.
        if(m_currChoice < Levels.List.kHandOfThor)
        {
            m_currChoice = Levels.List.kHandOfThor;
        }
        if (m_currChoice >= Levels.List.kHandOfThor4 + 1)
        {
            m_currChoice = Levels.List.kHandOfThor4;
        }

        Console c = Game.getGame().getConsole();
        c.print("Load which level?");
        // Prints one line for each value until the index reaches 9, with a blank line for any
        // value after kHandOfThor4.
        for (Levels.List i = Levels.List.kHandOfThor; (int)i < 9; ++i)
        {
            if (i <= Levels.List.kHandOfThor4)
            {
                c.print((i == m_currChoice ? ">>" : "") + Levels.s_names[(int)i] + (i == m_currChoice ? "<<" : ""));
            }
            else
            {
                c.print("");
            }
        }

        if (im.getJustPressedControlState(InputManager.PAUSE_BUTTON))
        {
            m_parentStack.popOnce(new EditorEnv(m_currChoice));
        }
        else if (im.getJustPressedControlState(InputManager.BACK_BUTTON))
            m_parentStack.popOnce();
    }

    public override void render()
    {
    }
}
