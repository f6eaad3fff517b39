/*
 * Plays a list of sprite-sheet frames. update adds up elapsed milliseconds and steps
 * currentFrameNum each time the current frame's hold time is used up, and the render overloads
 * draw the current frame through the game's shared SpriteBatch. setFrameRate turns frameRate into
 * millisecondsPerFrame, and each frame can stretch that with its own waitTime. Looping animations
 * wrap to frame 0; others stop on the last frame and set isFinished. Sprite effects passed to a
 * render overload are stored and reused by later calls that pass none.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

public class Animation
{
    public String name;
    public int frameRate = 12;
    public Boolean loopable;
    public List<Frame> frames;

    /// <summary>
    /// Derived from frameRate by setMillisecondsPerFrameRate; a value written here directly is
    /// replaced on the next setFrameRate call.
    /// </summary>
    public double millisecondsPerFrame;
    /// <summary>
    /// Time carried over from earlier updates that has not yet paid for a whole frame; the
    /// remainder after each step is kept, so short updates add up.
    /// </summary>
    public double timeSinceLastFrame;
    private int currentFrameNum;

    private Vector2 origin;
    public Boolean isFinished;

	private SpriteEffects spriteEffects;

    /// <summary>
    /// Starts with an empty frame list; update and render index into it, so frames must be added
    /// with addFrame before either is called.
    /// </summary>
    public Animation(String name, int frameRate, Boolean loopable)
    {
        init();

        this.name = name;
        this.setFrameRate(frameRate);

        origin = new Vector2(0, 0);
        this.loopable = loopable;
        this.setMillisecondsPerFrameRate();
    }

    public Animation(String name, int frameRate, Boolean loopable, List<Frame> frames)
    {
        init();

        this.name = name;
        this.setFrameRate(frameRate);

        origin = new Vector2(0, 0);
        // Replaces the empty list made by init with the caller's list object itself, so later
        // changes to that list show up in this animation.
        this.frames = frames;
        this.loopable = loopable;
        this.setMillisecondsPerFrameRate();
    }

    private void init()
    {
        frames = new List<Frame>();
        loopable = true;
        currentFrameNum = 0;
        timeSinceLastFrame = 0;
		spriteEffects = new SpriteEffects();
    }

    public void setCurrentFrame(int num)
    {
        // An out-of-range number is ignored and the current frame stays; timeSinceLastFrame is
        // left as it was.
        if (num < this.frames.Count && num >= 0)
        {
            
            currentFrameNum = num;
        }
    }

    private void setMillisecondsPerFrameRate()
    {
        // A rate of zero leaves millisecondsPerFrame at its earlier value; gotoNextFrame never
        // advances at rate zero in any case.
        if (frameRate == 0)
        {
            return;
        }
        // Integer division: 12 frames per second gives 1000 / 12 = 83 ms, not 83.33.
        millisecondsPerFrame = 1000 / frameRate;
    }

    public void addFrame(Frame frame)
    {
        this.frames.Add(frame);
    }

    public void setLoopable(Boolean loopable)
    {
        this.loopable = loopable;
    }

	public int getFrameNumber()
	{
		return currentFrameNum;
	}

    public int getTotalFrames()
    {
        return this.frames.Count;
    }

    /// <summary>
    /// Each frame is held for (waitTime + 1) * millisecondsPerFrame, so waitTime 2 at 83 ms holds
    /// it 249 ms. One long update can step several frames, because the loop keeps paying out frame
    /// times until the remainder is smaller than the current frame's time. The test is strict, so a
    /// remainder exactly equal to the frame time waits for the next update.
    /// </summary>
    private void gotoNextFrame(double timeElapsed)
    {
        if (frameRate > 0)
        {
            double frameTime = (frames[currentFrameNum].waitTime + 1) * millisecondsPerFrame;
            timeSinceLastFrame = timeSinceLastFrame + timeElapsed;
            while (timeSinceLastFrame > frameTime)
            {
                timeSinceLastFrame = timeSinceLastFrame - frameTime;
                this.currentFrameNum++;
                if (this.currentFrameNum >= this.frames.Count)
                {
                    if (this.loopable)
                    {
                        this.currentFrameNum = 0;
                    }
                    else
                    {
                        // A non-looping animation is clamped to its last frame; if time is still
                        // left, later passes step past the end and clamp back again, which uses up
                        // the surplus instead of keeping it.
                        this.currentFrameNum = frames.Count - 1;
                        isFinished = true;
                    }
                }
                // Recomputed because the new frame may have a different waitTime.
                frameTime = (frames[currentFrameNum].waitTime + 1) * millisecondsPerFrame;
            }
        }
    }

    public void setFrameRate(int framerate)
    {
        // Negative rates are stored as 0, which freezes playback in gotoNextFrame.
        if (framerate < 0)
        {
            frameRate = 0;
        }
        else
        {
            this.frameRate = framerate;
        }
        setMillisecondsPerFrameRate();
    }

    public void setEffects(SpriteEffects spriteEffects)
    {
        this.spriteEffects = spriteEffects;
    }

    public void update(double timeElapsed)
    {
        this.gotoNextFrame(timeElapsed);
    }

    public void render(Vector2 position)
    {
        // The short overloads draw in white, which keeps the sprite's own colours, and reuse the
        // stored sprite effects.
        this.render(position, new Color(1.0f, 1.0f, 1.0f), this.spriteEffects, 0);
    }

	public void render(Vector2 position, float depth)
	{
		this.render(position, new Color(1.0f, 1.0f, 1.0f), this.spriteEffects, depth);
	}

	public void render(Vector2 position, float depth, float rotation)
	{
		this.render(position, new Color(1.0f, 1.0f, 1.0f), this.spriteEffects, depth, rotation);
	}

	public void render(Vector2 position, float depth, float rotation, Vector2 scale, float clipY)
	{
		// Passes -1 as clipX, which the clipping overload widens to the full frame width, so only
		// the height is cut.
		this.render(position, new Color(1.0f, 1.0f, 1.0f), this.spriteEffects, depth, rotation, scale, -1, clipY);
	}

	public void render(Vector2 position, float depth, Vector2 scale)
	{
		this.render(position, new Color(1.0f, 1.0f, 1.0f), this.spriteEffects, depth, 0, scale);
	}

	public void render(Vector2 position, SpriteEffects effects, float depth)
	{
		// Storing the effects here means later overloads without an effects argument keep drawing
		// with them.
		this.setEffects(effects);
		this.render(position, new Color(1.0f, 1.0f, 1.0f), this.spriteEffects, depth);
	}

    public void render(Vector2 position, Color color, SpriteEffects effects, float depth)
    {
		this.setEffects(effects);

        Frame frame = frames[currentFrameNum];
        // Game begins the batch with BackToFront sorting, so depth, not call order, decides which
        // sprite covers which.
        Game.getGame().getSpriteBatch().Draw(frame.asset.spriteSheet, position, frame.sourceRectangle,
            color, 0.0f, frame.origin, 1f, this.spriteEffects, depth);
    }

	public void render(Vector2 position, Color color, SpriteEffects effects, float depth, float rotation)
	{
		this.setEffects(effects);

		Frame frame = frames[currentFrameNum];
        Game.getGame().getSpriteBatch().Draw(frame.asset.spriteSheet, position, frame.sourceRectangle,
			color, rotation, frame.origin, 1f, this.spriteEffects, depth);
	}

	public void render(Vector2 position, Color color, SpriteEffects effects, float depth, float rotation, Vector2 scale)
	{
		this.setEffects(effects);

		Frame frame = frames[currentFrameNum];
        Game.getGame().getSpriteBatch().Draw(frame.asset.spriteSheet, position, frame.sourceRectangle,
			color, rotation, frame.origin, scale, this.spriteEffects, depth);
	}

    /// <summary>
    /// clipX and clipY crop the source rectangle from its top-left corner, so the frame's right and
    /// bottom parts are not drawn. For a 64 by 32 frame, clipY 10 draws the top 10 rows at full
    /// width.
    /// </summary>
    public void render(Vector2 position, Color color, SpriteEffects effects, float depth, float rotation, Vector2 scale, float clipX, float clipY)
	{
		this.setEffects(effects);

		Frame frame = frames[currentFrameNum];

        Rectangle src = frame.sourceRectangle;

        // A negative or oversized clip means no cut on that axis; a clip of exactly 0 draws
        // nothing and returns.
        if (clipX < 0 || clipX > frame.sourceRectangle.Width)
        {
            clipX = frame.sourceRectangle.Width;
        }

        if (clipX == 0)
        {
            return;
        }

        if (clipY < 0 || clipY > frame.sourceRectangle.Height)
        {
            clipY = frame.sourceRectangle.Height;
        }

        if (clipY == 0)
        {
            return;
        }

        // The casts drop fractions, so a clip of 9.7 keeps 9 pixels.
        src = new Rectangle(frame.sourceRectangle.X, frame.sourceRectangle.Y, (int)clipX, (int)clipY);

        Game.getGame().getSpriteBatch().Draw(frame.asset.spriteSheet, position, src,
			color, rotation, frame.origin, scale, this.spriteEffects, depth);
	}
}
