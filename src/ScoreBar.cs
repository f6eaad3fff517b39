/*
 * Draws the score line for the level on top of the environment stack: the current score against
 * the possible total, and under it the latest change, green or red, fading out over two seconds.
 * scoreChanged sets the baseline and restarts the fade, update runs the fade down and draw renders
 * both lines. Every score lookup casts the current environment to LevelBase, so it can only be
 * used while a level is on top.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class ScoreBar
{
    private Vector2 offset = new Vector2(10, 10);
    private static SpriteFont s_font;                 // Font for UI elements
    /// <summary>
    /// 1 just after a change, falling towards 0; used as the alpha of the change line.
    /// </summary>
    private float fadeout = 0.0f;
    private int prevScore = 0;

    public ScoreBar()
    {
    }

    public void loadAssets()
    {
    }
    public static void loadFonts(Microsoft.Xna.Framework.Content.ContentManager content)
    {
        s_font = content.Load<SpriteFont>("fonts/NoticeFont");
    }

    public void draw()
    {
        Game.getGame().getSpriteBatch().DrawString(s_font, getScore(), offset, Color.White, 0,
            new Vector2(-45, 0), 1, SpriteEffects.None, Priority.kHUDNear);
        Game.getGame().getSpriteBatch().DrawString(s_font, getScoreChange(), offset + new Vector2(0, 30),
            new Color(scoreChangePositive() ? Color.Green.ToVector3() : Color.Red.ToVector3()) * fadeout,
            0, new Vector2(-45, 0), 1, SpriteEffects.None, Priority.kHUDNear);
    }

    public string getScore()
    {
        return "$ " + ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Score.getScore()
            + " million / " + ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Score.possibleDestruction + " million";
    }

    public string getScoreChange()
    {
        return " " + (scoreChangePositive() ? "+" : "-") + " " + (scoreChangePositive() 
            ? ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Score.getScore() - prevScore 
            : prevScore - ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Score.getScore()) 
            + " million";
    }

    public bool scoreChangePositive()
    {
        return ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Score.getScore() >= prevScore;
    }

    public void scoreChanged()
    {
        // The baseline is taken only when no fade is running, so changes during a fade count
        // against the same baseline. From a baseline of 10, a score of 25 shows "+ 15 million" in
        // green and a score of 7 shows "- 3 million" in red.
        if (fadeout <= 0.0f)
        {
            this.prevScore = ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Score.getScore();
        }
        this.fadeout = 1.0f;
    }

    public void update(double timeElapsed)
    {
        if (fadeout > 0.0f)
        {
            // Drops by elapsed milliseconds / 2000, so a full fade from 1 lasts about 2000 ms.
            this.fadeout -= (float)timeElapsed / 2000;
        }
    }
}
