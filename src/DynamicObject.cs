/*
 * A destructible object that moves itself on every update by adding its current velocity to its
 * position and to its bounding box. The base update runs first, then the move, and then the first
 * wet effect is placed on the new position. The nested Type only passes its constructor arguments
 * on to the destructible type.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
class DynamicObject : DestructableObject
{
    protected bool impact;

    public class Type : DestructableObject.Type
    {
        protected Type() : base() { }

        protected Type(ObjectFactory.TypeEnum type,
                         Vector3 origin, Vector3 collision, bool walkable, List<Frame> stasisFrames, string stasisName, int stasisFramerate, bool stasisLoopable,
                         List<Frame> explosionFrames, string explosionName, int explosionFramerate, bool explosionLoopable)
            : base(type, origin, collision, walkable, stasisFrames, stasisName, stasisFramerate, stasisLoopable, 
                         explosionFrames, explosionName, explosionFramerate, explosionLoopable) 
        {}

        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision,  List<Frame> stasisFrames, List<Frame> explosionFrames) 
            : base(type, origin, collision, stasisFrames, explosionFrames) {}
    }

    public DynamicObject(Type type, Vector3 center) : base(type, center) { }

    public override void update(double elapsed)
    {
        base.update(elapsed);

        // Position, max and min all shift by the same vector, so the bounding box stays aligned
        // with the object. Velocity is added once per call and is not scaled by elapsed.
        this.position += this.currVelocity;
        this.max += this.currVelocity;
        this.min += this.currVelocity;


        // Only the first wet effect follows the object. The count check avoids indexing an empty
        // list.
        if (this.weteffects.Count > 0)
        {
            this.weteffects[0].position = this.position;
        }
    }

    //Halts the movement of the dynamic object
    public void stopMovement()
    {
        // Position and bounds stay where they are. Later updates then add a zero vector.
        this.currVelocity = new Vector3(0, 0, 0);
    }
}
