/*
 * Holds a list of cutscene animations and an index into it, and draws the animation at that index.
 * Once the index runs past the list's end, it replaces the top of its parent stack with the
 * environment it was given.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

class BeginGameBase : EnvBase {

    private List<Animation> cutsceneFrames;
    private int currentFrame;
    private EnvBase m_target;

    public BeginGameBase(EnvBase target)
    {
      this.m_target = target;
      init();
    }

    private void init()
    {
      this.currentFrame = 0;
      this.cutsceneFrames = new List<Animation>();
    }

    private void propagateCutsceneFrames()
    {
    }

    private void goToNextFrame()
    {
      currentFrame += 1;

      // With the index starting at 0, a three-frame list finishes on the third advance, when the
      // index becomes 3 > 2; an empty list finishes on the first.
      if(currentFrame > cutsceneFrames.Count - 1)
      {
        animComplete();
      }
    }

    private void animComplete() {
        m_parentStack.popOnce(m_target);
    }


    public override void render() {
      // Nothing is drawn while the frame list has no frame at this index.
      if (currentFrame < cutsceneFrames.Count)
        cutsceneFrames[currentFrame].render(new Vector2(0, 0));
    }

    public override void update(double dt)
    {
    }
}
