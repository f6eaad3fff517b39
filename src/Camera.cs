using System;
using Microsoft.Xna.Framework;

/// <summary>
/// Maps world coordinates to screen coordinates. Z shifts the image up at half its value and sets
/// draw depth; s_position is the top-left of the view in world coordinates.
/// </summary>
public class Camera
{
    protected static Camera     s_singleton         = null;
    public static Vector3       s_position          = new Vector3(0, 0, 0);
    

    /// <summary>
    /// Camera constructor
    /// @param position - center of the camera on screen in world coordinates
    /// </summary>
    public Camera(Vector3 position)
    {
        // Static state: the camera built last sets the position for every static call.
        s_position      = position;
        s_singleton     = this;
    }

    public virtual void update(double dt)
    {

    }

    /// <summary>
    /// Check whether rectangle defined by given TL and BL lies on screen
    /// Note: Z is not taken into account here
    /// </summary>
    public static bool isOnScreen(Vector2 topLeftCorner, Vector2 bottomRightCorner)
    {
        // Compares against screen pixels, so the rectangle must already be in screen coordinates.
        if (bottomRightCorner.X < 0 || bottomRightCorner.Y < 0
            || topLeftCorner.X   > Game.kScreenWidth || topLeftCorner.Y > Game.kScreenHeight)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Check whether given rectangle lies on screen
    /// Note: Z is not taken into account here
    /// </summary>
    public static bool isOnScreen(Rectangle bounds)
    {
        return isOnScreen(new Vector2(bounds.Left, bounds.Top), new Vector2(bounds.Right, bounds.Bottom));
    }

    /// <summary>
    /// Check whether given rectangle is on the screen NOW (will not be valid later, during rendering)
    /// Note: Z is not taken into account here
    /// </summary>
    public static bool isNowOnScreen(Rectangle bounds)
    {
        // Takes world coordinates and tests them against the camera's current position, which
        // moves later.
        if (bounds.Right < s_position.X || bounds.Bottom < s_position.Y
            || bounds.Left > s_position.X + Game.kScreenWidth || bounds.Top > s_position.Y + Game.kScreenHeight)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Convert screen coordinates (in pixels) to world coordinates,
    /// with respect to the camera location. 
    /// (00) is in TOP LEFT
    /// </summary>
    public static Vector3 screenToWorld(Vector3 screenCoords)
    {
        // Inverse of worldToScreen: the gameplay offset comes off the screen depth before it is
        // scaled back to world Z, and Y gets back half of that world Z.
        return new Vector3(
           (s_position.X + screenCoords.X),
            (s_position.Y + screenCoords.Y + 0.5f * (screenCoords.Z - Priority.kNearestGameplay) * 2001),
            (screenCoords.Z - Priority.kNearestGameplay) * 2001);
    }

    /// <summary>
    /// Convert screen coordinates (in pixels) to world coordinates,
    /// with respect to the camera location. 
    /// (00) is in TOP LEFT
    /// </summary>
    public static Vector3 screenToWorld(Vector2 screenCoords)
    {
        return screenToWorld(new Vector3(screenCoords, 0));
    }

    /// <summary>
    /// Convert world coordinates to screen coordinates (in pixels),
    /// with respect to the camera location. X increases right, Y decreases up.
    /// (00) is in TOP LEFT
    /// </summary>
    public static Vector3 worldToScreen(Vector3 worldCoords)
    {
        return new Vector3(
            worldCoords.X - s_position.X,
            worldCoords.Y - s_position.Y-(0.5f* worldCoords.Z),
            (worldCoords.Z / 2001) + Priority.kNearestGameplay);
    }

    
}
