/*
 * Models buildings that draw lightning. A nested Type class holds three fixed descriptors: tree,
 * lightning rod and radio tower. The constructor marks every instance as a lightning attractor and
 * sets its attraction values by comparing its descriptor against those statics. Lightning makes
 * trees conduct and change state above power 3, and rods above power 6, while towers take no
 * action in this override. Impact hits cull rods, and updateScore reports a destruction value for
 * each descriptor.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

internal class AbsorberObject : BuildingObject
{
	/// <summary>
	/// The static instances below read the BUILDINGS asset library in their initializers, which run
	/// when AbsorberObject.Type is first touched, so the named textures must be loaded before then.
	/// </summary>
	public class Type : BuildingObject.Type
	{
		/// <summary>
		/// The four frame lists fill the stasis, explosion, damaged and severely slots in that
		/// order. Only the explosion slot uses a different image, so damage leaves a tree looking
		/// intact. Each source rectangle is 146x118, and its vector lies on the bottom edge at x
		/// 73.
		/// </summary>
		public static readonly new AbsorberObject.Type Tree = new AbsorberObject.Type(ObjectFactory.TypeEnum.Tree, new Vector3(73,124,0), new Vector3(146,120,50),
            new List<Frame> { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("tree"), 
            new Rectangle(0, 0, 146, 118), 0, new Vector2(73f, 118f)) }, 
            new List<Frame> { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("treedestroyed"),
            new Rectangle(0, 0, 146, 118), 0, new Vector2(73f, 118f)) },
            new List<Frame> { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("tree"),
            new Rectangle(0, 0, 146, 118), 0, new Vector2(73f, 118f)) },
            new List<Frame> { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("tree"),
            new Rectangle(0, 0, 146, 118), 0, new Vector2(73f, 118f)) });


        /// <summary>
        /// The rod follows the same pattern with a 14x67 sprite; new hides the same-named base
        /// member, so AbsorberObject.Type.LightningRod names this instance.
        /// </summary>
        public static readonly new AbsorberObject.Type LightningRod = new AbsorberObject.Type(ObjectFactory.TypeEnum.LightningRod, new Vector3(12, 72, 0), new Vector3(40, 50, 13),

			new List<Frame> { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("lightningrod"), new Rectangle(0, 0, 14, 67), 0, new Vector2(7f, 67f)) },
            new List<Frame> { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("lightningroddestroyed"), new Rectangle(0, 0, 14, 67), 0, new Vector2(7f, 67f)) },
            new List<Frame> { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("lightningrod"), new Rectangle(0, 0, 14, 67), 0, new Vector2(7f, 67f)) },
			new List<Frame> { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("lightningrod"), new Rectangle(0, 0, 14, 67), 0, new Vector2(7f, 67f)) });

		/// <summary>
		/// Only the tower has a distinct damaged image, and its explosion frame uses a 198x185
		/// rectangle with its own vector instead of the 144x511 intact sprite.
		/// </summary>
		public static readonly new AbsorberObject.Type Tower = new AbsorberObject.Type(ObjectFactory.TypeEnum.Tower, new Vector3(85f, 557f, 0f), new Vector3(144, 511, 70),

			new List<Frame> { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("radiotower"), new Rectangle(0, 0, 144, 511), 0, new Vector2(77f, 511f)) },
            new List<Frame> { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("radiotowerdestroyed"), new Rectangle(0, 0, 198, 185), 0, new Vector2(99f, 168f)) },
            new List<Frame> { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("radiotowerdamaged"), new Rectangle(0, 0, 144, 511), 0, new Vector2(77f, 511f)) },
			new List<Frame> { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("radiotower"), new Rectangle(0, 0, 144, 511), 0, new Vector2(77f, 511f)) });


        protected Type()
		{
		}

        /// <summary>
        /// Maps a factory enum to its descriptor; any value other than Tree, LightningRod or Tower
        /// yields null, which callers must handle.
        /// </summary>
        public static AbsorberObject.Type getType(ObjectFactory.TypeEnum type)
        {
            switch (type)
            {
                case ObjectFactory.TypeEnum.Tree: return AbsorberObject.Type.Tree;
                case ObjectFactory.TypeEnum.LightningRod: return AbsorberObject.Type.LightningRod;
                case ObjectFactory.TypeEnum.Tower: return AbsorberObject.Type.Tower;
            }
            return null;
        }

		protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, bool walkable,
			List<Frame> stasisFrames, string stasisName, int stasisFramerate, bool stasisLoopable,
			List<Frame> destroyedFrames, string destroyedName, int destroyedFramerate, bool destroyedLoopable,
			List<Frame> damagedFrames, string damagedName, int damagedFramerate, bool damagedLoopable,
			List<Frame> severelyFrames, string severelyName, int severelyFramerate, bool severelyLoopable)
			: base(type, origin, collision, walkable,
				stasisFrames, stasisName, stasisFramerate, stasisLoopable,
				destroyedFrames, destroyedName, destroyedFramerate, destroyedLoopable,
				damagedFrames, damagedName, damagedFramerate, damagedLoopable,
				severelyFrames, severelyName, severelyFramerate, severelyLoopable)
		{
		}

		/// <summary>
		/// This short form is the one used by the three statics; it passes the frame lists to the
		/// base with no name, framerate or loop arguments.
		/// </summary>
		protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, List<Frame> stasisFrames, List<Frame> explosionFrames, List<Frame> damagedFrames, List<Frame> severelyFrames)
			: base(type, origin, collision, stasisFrames, explosionFrames, damagedFrames, severelyFrames) // Set type and stats
		{
		}
        }

	//Constructor
	public AbsorberObject(BuildingObject.Type type, Vector3 placement)
		: base(type, placement)
	{

        lightningAttractor = true;

        // Trees and rods start at state 1 and may not exceed it, while towers keep whatever state
        // limits the base constructor set.
        if(thisType == Type.Tree || thisType == Type.LightningRod)
        {
            state = 1;
            maxState = 1;
        }

        // Attraction values by descriptor are tree 6 with size 0.3, rod 9 with 2.5, and tower 9
        // with 2.7; any other descriptor keeps the base values.
        if (thisType == Type.Tree)
        {
            maximumAttract = 6;
            attractAffectSize = .3f;
        }
        else if(thisType == Type.LightningRod)
        {
            maximumAttract = 9;
            attractAffectSize = 2.5f;
        }
        else if (thisType == Type.Tower)
        {
            maximumAttract = 9;
            attractAffectSize = 2.7f;
        }
	}

	/// <summary>
	/// Called when a HitObject has collided with the CollidableObject.
	/// </summary>
	/// <param name="hitparams">Parameters of the hit, such as power and effective region</param>
    public override void takeHit(HitInfo hitparams) 
	{
        base.takeHit(hitparams);
        // After the base handling, an impact hit whose ID differs from lastHitID is also passed to
        // takeHitImpact when it strikes a destroyed lightning rod, which culls the rod.
        if (hitparams.ID != lastHitID && destroyed == true && thisType == AbsorberObject.Type.LightningRod)
        {
            if (hitparams.type == HitType.Hit_Impact)
            {
                takeHitImpact(hitparams);
            }
        }
	}

    public override void takeHitLightning(HitInfo hitparams)
    {
        // Thresholds are strict: power 5 makes a tree conduct, change state and raise a shock at
        // its position, while a rod ignores it; power exactly 3 leaves a tree untouched.
        if (hitparams.power > 3.0f && thisType == AbsorberObject.Type.Tree)
        {
            conduct(hitparams);

            changeState();
            LevelBase.makeShock(position);


        }else if (hitparams.power > 6.0f && thisType == AbsorberObject.Type.LightningRod)
        {
            conduct(hitparams);
            changeState();
        }
    }


    /// <summary>
    /// Applies damage to the CollidableObject due to an impact.
    /// </summary>
    /// <param name="hitparams">A HitInfo object describing the hit.</param>
	public override void takeHitImpact(HitInfo hitparams) 
    {
        base.takeHitImpact(hitparams);
        // Rods are culled after the base impact damage, whatever its amount.
        if (thisType == AbsorberObject.Type.LightningRod)
        {
            cull = true;
        }

    }

	public override void updateScore(ScoreBoard score)
	{
		// Trees and rods score 0, while a tower also counts as a destroyed building and adds 100.
		if (thisType == Type.Tree)
		{
			// Score this
			score.destructionCaused(TREE_VALUE);
		}
		else if (thisType == Type.LightningRod)
		{
			// Score this
			score.destructionCaused(LIGHTNING_ROD_VALUE);
		}
		else if (thisType == Type.Tower)
        {
            score.buildingDestroyed();

			score.destructionCaused(TOWER_VALUE);
		}
	}

    /// <summary>
    /// These values go to destructionCaused, and only the tower's value is nonzero.
    /// </summary>
    public const int TREE_VALUE = 0;

    public const int LIGHTNING_ROD_VALUE = 0;
    public const int TOWER_VALUE = 100;



}
