using System.Collections.Generic;

/// <summary>
/// EndGameBase.cs
/// 
/// class to describe the EndGame scene, which should usually brag a bit about the completion of the game.
/// Never completed/implemented before ship.  Some cut scene frames built, and that's about it.
/// </summary>
class EndGameBase : EnvBase
{
    List<Animation> cutsceneFrames;
    int currentFrame;

    EnvBase m_target;

    public EndGameBase(EnvBase target)
    {
        m_target = target;
        init();
    }

    /// <summary>
    /// Loads up basic menu stuff.  Still unimplemented
    /// </summary>
    private void init()
    {
        currentFrame = 0;
        cutsceneFrames = new List<Animation>();
    }

    private void propagateCutsceneFrames()
    {
    }

    private void goToNextFrame()
    {
        currentFrame++;
        // Completion fires once the index moves past the last frame. With an empty frame list, the
        // first advance completes right away.
        if (currentFrame > cutsceneFrames.Count - 1)
        {
            animComplete();
        }
    }

    /// <summary>
    /// If this is done, return to entering the level
    /// </summary>
    private void animComplete()
    {
        // Returns control to the environment this scene was given at construction.
        m_parentStack.popOnce(m_target);
    }

    //***************************************
    //*       Required overrides            *
    //***************************************

    override public void render()
    {
        // With no frame at this index, as after init, nothing is drawn.
        if (currentFrame < cutsceneFrames.Count)
            cutsceneFrames[currentFrame].render(new Microsoft.Xna.Framework.Vector2(0,0));
    }

    override public void update(double dt)
    {
    }
}
