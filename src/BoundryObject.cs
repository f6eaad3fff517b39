/*
 * Defines invisible box colliders for the level's edges. Three shared, non-walkable types each sit
 * at a zero origin and are very large on every axis but one: a side wall thin in X, a height plane
 * thin in Y and a depth plane thin in Z. getType maps a factory enum value to one of these types.
 */
using System;
using Microsoft.Xna.Framework;

public class BoundryObject : CollidableObject
{
    public new class Type : CollidableObject.Type
    {
        /// <summary>
        /// The collision box is 1 wide in X, 99999 in Y and 1000 in Z, which makes a tall, thin
        /// wall.
        /// </summary>
        public static readonly BoundryObject.Type SideBoundry = new BoundryObject.Type(ObjectFactory.TypeEnum.SideBoundry, new Vector3(0, 0, 0), new Vector3(1, 99999, 1000));
        public static readonly BoundryObject.Type HeightBoundry = new BoundryObject.Type(ObjectFactory.TypeEnum.HeightBoundry, new Vector3(0, 0, 0), new Vector3(99999, 1, 1000));
        public static readonly BoundryObject.Type DepthBoundry = new BoundryObject.Type(ObjectFactory.TypeEnum.DepthBoundry, new Vector3(0, 0, 0), new Vector3(99999, 99999, 1));

        /// <summary>
        /// Any enum value other than the three boundaries gives null, so callers must check the
        /// result.
        /// </summary>
        public static BoundryObject.Type getType(ObjectFactory.TypeEnum te)
        {
            switch (te)
            {
                case ObjectFactory.TypeEnum.SideBoundry:
                    return SideBoundry;
                case ObjectFactory.TypeEnum.HeightBoundry:
                    return HeightBoundry;
                case ObjectFactory.TypeEnum.DepthBoundry:
                    return DepthBoundry;

                default:
                    return null;
            }
        }

        /// <summary>
        /// This is set only through init, so it is fixed once the type is built.
        /// </summary>
        protected bool walkOn;

        public bool walkable
        {
            get { return this.walkOn; }
        }

        protected Type()
        {

        }

        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, bool walkable)
            : base(type, origin, collision)
        {
            init(walkable);
        }

        /// <summary>
        /// All three static boundary types use this overload, so none of them is walkable.
        /// </summary>
        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision)
            : base(type, origin, collision)
        {
            //Not walkable
            init(false);    
        }

        protected void init(bool walkable)
        {
            walkOn = walkable;
        }
    }


    /// <summary>
    /// Holds the type as a BoundryObject.Type, which gives access to walkable without a cast.
    /// </summary>
    protected BoundryObject.Type thisType;
    public BoundryObject(BoundryObject.Type type, Vector3 center)
        : base(type, center) { init(type,center); }

    private void init(BoundryObject.Type type, Vector3 center) { thisType = type; }
}
