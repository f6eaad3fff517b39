using System.Linq; using System.Text;
using Microsoft.Xna.Framework;

/// <summary>
/// Holds one frame of an animation: which asset, which part of it, how long to show it, and its
/// origin.
/// </summary>
public class Frame
{
    public int waitTime;
    public int currentTime;
    public Asset asset;
    public Rectangle sourceRectangle;
    public Vector2 origin;

    /**
     *Frame Tells the engine how to render each microframe while doing so for an
     *animation.   Frame has many duties that are subject to change and may not
     *be easily understood for the way that the current engine handles them,
     *however they should be pretty straightforward to anyone who is familiar
     *with how SpriteBatch.Draw works in XNA.
     *
     *@param asset - this tells Frame which asset to use, it should only be
     *               of the following: png, jpg, or jpeg.
     *
     *@param sourceRectangle - This tells frame which part of the image you
     *                         would like to use in your actual animation
     *                         frame.  You can think of this as a 
     *                         sub-rectangle of the original image.
     *
     * @param waitTime - How long the engine should wait until going to the next
     *                   frame.  If the value is zero then it will go with the
     *                   next frame automatically, if it is less than zero then
     *                   the frame will be infinite in length until an
     *                   interrupt comes along.   
     *
     * @param origin - This is the origin of the image 
     */
    public Frame(Asset asset, Rectangle sourceRectangle, int waitTime, Vector2 origin)
    {
        this.asset = asset;
        this.sourceRectangle = sourceRectangle;
        this.waitTime = waitTime;
        // The countdown starts at the full wait time.
        this.currentTime = waitTime;
        this.origin = origin;

        // This clamp only changes the parameter; the stored waitTime and currentTime keep a
        // negative value, and the comment above treats a negative value as endless.
        if(waitTime < 0)
        {
            waitTime = 0;
        }
    }
}
