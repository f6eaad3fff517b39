/*
 * Fades a snapshot of the screen, taken at construction, to black over millisToFade, then has the
 * parent stack pop this env in favour of the target.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class FadeOutEnv : EnvBase
{
    public FadeOutEnv(EnvBase target, double millisToFade) : base()
    {
        m_prevScreen = Game.getGame().getEnvStack().currentEnvAsTexture();
        m_fullTimer = millisToFade;
        m_timer = millisToFade;
        m_target = target;
    }

    public override void update(double dt)
    {
        m_timer -= dt;
        if (m_timer <= 0.0)
        {
            // The switch happens on the first update whose dt takes the timer to zero or below.
            m_parentStack.popOnce(m_target);
        }
    }

    public override void render()
    {
        Color tint = Color.White;

        // Held at 0 once the timer has run out, for the render that comes before the pop.
        double perc = System.Math.Max(0.0, m_timer / m_fullTimer);
        // With 2000 ms total and 500 ms elapsed, perc is 0.75 and each color channel becomes 191.
        byte val = (byte)(perc * 255);

        tint.R = val;
        tint.G = val;
        tint.B = val;

        Game.getGame().getSpriteBatch().Draw(m_prevScreen, new Vector2(0, 0), null, tint,
            0.0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, Priority.kHUDNear);
    }

    private Texture2D m_prevScreen;
    private double m_fullTimer;
    private double m_timer;
    private EnvBase m_target;
}
