/*
 * Models two kinds of exploding building, a gas station and a gas tank, on top of the shared
 * building behaviour. A lightning hit conducts through the object, may advance its damage state,
 * and spawns shocks around it. When destroyed, after the base destroy, explode hits the
 * surrounding area with a delayed impact and spawns an explosion effect. The nested Type class
 * holds one static descriptor per kind, which getType looks up by factory enum.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

class ExplosiveObject : BuildingObject
{
    /// <summary>
    /// Destruction amounts that updateScore reports: 100 for a gas station and 1 for a gas tank.
    /// The tank constructor also stores its amount in the inherited value field.
    /// </summary>
    public const int GAS_STATION_VALUE                  = 100;
    public const int GAS_TANK_VALUE                     = 1;

    /// <summary>
    /// Area factor that destroy hands to explode, so each destruction uses 0.6 unless this field is
    /// changed.
    /// </summary>
    protected float explosionAffectScale                = .6f;

    public float explosionAffectSize
    {
        get { return explosionAffectScale; }
    }

    /// <summary>
    /// Only a gas tank gets overrides here: value 1 and a single damage state, with state and
    /// maxState both 1. A gas station keeps whatever the base constructor set.
    /// </summary>
    public ExplosiveObject(Type type, Vector3 placement) : base(type, placement)
    {
        if (thisType == Type.GasTank)
        {
            value = GAS_TANK_VALUE;
            state = 1;
            maxState = 1;
        }
        
    }

    /// <summary>
    /// A gas tank conducts, changes state, conducts again and makes one shock. A gas station always
    /// gets ten offset shocks plus one at its position, eleven in all. At power 6 or more it also
    /// changes state and conducts a second time; at power 5 it conducts only once.
    /// </summary>
    public override void takeHitLightning(HitInfo hitparams)
    {
         conduct(hitparams);
        if (thisType == Type.GasTank || (thisType == Type.GasStation && hitparams.power >= 6))
        {
            changeState();
            conduct(hitparams);
        }

        // X offsets run from -55 to 145 and Y offsets from 0 to -110, so worldToScreen draws these
        // shocks at or above the base point.
        if(thisType == Type.GasStation)
        {
            LevelBase.makeShock(position + new Vector3(110, 0, 0));
            LevelBase.makeShock(position + new Vector3(75, -70, 0));
            LevelBase.makeShock(position + new Vector3(90, -110, 0));
            LevelBase.makeShock(position + new Vector3(-10, -110, 0));
            LevelBase.makeShock(position + new Vector3(-40, -50, 0));
            LevelBase.makeShock(position + new Vector3(-55, -80, 0));
            LevelBase.makeShock(position + new Vector3(-45, -20, 0));
            LevelBase.makeShock(position + new Vector3(130, -50, 0));
            LevelBase.makeShock(position + new Vector3(125, -80, 0));
            LevelBase.makeShock(position + new Vector3(145, -20, 0));
        }
        LevelBase.makeShock(position);
    }

    public override void destroy()
    {
        base.destroy();
        explode(explosionAffectSize);
    }

    public void explode(float affectSize)
    {
        
        // The area hit is an impact of power 1 from this object, with its delay field set to 250,
        // then spread by hitArea over the given size.
        HitInfo hitparams = new HitInfo(HitType.Hit_Impact, 1,this);
        hitparams.delay = 250;
        
        hitArea(hitparams, affectSize);
        
        // The size argument is 1 for a gas tank and 2 for anything else, which from getType means
        // a gas station.
        LevelBase.makeExplosion(position, (thisType == Type.GasTank) ? 1 : 2, thisType);

        if (thisType == Type.GasTank)
        {
            cull = true; //Only culled in gas tanks!
        }
    }

    /// <summary>
    /// A gas station counts a destroyed building and adds 100 destruction. A gas tank adds 1 only.
    /// Any other type adds nothing.
    /// </summary>
    public override void updateScore(ScoreBoard score)
    {
        if (thisType == Type.GasStation)
        {
            score.buildingDestroyed();
            score.destructionCaused(ExplosiveObject.GAS_STATION_VALUE); //This is 100 percent arbitrary
        }
        else if (thisType == Type.GasTank)
        {
            score.destructionCaused(ExplosiveObject.GAS_TANK_VALUE);
        }
    }


    public new class Type : BuildingObject.Type
    {
        public static readonly Type GasStation;
        public static readonly Type GasTank;

        /*
         * Protected Type constructors, may only be accessed by
         * static initialization code in the child. 
         */
        protected Type()
        {
        }

        protected Type (ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, bool walkable, List<Frame> stasisFrames, 
            string stasisName, int stasisFramerate, bool stasisLoopable, 
            List<Frame> destroyedFrames, string destroyedName, int destroyedFramerate, bool destroyedLoopable, 
            List<Frame> damagedFrames, string damagedName, int damagedFramerate, bool damagedLoopable, 
            List<Frame> severelyFrames, string severelyName, int severelyFramerate, bool severelyLoopable):
                base (type, origin, collision, walkable, stasisFrames, stasisName, stasisFramerate, stasisLoopable, destroyedFrames, destroyedName, destroyedFramerate, destroyedLoopable, damagedFrames, damagedName, damagedFramerate, damagedLoopable, severelyFrames, severelyName, severelyFramerate, severelyLoopable)
        {
        }

        protected Type (ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, List<Frame> stasisFrames, 
            List<Frame> explosionFrames, List<Frame> damagedFrames, List<Frame> severelyFrames) : 
                base (type, origin, collision, stasisFrames, explosionFrames, damagedFrames, severelyFrames)
        {
        }

        /// <summary>
        /// Returns the shared descriptor for GasStation or GasTank, and null for any other enum
        /// value.
        /// </summary>
        public static new Type getType (ObjectFactory.TypeEnum type)
        {
            switch (type)
            {
                case ObjectFactory.TypeEnum.GasStation:
                    return GasStation;
                case ObjectFactory.TypeEnum.GasTank:
                    return GasTank;
                default:
                    return null;
            }
        }
        
        //Hardcoded list of different ExplosiveObjectTypes.
        static Type ()
        {
            // Runs once before Type is first used. It loads textures through Game.getGame(), so
            // the asset library must be ready by then. Each pivot sits at the bottom centre of its
            // source rectangle, e.g. (147, 171) on the 295x171 station sprite.
            ObjectFactory.TypeEnum typeEnum = ObjectFactory.TypeEnum.GasStation;
            Vector3 origin      = new Vector3(150f, 170f, 0f);
            Vector3 collisionMax      = new Vector3(300f, 168f, 150f);

            List<Frame> stasisFrames = new List<Frame>();
            stasisFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("gasstation"),
                new Rectangle(0, 0, 295, 171), 0, new Vector2(147, 171)));

            List<Frame> destroyedFrames = new List<Frame>();
            destroyedFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("gasstationdestroyed"), 
                new Rectangle(0, 0, 295, 171), 0, new Vector2(147,171)));

            List<Frame> damagedFrames = new List<Frame>();
            damagedFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("gasstationdamaged"), 
                new Rectangle(0, 0, 295, 171), 0, new Vector2(147,171)));

            List<Frame> severelyFrames = new List<Frame>();
            // The severely damaged station reuses the damaged texture, so the two states look the
            // same.
            severelyFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("gasstationdamaged"), 
                new Rectangle(0, 0, 295, 171), 0, new Vector2(147,171)));
            
            GasStation = new Type(typeEnum, origin, collisionMax, stasisFrames, destroyedFrames, damagedFrames, severelyFrames);

            typeEnum = ObjectFactory.TypeEnum.GasTank;
            origin = new Vector3(20f, 30f, 0f);
            collisionMax = new Vector3(33f, 30f, 40f);

            stasisFrames = new List<Frame>();
            stasisFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("gastank"), 
                new Rectangle(0, 0, 33, 48), 0, new Vector2(16, 48)));

            destroyedFrames = new List<Frame>();
            // The destroyed tank frame has a zero-size source rectangle but keeps the intact
            // tank's pivot.
            destroyedFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("gastankdestroyed"), 
                new Rectangle(0, 0, 0, 0), 0, new Vector2(16, 48)));

            damagedFrames = new List<Frame>();
            damagedFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("gastank"),
                new Rectangle(0, 0, 33, 48), 0, new Vector2(16, 48)));

            severelyFrames = new List<Frame>();
            severelyFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("gastank"), 
                new Rectangle(0, 0, 33, 48), 0, new Vector2(16, 48)));
            GasTank = new Type(typeEnum, origin, collisionMax, stasisFrames, destroyedFrames, damagedFrames, severelyFrames);
        }
        

    }
}
