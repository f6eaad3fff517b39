/*
 * Destructible buildings that lose one damage state per impact hit, or per lightning hit stronger
 * than their resistance, switching to damaged and then severely damaged animations before
 * collapsing. The nested Type holds each building kind's shared animation data and four shared
 * instances, which getType maps from the factory enum. Each BuildingObject builds its own damaged
 * and severe Animation objects from its Type in the constructor. changeState counts state down
 * from maxState, and reaching zero calls destroy, which sends an area impact through rubbleImpact
 * and leaves rubble. updateScore credits a fixed value chosen by matching the Type against the
 * shared instances.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using System.Collections.Generic;

class BuildingObject : DestructableObject
{ 
	/// <summary>
	/// Adds damaged and severely damaged animation data to the base type. The static instances
	/// below are built by the class's static initializer, which loads textures from the game's
	/// asset library, so that library must be ready before any static member of this Type is first
	/// used.
	/// </summary>
	public class Type : DestructableObject.Type
	{
		/// <summary>
		/// Frames, name, rate and looping flag for the first damage stage; the four fields from
		/// severeFrames on do the same for the severe stage.
		/// </summary>
		protected List<Frame> damageFrames;
		protected string damageName = null;
		protected int damageFramerate;
		protected bool damageLoopable;
		protected List<Frame> severeFrames = null;
		protected string severeName = null;
		protected int severeFramerate;
		protected bool severeLoopable; 

		protected Type()
		{
		}

		/// <summary>
		/// Every animation setting is passed explicitly here, and the first twelve arguments go
		/// unchanged to the base type.
		/// </summary>
		protected Type(ObjectFactory.TypeEnum type, Vector3 origin,  Vector3 collision, bool walkable, List<Frame> stasisFrames, string stasisName, int stasisFramerate, bool stasisLoopable,  List<Frame> destroyedFrames,  string destroyedName,  int destroyedFramerate,  bool destroyedLoopable, List<Frame> damagedFrames,  string damagedName,  int damagedFramerate, bool damagedLoopable, List<Frame> severelyFrames, string severelyName, int severelyFramerate, bool severelyLoopable):
			base(type, origin, collision, walkable, stasisFrames, stasisName, stasisFramerate, stasisLoopable, destroyedFrames, destroyedName, destroyedFramerate, destroyedLoopable)
		{
			init(damagedFrames, damagedName,  damagedFramerate, damagedLoopable, severelyFrames, severelyName, severelyFramerate, severelyLoopable);
		}
		
		/// <summary>
		/// Used by the shared instances below: names the stages "damaged" and "severe" at a rate of
		/// 12, with looping decided by the type enum.
		/// </summary>
		protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, List<Frame> stasisFrames, List<Frame> destroyedFrames,  List<Frame> damagedFrames, List<Frame> severelyFrames):
			base(type, origin, collision, stasisFrames, destroyedFrames)
		{
			// Powerline kinds play their damage stages once without looping; every other kind
			// loops them.
			if (type.Equals(ObjectFactory.TypeEnum.Powerline) ||
				type.Equals(ObjectFactory.TypeEnum.Powerline2) ||
				type.Equals(ObjectFactory.TypeEnum.Powerline3) ||
				type.Equals(ObjectFactory.TypeEnum.Powerline4))
			{
			   init(damagedFrames, "damaged", 12, false, severelyFrames, "severe", 12, false);	
			}
			else
			    init(damagedFrames, "damaged", 12, true, severelyFrames, "severe", 12, true);
		}
		
		/// <summary>
		/// Stores both damage stages; the properties below expose them read-only.
		/// </summary>
		protected void init(List<Frame> damagedFrames, string damagedName, int damagedFramerate, bool damagedLoopable, List<Frame> severelyFrames, string severelyName, int severelyFramerate, bool severelyLoopable)
		{
			this.damageFrames = damagedFrames;
			this.damageName = damagedName;
			this.damageFramerate = damagedFramerate;
			this.damageLoopable = damagedLoopable;
			
			this.severeFrames = severelyFrames;
			this.severeName = severelyName;
			this.severeFramerate = severelyFramerate;
			this.severeLoopable = severelyLoopable;
		}
		
		public List<Frame> damagedFrames
		{
			get { return this.damageFrames; }
		}
		
		public string damagedName
		{
			get { return this.damageName; }
		}
		
		public int damagedFramerate
		{
			get { return this.damageFramerate; }
		}
		
		public bool damagedLoopable
		{
			get { return this.damageLoopable; }
		}
		
		public List<Frame> severelyFrames
		{
			get { return this.severeFrames; }
		}
		
		public string severelyName
		{
			get { return this.severeName; }
		}
		
		public int severelyFramerate
		{
			get { return this.severeFramerate; }
		}
		
		public bool severelyLoopable
		{
			get { return this.severeLoopable; }
		}
		
		// Statics
		public static readonly BuildingObject.Type SmallBuilding = 
			new BuildingObject.Type(ObjectFactory.TypeEnum.SmallBuilding, new Vector3(94,135,-10), new Vector3(181, 131, 130), 
			new List<Frame>() 
			{ 
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("smallbuilding"),	new Rectangle(0,  0, 181, 131), 0, new Vector2(90, 131)) 
			},
			new List<Frame>()
			{
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("smallbuildingdestroyed"), new Rectangle(22,  0, 181, 131),   0, new Vector2(90,108))	
			},
			new List<Frame>() 
			{ 
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("smallbuildingdamaged"),		new Rectangle(0,  0, 181, 131),   0, new Vector2(90, 131)) 
			},
			new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("smallbuildingdamaged"),		new Rectangle(0,  0, 181, 131),   0, new Vector2(90, 131)) }
			);
		
		/// <summary>
		/// As with SmallBuilding and LargeBuilding, the severe stage reuses the damaged texture,
		/// and the destroyed frame uses a different source rectangle and pivot than the standing
		/// frames.
		/// </summary>
		public static readonly BuildingObject.Type MedBuilding = 
			new BuildingObject.Type(ObjectFactory.TypeEnum.MedBuilding, new Vector3(118, 224, -10), new Vector3(228, 222, 130), 
			new List<Frame>() 
			{ 
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("medbuilding"),	new Rectangle(0,  0, 228, 222), 0, new Vector2(114,222)) 
			},
			new List<Frame>()
			{
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("medbuildingdestroyed"), new Rectangle(30,  0, 228, 222), 0, new Vector2(114,169))	
			},
			new List<Frame>() 
			{ 
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("medbuildingdamaged"),	new Rectangle(0,  0, 228, 222),   0, new Vector2(114,222)) 
			}, 
			new List<Frame>() 
			{ 
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("medbuildingdamaged"),	new Rectangle(0,  0, 228, 222),   0, new Vector2(114,222)) 
			}
			);
		
		public static readonly BuildingObject.Type LargeBuilding = 
			new BuildingObject.Type(ObjectFactory.TypeEnum.LargeBuilding, new Vector3(105, 329, -10), new Vector3(205, 326, 130),
			new List<Frame>() 
			{	new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("largebuilding"), new Rectangle(0, 0, 205, 327), 0, new Vector2(102, 327)), 
			},
			new List<Frame>()
			{
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("largebuildingdestroyed"), new Rectangle(50 , 0,  205, 253), 0, new Vector2(102, 177))	
			},
			new List<Frame>()
			{ 
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("largebuildingdamaged"),	new Rectangle(0,  0, 205, 327), 0, new Vector2(102, 327)), 
			}, 
			new List<Frame>()
			{ 
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("largebuildingdamaged"),	new Rectangle(0,  0, 205, 327), 0, new Vector2(102, 327)), 
			}
			);
		
		/// <summary>
		/// The only kind with its own severely damaged texture, and the only kind the
		/// BuildingObject constructor gives three states, so with that class's changeState its
		/// severe frame is the only severe one ever shown.
		/// </summary>
		public static readonly BuildingObject.Type Skyscraper = 
			new BuildingObject.Type(ObjectFactory.TypeEnum.Skyscraper, new Vector3(94,440,-10), new Vector3(180, 446, 130), 
			new List<Frame>() 
			{ 
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("skyscraper"), new Rectangle(0,  0, 180, 446), 0, new Vector2(90, 446)) 
			}, 
			new List<Frame>() 
			{ 
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("skyscraperdestroyed"), new Rectangle(0,  0, 289, 294), 0, new Vector2(150,246)) 
			}, 
			new List<Frame>() 
			{ 
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("skyscraperdamaged"),	new Rectangle(0,  0, 180, 446), 0, new Vector2(90, 446)) 
			}, 
			new List<Frame>() 
			{ 
				new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.BUILDINGS).get("skyscraperseverelydamaged"), new Rectangle(0,  0, 180, 446), 0, new Vector2(90, 446)) 
			}
			);

		/// <summary>
		/// Maps a factory enum to its shared building type; any other value, including the
		/// powerline kinds, returns null, so callers must check before constructing.
		/// </summary>
		public static BuildingObject.Type getType(ObjectFactory.TypeEnum type)
		{
			switch (type)
			{
			case ObjectFactory.TypeEnum.SmallBuilding:
				return BuildingObject.Type.SmallBuilding;
			case ObjectFactory.TypeEnum.MedBuilding:
				return BuildingObject.Type.MedBuilding;
			case ObjectFactory.TypeEnum.LargeBuilding:
				return BuildingObject.Type.LargeBuilding;
			case ObjectFactory.TypeEnum.Skyscraper:
				return BuildingObject.Type.Skyscraper;
			default:
				return null;
			}
		}
		
	}
	
	//CONSTANTS
	private const float BLAST_RADIUS = 1f; //How large is the blast caused by the building collapsing
	/// <summary>
	/// Both radius constants go through a 0.33 power in the constructor; with both at 1 the derived
	/// sizes are also 1.
	/// </summary>
	private const float CONDUCTION_RADIUS = 1f; //Electricity spreads to other buildings within this radius of the one it hits
	/// <summary>
	/// Lightning must exceed this power to cost a state; it also seeds the inherited
	/// resistanceValue.
	/// </summary>
	private const float RESISTANCE = 6f;
	/// <summary>
	/// Seeds the inherited wetResistanceValue; nothing in this class reads it directly.
	/// </summary>
	private const float WET_RESISTANCE = 2f;
	
	/// <summary>
	/// updateScore adds one of these four values according to the building type.
	/// </summary>
	public const int SMALL_BUILDING_VALUE = 100; //Determines Score Value
	public const int MED_BUILDING_VALUE = 125; //Determines Score Value
	public const int LARGE_BUILDING_VALUE = 150; //Determines Score Value
	public const int SKY_SCRAPER_VALUE = 200; //Determines Score Value

	//State stuff
	protected int state;
	/// <summary>
	/// Starting state count, 3 for Skyscraper and 2 for other kinds; changeState uses maxState
	/// minus state to pick the animation.
	/// </summary>
	protected int maxState;
	
	//Blow stuff
	protected float explosionRadius;
	
	//The kind of building
	protected Type thisType;
	
	//Just adding in states
	protected Animation damaged;
	/// <summary>
	/// Built per building from the Type's severe frames and shown once two states have been lost.
	/// </summary>
	protected Animation severelyDamaged;
	
	public BuildingObject(Type type, Vector3 placement) : base(type, placement)
	{
		explosionRadius = (float) System.Math.Pow(BLAST_RADIUS, 0.33);
		resistanceValue = RESISTANCE;
		wetResistanceValue = WET_RESISTANCE;
		conductionAffectSize = (float) System.Math.Pow(CONDUCTION_RADIUS, 0.33);
		thisType = type;
		moveLightningReticule = true;
		value = 0;
		damaged = new Animation(thisType.damagedName, thisType.damagedFramerate,
			thisType.damagedLoopable, thisType.damagedFrames);
		severelyDamaged = new Animation(thisType.severelyName, thisType.severelyFramerate,
			thisType.severelyLoopable, thisType.severelyFrames);
		// Reference comparison with the shared instance. A Skyscraper takes three destructive hits
		// (3 to 2 damaged, 2 to 1 severe, 1 to 0 destroyed); other kinds take two (2 to 1 damaged,
		// 1 to 0 destroyed).
		if(thisType == Type.Skyscraper)
		{
			state = 3;
			maxState = 3;
		}
		else
		{
			state = 2;
			maxState = 2;
		}
	}

	public override void takeHitLightning(HitInfo hitparams)
	{
		// The base handler runs even for hits too weak to cost a state.
		base.takeHitLightning(hitparams);
		float hit = hitparams.power;
		// Strictly greater: a hit of exactly 6 power does not cost a state.
		if(hit > RESISTANCE)
		{
			changeState();
		}
			
	}

	/// <summary>
	/// Any impact, whatever its power, costs one state, and the base handler is not called.
	/// </summary>
	public override void takeHitImpact(HitInfo hitparams)
	{
		changeState();
	}

	/// <summary>
	/// Spreads a collapse to its surroundings as an impact hit of power 1 from this building,
	/// delayed by 250 units, over the given radius. Because takeHitImpact ignores power, a
	/// BuildingObject that receives this hit loses a state as from any other impact.
	/// </summary>
	public void rubbleImpact(float affectSize)
	{
		HitInfo dummyHit = new HitInfo(HitType.Hit_Impact, 1, this);
		dummyHit.delay = 250;
		hitArea(dummyHit, affectSize);
	}
	
	public virtual void changeState()
	{
		state--;
		// Zero remaining states collapses the building, with the collapse sound at volume 0.1.
		if (state <= 0)
		{
			Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT).get("collapse").sound, .1f);
			destroy();
		}
		else
		{
			// The difference from maxState picks the stage: one lost state shows damaged, two
			// shows severe; any other difference keeps the current animation but still plays the
			// crack sound.
			if (maxState - state == 1)
				currentAnimation = damaged;
			else if (maxState - state == 2)
				currentAnimation = severelyDamaged;
			
			Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT).get("crack").sound, 1);
		}
	}

	public override void destroy()
	{
		base.destroy ();
		// Rubble and the area impact happen only for the four shared building kinds; other types,
		// such as the powerline kinds the protected constructor accepts, skip them.
		if ( this.thisType == BuildingObject.Type.SmallBuilding
			|| this.thisType == BuildingObject.Type.MedBuilding  
			|| this.thisType == BuildingObject.Type.LargeBuilding
			|| this.thisType == BuildingObject.Type.Skyscraper 
			)
		{
			rubbleImpact(explosionRadius);
			LevelBase.makeRubble(this.position);
		}
		// Both lightning flags are reset after the base destroy for every type, not only for the
		// four building kinds.
		moveLightningReticule = false;
		stopLightningBolt = false;
	}
	
	/// <summary>
	/// Always counts one destroyed building, then adds the value of the matching kind; a type
	/// matching none of the four adds only the count.
	/// </summary>
	public override void updateScore(ScoreBoard score)
	{
		score.buildingDestroyed();
		if(thisType.Equals(Type.SmallBuilding))
			score.destructionCaused(SMALL_BUILDING_VALUE);
		if(thisType.Equals(Type.MedBuilding))
			score.destructionCaused(MED_BUILDING_VALUE);
		if(thisType.Equals(Type.LargeBuilding))
			score.destructionCaused(LARGE_BUILDING_VALUE);
		if(thisType.Equals(Type.Skyscraper))
			score.destructionCaused(SKY_SCRAPER_VALUE);
	}
}
