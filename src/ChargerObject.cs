/*
 * Defines power lines and transformers as buildings that react to hits. The nested Type holds one
 * shared prototype per variant, four power lines and two transformers, and getType maps an
 * ObjectFactory enum value to its prototype. A lightning hit on a transformer adds charge to the
 * level's score and HUD power meter, spawns a bolt, changes state and then conducts the hit
 * onward. A lightning hit on a power line only conducts it. A flag set on a lightning hit is read
 * by showImmediateResults and cleared in update once state rises above zero; power lines cull
 * themselves once their damaged animation is showing.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

/// <summary>
/// Represents a power transmission structure.  Now an object instead of a background,
/// so they can be shut down (if the correct building it destroyed for example)
/// </summary>
class ChargerObject : BuildingObject
{
    /// <summary>
    /// Prototype holding the geometry and the stasis, destroyed, damaged and severely-damaged frame
    /// lists shared by every charger of one variant.
    /// </summary>
    public class Type : BuildingObject.Type
    {
        protected Type() : base() { }

        protected Type(ObjectFactory.TypeEnum type,  Vector3 origin, Vector3 collision,
                    bool walkable,
                    List<Frame> stasisFrames, string stasisName, int stasisFramerate, bool stasisLoopable,
                    List<Frame> destroyedFrames, string destroyedName, int destroyedFramerate, bool destroyedLoopable,
                    List<Frame> damagedFrames, string damagedName, int damagedFramerate, bool damagedLoopable,
                    List<Frame> severelyFrames, string severelyName, int severelyFramerate, bool severelyLoopable)
            : base(type, origin, collision, walkable, stasisFrames, stasisName, stasisFramerate, stasisLoopable, destroyedFrames, destroyedName, destroyedFramerate, destroyedLoopable, damagedFrames, damagedName, damagedFramerate, damagedLoopable, severelyFrames, severelyName, severelyFramerate, severelyLoopable) { }

        protected Type(ObjectFactory.TypeEnum type,  Vector3 origin, Vector3 collision, List<Frame> stasisFrames, List<Frame> explosionFrames, List<Frame> damagedFrames, List<Frame> severelyFrames)
            : base(type, origin, collision, stasisFrames, explosionFrames, damagedFrames, severelyFrames) { }

        /// <summary>
        /// These static initializers fetch textures through Game.getGame(), so the asset library
        /// must be loaded before the Type class is first used. For power lines, only the stasis
        /// frame has a non-zero source rectangle; the other three lists use a zero-size rectangle
        /// with a different origin.
        /// </summary>
        public static readonly Type PowerLine = new Type(ObjectFactory.TypeEnum.Powerline, new Vector3(41, 167, 0), new Vector3(78, 167, 150),
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines"), new Rectangle(0, 0, 75, 167), 0, new Vector2(38, 167)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines"), new Rectangle(0, 0, 0, 0), 0, new Vector2(102, 325)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines"), new Rectangle(0, 0, 0, 0), 0, new Vector2(102, 325)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines"), new Rectangle(0, 0, 0, 0), 0, new Vector2(102, 325)) }
        );

        public static readonly Type PowerLine2 = new Type(ObjectFactory.TypeEnum.Powerline2, new Vector3(30, 95, 0), new Vector3(55, 95, 150),
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines2"), new Rectangle(0, 0, 50, 90), 0, new Vector2(25, 90)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines2"), new Rectangle(0, 0, 0, 0), 0, new Vector2(102, 325)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines2"), new Rectangle(0, 0, 0, 0), 0, new Vector2(102, 325)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines2"), new Rectangle(0, 0, 0, 0), 0, new Vector2(102, 325)) }
        );

        public static readonly Type PowerLine3 = new Type(ObjectFactory.TypeEnum.Powerline3, new Vector3(50, 331, 0), new Vector3(85, 327, 150),
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines3"), new Rectangle(0, 0, 81, 327), 0, new Vector2(45, 327)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines3"), new Rectangle(0, 0, 0, 0), 0, new Vector2(102, 325)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines3"), new Rectangle(0, 0, 0, 0), 0, new Vector2(102, 325)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines3"), new Rectangle(0, 0, 0, 0), 0, new Vector2(102, 325)) }
        );

        public static readonly Type PowerLine4 = new Type(ObjectFactory.TypeEnum.Powerline4, new Vector3(26, 141, 0), new Vector3(95, 141, 150),
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines4"), new Rectangle(0, 0, 115, 141), 0, new Vector2(58, 141)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines4"), new Rectangle(0, 0, 0, 0), 0, new Vector2(102, 325)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines4"), new Rectangle(0, 0, 0, 0), 0, new Vector2(102, 325)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("powerlines4"), new Rectangle(0, 0, 0, 0), 0, new Vector2(102, 325)) }
        );

        /// <summary>
        /// Transformers use the destroyed texture only for the destroyed list; the damaged and
        /// severely lists reuse the intact art with the same rectangle and origin.
        /// </summary>
        public static readonly Type Transformer2 = new Type(ObjectFactory.TypeEnum.Transformer2, new Vector3(30, 59, 0), new Vector3(46, 60, 150),
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("transformer2"), new Rectangle(0, 0, 49, 68), 0, new Vector2(24, 68)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("transformerdestroyed2"), new Rectangle(0, 0, 49, 68), 0, new Vector2(24, 68)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("transformer2"), new Rectangle(0, 0, 49, 68), 0, new Vector2(24, 68)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("transformer2"), new Rectangle(0, 0, 49, 68), 0, new Vector2(24, 68)) }
        );


        public static readonly Type Transformer = new Type(ObjectFactory.TypeEnum.Transformer, new Vector3(30, 59, 0), new Vector3(46, 60, 150),
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("transformer"), new Rectangle(0, 0, 49, 68), 0, new Vector2(24, 68)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("transformerdestroyed"), new Rectangle(0, 0, 49, 68), 0, new Vector2(24, 68)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("transformer"), new Rectangle(0, 0, 49, 68), 0, new Vector2(24, 68)) },
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("transformer"), new Rectangle(0, 0, 49, 68), 0, new Vector2(24, 68)) }
        );

        /// <summary>
        /// Returns null for any enum value that is not one of these six variants, so callers must
        /// handle a null prototype.
        /// </summary>
        public static Type getType(ObjectFactory.TypeEnum type)
        {
            switch (type)
            {
                case ObjectFactory.TypeEnum.Transformer:    return Transformer;
                case ObjectFactory.TypeEnum.Transformer2:   return Transformer2;
                case ObjectFactory.TypeEnum.Powerline:      return PowerLine;
                case ObjectFactory.TypeEnum.Powerline2:     return PowerLine2;
                case ObjectFactory.TypeEnum.Powerline3:     return PowerLine3;
                case ObjectFactory.TypeEnum.Powerline4:     return PowerLine4;
                default:    return null;
            }
        }
    }
    /// <summary>
    /// Set by a lightning hit on a transformer and read by showImmediateResults to decide whether
    /// to show lightning.
    /// </summary>
    private bool justHitByLightning;

    private const int POWER_LINE_VALUE = 0;
    private const int TRANSFORMER_VALUE = 0;

    /// <summary>
    /// Only transformers get the overrides below, a single state (state and maxState both 1) and a
    /// value of zero; power lines keep the defaults from the base constructor.
    /// </summary>
    public ChargerObject(Type type, Vector3 placement)
        : base(type, placement)
    {
        if (thisType == Type.Transformer || thisType == Type.Transformer2)
        {
            justHitByLightning = false;
            value = TRANSFORMER_VALUE;
            state = 1;
            maxState = 1;
        }
    }

	public override void update(double elapsed)
    {
        base.update(elapsed);

        
        if(thisType.Equals(Type.PowerLine) || thisType.Equals(Type.PowerLine2) 
            || thisType.Equals(Type.PowerLine3) || thisType.Equals(Type.PowerLine4))
        {
            //Powerlines are only out when they fall down
            if (currentAnimation == damaged)
            {
                cull = true;
            }
        }

        if (justHitByLightning)
        {
            // The flag survives only while state is zero or less; once state is above zero the
            // next update clears it.
            justHitByLightning = (state <= 0);
        }
    }

    public override void takeHit(HitInfo hitparams)
    {
        // The base handling runs first; the transformer-specific step below happens only
        // afterwards.
        base.takeHit(hitparams);
        
        // Only a transformer that is already destroyed, struck by an impact hit whose ID differs
        // from lastHitID, reaches takeHitImpact from here.
        if (hitparams.ID != lastHitID && destroyed)
        {
            if (thisType == Type.Transformer || thisType == Type.Transformer2)
            {
                if (hitparams.type == HitType.Hit_Impact)
                {
                    takeHitImpact(hitparams);
                }
            }
        }
    }

    /// <summary>
    /// Integer division groups powers in threes above a base charge of 2: power 1 gives (0/3)+2 =
    /// 2, power 4 gives (3/3)+2 = 3 and power 7 gives (6/3)+2 = 4. C# division truncates toward
    /// zero, so power 0 gives (-1/3)+2 = 2.
    /// </summary>
    public int chargeByPower(int power)
    {
        return ((power-1)/3)+2;
    }

    public override void takeHitLightning(HitInfo hitparams)
    {
        if (thisType == Type.Transformer || thisType == Type.Transformer2)
        {
            justHitByLightning = true;

            ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Score.lightningRegained(chargeByPower(hitparams.power));
            ((LevelBase)Game.getGame().getEnvStack().currentEnv()).getHUD().PowerMeter.addToCharge(chargeByPower(hitparams.power));
            LevelBase.makeBolt(position);
            // The state change and the conduct call come after the score and HUD updates, so the
            // charge is recorded even if either of these later steps changes the object.
            changeState();

            conduct(hitparams);

        }
        else
        {
            // Power lines take no charge of their own and only pass the hit on.
            conduct(hitparams);
        }

    }
    public override void takeHitImpact(HitInfo hitparams)
    {
        // Destroys and culls the object unconditionally, whatever the type or hit parameters.
        destroy();
        cull = true;
    }

    public override void updateScore(ScoreBoard score)
    {
        // Only PowerLine and Transformer report destruction; PowerLine2 to PowerLine4 and
        // Transformer2 report nothing. Both constants are 0, so the reported amount is zero either
        // way.
        if (thisType == Type.PowerLine)
        {
            score.destructionCaused(POWER_LINE_VALUE);
        }
        else
        {
            if (thisType == Type.Transformer)
            {
                score.destructionCaused(TRANSFORMER_VALUE);
            }
        }
    }
    public override void showImmediateResults()
    {
        base.showImmediateResults();
        // Runs after the base results, so the lightning effect is added to whatever the base
        // shows.
        if (justHitByLightning)
        {
            showLightning();
        }
    }

    public const int MAX_POWER = 4;
}
