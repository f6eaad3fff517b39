/*
 * Keeps a stack of environments whose top one is updated and rendered each frame. push, popOnce
 * and popAll only record a request in m_state and m_target. update applies that request before
 * updating the new top, so a change asked for during an environment's own update takes effect on
 * the next call. Only one request is held, so a later call before the next update replaces an
 * earlier one. render also overlays a warning image while the gamepad is not connected outside
 * start-up.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using System.Linq;

public class EnvStack
{
    private enum State
    {
        kState_INVALID = -1,
        kState_Idle,
        kState_Push,
        kState_PopOnce,
        kState_PopAll,
    };

    private Stack<EnvBase> m_stack;
    private State m_state;
    /// <summary>
    /// Environment to push after the requested change, or null for none; it is reset to null once
    /// the request is applied.
    /// </summary>
    private EnvBase m_target;

    private string editor_display;
    public string edit_display { get { return editor_display; } set { editor_display = value; } }

    Animation warningScreenAnimation;

    public EnvStack()
    {
        m_stack = new Stack<EnvBase>();
        m_target = null;
        m_state = State.kState_Idle;
        editor_display = "HitBox";

        warningScreenAnimation = new Animation("warningScreen", 0, false);

        warningScreenAnimation.addFrame(new Frame(
            Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU).get("warningControllerMissing"), 
            new Rectangle(0,0,681,537), 
            0, 
            new Vector2(0,0)));
    }

    /// <summary>
    /// Returns the top without removing it; on an empty stack Peek throws
    /// InvalidOperationException.
    /// </summary>
    public EnvBase currentEnv()
    {
        return m_stack.Peek();
    }

    /// <summary>
    /// Draws the top environment into a new screen-sized render target cleared to transparent. It
    /// then restores the previous targets so later drawing is unaffected, and returns the target as
    /// a texture.
    /// </summary>
    public Texture2D currentEnvAsTexture()
    {
        GraphicsDeviceManager gdm = Game.getGame().getGraphics();
        RenderTarget2D rt = new RenderTarget2D(gdm.GraphicsDevice, Game.kScreenWidth, Game.kScreenHeight);

        RenderTargetBinding[] old = gdm.GraphicsDevice.GetRenderTargets();
        gdm.GraphicsDevice.SetRenderTarget(rt);
        gdm.GraphicsDevice.Clear(ClearOptions.Target, new Color(255,255,255,0), 0, 0);

        Game.getGame().getSpriteBatch().Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);
        m_stack.Peek().render();
        Game.getGame().getSpriteBatch().End();

        gdm.GraphicsDevice.SetRenderTargets(old);

        return rt;
    }

    public bool update(double dt)
    {
        switch (m_state)
        {
            case State.kState_Push:
                {
                    m_stack.Push(m_target);
                    break;
                }
            case State.kState_PopOnce:
                {
                    // Replaces the top when a target is given and otherwise just removes it; Pop
                    // on an empty stack throws.
                    m_stack.Pop();
                    if (m_target != null)
                        m_stack.Push(m_target);
                    break;
                }
            case State.kState_PopAll:
                {
                    m_stack.Clear();
                    if (m_target != null)
                        m_stack.Push(m_target);
                    break;
                }
            default: break;
        }
        if (m_state != State.kState_Idle)
        {
            Game.getGame().getConsole().print("Transitioning to: " + (m_stack.Count() <= 0 ? "None" : m_stack.Peek().ToString()));
            m_state = State.kState_Idle;
            m_target = null;
        }

        // False tells the caller no environment is left, for example after popAll with no target.
        if (m_stack.Count() <= 0)
            return false;
        EnvBase current = m_stack.Peek();
        current.update(dt);
        return true;
    }

    public void render()
    {
        m_stack.Peek().render();

        if (!GamePad.GetState(Game.getGame().PlayerNum).IsConnected && !Game.getGame().StartUp)
        {
            // Centres the 681 by 537 image on screen; integer division rounds any odd leftover
            // down.
            warningScreenAnimation.render(new Vector2((Game.kScreenWidth - 681) / 2, (Game.kScreenHeight - 537) / 2));
        }
    }

    public void push(EnvBase target)
    {
        m_state = State.kState_Push;
        m_target = target;
    }

    public void popOnce() { popOnce(null); }
    public void popOnce(EnvBase target)
    {
        m_state = State.kState_PopOnce;
        m_target = target;
    }

    public void popAll() { popAll(null); }
    public void popAll(EnvBase target)
    {
        m_state = State.kState_PopAll;
        m_target = target;
    }
}
