/*
 * An editor camera that pans in fixed 20-unit steps along X or Y each time a move method is
 * called. Z is never changed, and the view matrix picks up the new position on the next update.
 */
using Microsoft.Xna.Framework;

public class EditorCamera : Camera
{
    /// <summary>
    /// Step size for each move call, in the same units as the camera position.
    /// </summary>
    private static float kVelocity = 20.0f;
    private float m_scale;

    public EditorCamera(Vector3 position)
        : base(position)
    {
        m_scale = 1.0f;
    }

    public override void update(double dt)
    {
        // Recalc the view matrix of this camera, as it's position has changed
        base.update(dt);
    }

    public void setScale(float scale)
    {
        m_scale = scale;
    }

    private void move(Vector2 vel)
    {
        // Z is zero, so only X and Y change.
        Vector3 post = new Vector3(vel, 0.0f);
        s_position += post;
    }

    public void moveUp()
    {
        // Up uses negative Y, so Y grows downward on screen.
        this.move(new Vector2(0.0f, -EditorCamera.kVelocity));

    }

    public void moveDown()
    {
        this.move(new Vector2(0.0f, EditorCamera.kVelocity));
    }

    public void moveLeft()
    {
        this.move(new Vector2(-EditorCamera.kVelocity, 0.0f));
    }

    public void moveRight()
    {
        this.move(new Vector2(EditorCamera.kVelocity, 0.0f));
    }
}
