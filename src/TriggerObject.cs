using System;
using Microsoft.Xna.Framework;

/**
 * An invisible object which will spawn more objects if tou pass either over or near it
 */
public class TriggerObject : CollidableObject
{
    /// <summary>
    /// Marks trigger types; collidesWith ignores every TriggerObject, so triggers never block or
    /// get struck.
    /// </summary>
    public new class Type : CollidableObject.Type
    {
        protected Type()
        {
        }

        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision)
            : base(type, origin, collision)
        {
        }
    }

    /// <summary>
    /// Adds no behaviour of its own beyond the base collidable placement.
    /// </summary>
    public TriggerObject(TriggerObject.Type type, Vector3 placement)
        : base(type, placement)
    {
    }
}
