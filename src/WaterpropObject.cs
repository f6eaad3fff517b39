/*
 * Breakable water props (a fire hydrant and a water tower) built on BuildingObject. A static
 * constructor builds the two shared types once, with frame lists for the stasis, explosion,
 * damaged and severely damaged states taken from WATER_PROPS assets. Lightning changes state, and
 * a strong enough strike is needed for the tower. An impact on an already destroyed tower destroys
 * it again and culls it. State changes and destruction spread water hits over the surrounding area
 * through splash, and destruction also spawns a level splash effect. updateScore awards points by
 * type.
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


class WaterpropObject : BuildingObject
{
    public new class Type : BuildingObject.Type
    {
        /// <summary>
        /// Both are assigned once in the static constructor, which runs before any member of Type
        /// is first used.
        /// </summary>
        public static readonly WaterpropObject.Type FireHydrant;
        public static readonly WaterpropObject.Type WaterTower;

        /// <summary>
        /// Any other enum value gives null.
        /// </summary>
        public static WaterpropObject.Type getType(ObjectFactory.TypeEnum type)
        {
            switch (type)
            {
                case ObjectFactory.TypeEnum.FireHydrant:
                    return FireHydrant;
                case ObjectFactory.TypeEnum.WaterTower:
                    return WaterTower;
                default:
                    return null;
            }
        }
        /// <summary>
        /// The asset library must already be loaded when Type is first touched, because every frame
        /// is built from it here.
        /// </summary>
        static Type()
        {
            // origin and collision are reused: first set for the hydrant, then reassigned for the
            // tower.
            Vector3 orig = new Vector3(27, 61, 0);
            Vector3 cols = new Vector3(47, 61, 40);

            List<Frame> sFrames = new List<Frame>();
            sFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.WATER_PROPS)["firehydrant"], new Rectangle(0, 0, 77, 91), 0, new Vector2(37, 91)));

            List<Frame> eFrames = new List<Frame>();
            // The three explosion frames step 73 px across one sheet: 0, 73 and 146.
            eFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.WATER_PROPS)["firehydrantdestroyed"], new Rectangle(0, 0, 73, 91), 0, new Vector2(38, 91)));
            eFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.WATER_PROPS)["firehydrantdestroyed"], new Rectangle(73, 0, 73, 91), 0, new Vector2(38, 91)));
            eFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.WATER_PROPS)["firehydrantdestroyed"], new Rectangle(146, 0, 73, 91), 0, new Vector2(38, 91)));

            List<Frame> dFrames = new List<Frame>();
            dFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.WATER_PROPS)["firehydrant"], new Rectangle(0, 0, 205, 325), 0, new Vector2(102, 325)));

            List<Frame> seFrames = new List<Frame>();
            seFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.WATER_PROPS)["firehydrant"], new Rectangle(0, 0, 205, 325), 0, new Vector2(102, 325)));

            WaterpropObject.Type.FireHydrant = new WaterpropObject.Type(ObjectFactory.TypeEnum.FireHydrant, orig, cols, sFrames, eFrames, dFrames, seFrames);

            orig = new Vector3(53, 146, 0);
            cols = new Vector3(69, 143, 80);

            List<Frame> sFrames2 = new List<Frame>();
            sFrames2.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.WATER_PROPS)["watertower"], new Rectangle(0, 0, 125, 143), 0, new Vector2(62, 143)));

            List<Frame> eFrames2 = new List<Frame>();
            eFrames2.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.WATER_PROPS)["watertowerdestroyed"], new Rectangle(0, 0, 125, 143), 0, new Vector2(62, 143)));

            List<Frame> dFrames2 = new List<Frame>();
            // The tower's damaged animation has three frames from one sheet.
            dFrames2.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.WATER_PROPS)["watertowerdamaged"], new Rectangle(0, 0, 125, 143), 0, new Vector2(62, 143)));
            dFrames2.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.WATER_PROPS)["watertowerdamaged"], new Rectangle(125, 0, 125, 143), 0, new Vector2(62, 143)));
            dFrames2.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.WATER_PROPS)["watertowerdamaged"], new Rectangle(253, 0, 125, 143), 0, new Vector2(62, 143)));

            List<Frame> seFrames2 = new List<Frame>();
            seFrames2.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.WATER_PROPS)["watertowerdamaged"], new Rectangle(0, 0, 125, 143), 0, new Vector2(62, 143)));

            WaterpropObject.Type.WaterTower = new WaterpropObject.Type(ObjectFactory.TypeEnum.WaterTower, orig, cols, sFrames2, eFrames2, dFrames2, seFrames2);
        }

        protected Type()
        {

        }

        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, List<Frame> stasisFrames, List<Frame> explosionFrames, List<Frame> damagedFrames, List<Frame> severelyFrames) : base(type, origin, collision, stasisFrames, explosionFrames, damagedFrames, severelyFrames)
        {

        }

        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, Boolean walkable, List<Frame> stasisFrames, String stasisName, int stasisFramerate, bool stasisLoopable, List<Frame> destroyedFrames, String destroyedName, int destroyedFramerate, bool destroyedLoopable, List<Frame> damagedFrames, String damagedName, int damagedFramerate, bool damagedLoopable, List<Frame> severelyFrames, String severelyName, int severelyFramerate, bool severelyLoopable) : base(type, origin, collision, walkable, stasisFrames, stasisName, stasisFramerate, stasisLoopable, destroyedFrames, destroyedName, destroyedFramerate, destroyedLoopable, damagedFrames, damagedName, damagedFramerate, damagedLoopable, severelyFrames, severelyName, severelyFramerate, severelyLoopable)
        {

        }
    }



    /// <summary>
    /// These point values are what updateScore awards for each prop.
    /// </summary>
    public const int HYDRANT_VALUE = 10;
    public const int WATERTOWER_VALUE = 20;
    /// <summary>
    /// Passed to hitArea as the affect size: 0.2 for a state change and 1.0 for destruction.
    /// </summary>
    protected float smallSplashAffectScale = 0.2f;
    protected float splashAffectScale = 1.0f;
    public float smallSplashAffectSize
    {
        get
        {
            return this.smallSplashAffectScale;
        }
    }
    public float splashAffectSize
    {
        get
        {
            return this.splashAffectScale;
        }
    }

    /// <summary>
    /// A hydrant starts with state and maxState both at 1 and value 10. A tower keeps the base
    /// defaults.
    /// </summary>
    public WaterpropObject(Type type, Vector3 placement) : base(type, placement)
    {
        if (this.thisType == Type.FireHydrant)
        {
            this.state = 1;
            this.value = WaterpropObject.HYDRANT_VALUE;
            this.maxState = 1;
        }
    }
    /// <summary>
    /// After the base handling, a Hit_Impact on a tower that is already destroyed, carrying an ID
    /// other than lastHitID, calls takeHitImpact, which destroys it again and culls it.
    /// </summary>
    public override void takeHit(HitInfo hitparams)
    {
        base.takeHit(hitparams);
        if (hitparams.ID != lastHitID && destroyed)
        {
            if (this.thisType == Type.WaterTower && hitparams.type == HitType.Hit_Impact)
            {
                takeHitImpact(hitparams);
            }
        }
		
		
    }
    /// <summary>
    /// Lightning with power above 3 changes the state of either prop, while weaker lightning
    /// changes only a hydrant. For example, with power 2 the tower is unaffected and the hydrant
    /// changes.
    /// </summary>
    public override void takeHitLightning(HitInfo hitparams)
    {
        base.takeHitLightning(hitparams);
        
        float power = hitparams.power;
        if (power > 3)
        {
            changeState();
        }
        else
        {
            if (this.thisType == WaterpropObject.Type.FireHydrant)
            {
                changeState();
            }
        }
    }
    /// <summary>
    /// Any prop is destroyed, and a tower is also marked for culling.
    /// </summary>
    public override void takeHitImpact(HitInfo hitparams)
    {
        destroy();
        if (this.thisType == Type.WaterTower)
        {
            cull = true;
        }
        
    }
    /// <summary>
    /// A small splash is sent only if the base state change did not destroy the object.
    /// </summary>
    public override void changeState()
    {
        base.changeState();
        if (!destroyed)
        {
            splash(smallSplashAffectSize);
        }
    }

    /// <summary>
    /// After the base destroy, a visual splash is made at the prop's position and a full-size water
    /// hit is applied to nearby objects.
    /// </summary>
    public override void destroy()
    {
        base.destroy();
        
        LevelBase.makeSplash(position);
        splash(splashAffectSize);
    }

    /// <summary>
    /// A hydrant adds 10. A tower adds 20 and also counts as a destroyed building.
    /// </summary>
    public override void updateScore(ScoreBoard score)
    {
        if (thisType.Equals(Type.FireHydrant))
        {
            score.destructionCaused(HYDRANT_VALUE);
		}
		else if (thisType.Equals(Type.WaterTower))
		{
			score.destructionCaused(WATERTOWER_VALUE);
			score.buildingDestroyed();
		}   
    }

    /// <summary>
    /// Sends a water hit of power 1, with this prop as its source, over the given affect size.
    /// </summary>
    public void splash(float affectSize)
    {
        HitInfo hit = new HitInfo(HitType.Hit_Water, 1, this);
        hitArea(hit, affectSize);
    }
	
}
