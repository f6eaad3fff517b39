using System;
using System.Linq;
using Microsoft.Xna.Framework;

public class SpawnPoint
{
    /// <summary>
    /// Represents the worldspace position of this spawn point.
    /// </summary>
    Vector3 m_position;

    /// <summary>
    /// Whether this spawn point may still spawn its object.
    /// </summary>
    bool m_isActive;

    /// <summary>
    /// Bounding box upper left in screenspace
    /// </summary>
    Vector2 m_topLeft;

    /// <summary>
    /// Bounding box lower right in screenspace
    /// </summary>
    Vector2 m_bottomRight;

    /// <summary>
    /// IN THIS VERSION we have used the type enum to pass to the object Factory.
    /// </summary>
    ObjectFactory.TypeEnum m_typeToSpawn;

    public SpawnPoint(Vector3 position, CollidableObject.Type type)
    {
        m_position = position;
        m_isActive = true;
        m_typeToSpawn = type.myType;
        // The world origin's screen position is subtracted, so the bounds don't depend on where
        // the camera was when this ran. For example, screenPos (500,300) with screenZero (100,50)
        // gives (400,250).
        Vector3 screenZero = Camera.worldToScreen(new Vector3());
        Vector3 screenPos = Camera.worldToScreen(m_position);
        Vector2 screenSpacePosition = new Vector2(screenPos.X - screenZero.X, screenPos.Y - screenZero.Y);

        // The bounds come from the type's cull offsets around that origin-relative position, not
        // from the object's sprite.
        m_topLeft = screenSpacePosition + type.cullMinimumOffset;
        m_bottomRight = screenSpacePosition + type.cullMaximumOffset;
    }

    /// <summary>
    /// Takes the bounds as given, without recomputing them from the camera, for spawn points
    /// restored from saved data.
    /// </summary>
    public SpawnPoint(Vector3 position, Vector2 topLeft, Vector2 bottomRight, bool isActive, ObjectFactory.TypeEnum type)
    {
        m_position = position;
        m_topLeft = topLeft;
        m_bottomRight = bottomRight;
        m_isActive = isActive;
        m_typeToSpawn = type;
    }

    public bool isActive()
    {
        return m_isActive;
    }

    public void reset()
    {
        m_isActive = true;
    }

    /// <summary>
    /// Deactivates this spawn point and returns the object built for it by the object factory.
    /// </summary>
    public CollidableObject spawn()
    {
        // A spawn happens at most once until reset is called. Repeated calls still build a new
        // object each time.
        m_isActive = false; //If you "spawn" (or step on a trip zone) it goes until activated from a level
        return ObjectFactory.get(this);
    }

    public Vector3 getPosition()
    {
        return m_position;
    }

    public Vector2 getTopLeft()
    {
        return m_topLeft;
    }

    public Vector2 getBottomRight()
    {
        return m_bottomRight;
    }

    public ObjectFactory.TypeEnum getType()
    {
        return m_typeToSpawn;
    }

    public Rectangle getWorldBounds()
    {
        // Width and height are bottomRight minus topLeft, cast to int. They truncate and come out
        // negative if the corners are reversed.
        return new Rectangle((int)m_topLeft.X, (int)m_topLeft.Y, (int)(m_bottomRight.X - m_topLeft.X), (int)(m_bottomRight.Y - m_topLeft.Y));
    }
}
