/*
 * Builds axis-aligned collision boxes for world objects and a debug overlay that marks those boxes
 * on screen. A nested Type holds each kind's box offset and size, and its constructor projects two
 * box corners through Camera.worldToScreen into screen-space offsets that are stored for culling.
 * Each instance takes its origin from placement, and init derives its min and max corners from its
 * Type. update projects the origin and adds the Type's cull offsets to get a screen rectangle for
 * Camera.isOnScreen. draw works only when debug was on at construction, and picks a box according
 * to the environment stack's edit_display mode. It marks corner points of that box's top face and
 * then its bottom face with the outline sprite.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class CollidableObject
{
    /// <summary>
    /// Holds the data shared by every object of one kind. Both constructors are protected, so only
    /// subclasses can create instances.
    /// </summary>
    public class Type
    {
        /// <summary>
        /// Screen offset, measured from the projected origin, of the box corner at smallest X and Y
        /// and at the top Z.
        /// </summary>
        protected Vector2 cullMinOffset;
        public Vector2 cullMinimumOffset { get { return cullMinOffset; } }

        /// <summary>
        /// Screen offset, measured from the projected origin, of the box corner at largest X and Y
        /// and at Z 0.
        /// </summary>
        protected Vector2 cullMaxOffset;
        public Vector2 cullMaximumOffset { get { return cullMaxOffset; } }

        protected Vector3 collisionOriginOffset;
        public Vector3 collisionBoxOriginOffset { get { return collisionOriginOffset; } }

        /// <summary>
        /// Extent along each axis; init adds it to min to get max.
        /// </summary>
        protected Vector3 collisionDimentions;
        public Vector3 collisionBoxDimentions { get { return collisionDimentions; } }
        
		protected ObjectFactory.TypeEnum thisType;
        public ObjectFactory.TypeEnum myType { get { return thisType; } }

        /// <summary>
        /// Leaves every vector zero, so the box and cull offsets are empty until a subclass assigns
        /// them.
        /// </summary>
        protected Type() { }

        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision)
        {
            thisType = type;
            collisionOriginOffset = origin;
            collisionDimentions = collision;

            // Corners are taken relative to the origin, so the same offsets fit any instance once
            // added to its projected position. Example: offset (2,2,0) with dimensions (4,4,6)
            // projects (-2,-2,6) for min and (2,2,0) for max.
            Vector3 min = Camera.worldToScreen(new Vector3(-collisionOriginOffset.X, -collisionOriginOffset.Y, collisionDimentions.Z));
            Vector3 max = Camera.worldToScreen(new Vector3(collisionDimentions.X-collisionOriginOffset.X,
                                          collisionDimentions.Y-collisionOriginOffset.Y, 0));

            cullMinOffset = new Vector2(min.X, min.Y);
            cullMaxOffset = new Vector2(max.X, max.Y);
        }
    }

    /// <summary>
    /// debug is copied from Game.debug when the object is created, so changing Game.debug later
    /// does not turn this object's overlay on or off.
    /// </summary>
    protected bool cull, debug = Game.debug;
    public bool isCullable { get { return cull; } }

    protected Vector3 origin;
    /// <summary>
    /// The setter replaces only origin, and min and max keep their old values. Moving an object
    /// therefore also needs collisionMin and collisionMax set, or init run again from a subclass.
    /// </summary>
    public Vector3 position
    {
        get { return origin; }
        set { origin = value; }
    }

    protected Vector3 max;
    public Vector3 collisionMax
    {
        get { return max; }
        set { max = value; }
    }

    protected Vector3 min;
    public Vector3 collisionMin
    {
        get { return min; }
        set { min = value; }
    }

	protected Type thisType;
    public Type myType { get { return thisType; } }

    protected SpawnPoint spawner;
    

    public CollidableObject(Type type, Vector3 placement)
    {
        init(type, placement);
    }

    /// <summary>
    /// Example: center (10,10,0), origin offset (2,2,0) and dimensions (4,4,6) give min (8,8,0) and
    /// max (12,12,6).
    /// </summary>
    protected void init(Type type, Vector3 center)
    {
        thisType = type;
        origin = center;
        min = origin - thisType.collisionBoxOriginOffset;
        max = min + thisType.collisionBoxDimentions;
    }

    /// <summary>
    /// Stores the reference in the protected spawner field, where subclasses can reach it.
    /// </summary>
    public void setSpawnPoint(SpawnPoint spawnPoint)
    {
        spawner = spawnPoint;
    }

    public virtual void update(double elapsed)
    {
        // Only X and Y of the projected origin are kept. The cull offsets are 2D and are added to
        // this point.
        Vector3 temp = Camera.worldToScreen(origin);
        Vector2 v = new Vector2(temp.X, temp.Y);

        // These locals hide the min and max fields. They are screen positions, not world corners.
        Vector2 max = v + myType.cullMaximumOffset;
        Vector2 min = v + myType.cullMinimumOffset;

        Camera.isOnScreen(min, max);
    }

    /// <summary>
    /// Draws two passes of four points each. The first pass marks the top face of the chosen box
    /// and the second marks its bottom face. With debug off, nothing is drawn.
    /// </summary>
    public virtual void draw()
    {
        if (debug)
        {
            // The outline sprite is drawn once at each corner point. topmax and bottommin start at
            // (0,0), so in a mode or object kind that no branch handles, all four sprites land at
            // the screen origin.
            Texture2D blank = Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.OUTLINE).get("outline").spriteSheet;
            Vector2 topmax = new Vector2(0);
            Vector2 bottommin = new Vector2(0);
            Color c = Color.Fuchsia;

			// change draw area to the corresponding effect radius for the current edit display
			if (Game.getGame().getEnvStack().edit_display == "Conductivity" && this is DestructableObject)
			{
				DestructableObject temp = (DestructableObject) this;
				float toAdd = temp.conductionAffectScale;
				float height = toAdd * (this.max.X - this.min.X);
				float width  = toAdd * (this.max.Y - this.min.Y);
				float depth  = toAdd * (this.max.Z - this.min.Z);
				
				// Both corners share Z max.Z + depth, so they lie on one horizontal face raised
				// above the box.
				Vector3 newMin = new Vector3 (this.min.X - height, this.min.Y - width, this.max.Z + depth);
				Vector3 newMax = new Vector3 (this.max.X + height, this.max.Y + width, this.max.Z + depth);
				Vector3 topTemp = Camera.worldToScreen(newMax);
                topmax = new Vector2(topTemp.X, topTemp.Y);
                Vector3 bottomTemp = Camera.worldToScreen(newMin);
                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
				c = Color.Red;
			}
			else if (Game.getGame().getEnvStack().edit_display == "Explosion")
			{
				if(this is ExplosiveObject)
				{
					ExplosiveObject temp = (ExplosiveObject) this;
					float toAdd = temp.explosionAffectSize;
					float height = toAdd * (this.max.X - this.min.X);
					float width  = toAdd * (this.max.Y - this.min.Y);
					float depth  = toAdd * (this.max.Z - this.min.Z);
					
					Vector3 newMin = new Vector3 (this.min.X - height, this.min.Y - width, this.max.Z + depth);
					Vector3 newMax = new Vector3 (this.max.X + height, this.max.Y + width, this.max.Z + depth);
					Vector3 topTemp = Camera.worldToScreen(newMax);
	                topmax = new Vector2(topTemp.X, topTemp.Y);
	                Vector3 bottomTemp = Camera.worldToScreen(newMin);
	                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
					c = Color.Orange;
				}
				else if(this.thisType.Equals(VehicleObject.Type.GasTruck))
				{
				VehicleObject temp = (VehicleObject) this;
					float toAdd = temp.explosionAffectArea;
					float height = toAdd * (this.max.X - this.min.X);
					float width  = toAdd * (this.max.Y - this.min.Y);
					float depth  = toAdd * (this.max.Z - this.min.Z);
					
					Vector3 newMin = new Vector3 (this.min.X - height, this.min.Y - width, this.max.Z + depth);
					Vector3 newMax = new Vector3 (this.max.X + height, this.max.Y + width, this.max.Z + depth);
					Vector3 topTemp = Camera.worldToScreen(newMax);
	                topmax = new Vector2(topTemp.X, topTemp.Y);
	                Vector3 bottomTemp = Camera.worldToScreen(newMin);
	                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
					c = Color.Orange;
				}
			}
			else if (Game.getGame().getEnvStack().edit_display == "Splash")
			{
				if (this is WaterpropObject)
				{
					WaterpropObject temp = (WaterpropObject) this;
					float toAdd = temp.splashAffectSize;
					float height = toAdd * (this.max.X - this.min.X);
					float width  = toAdd * (this.max.Y - this.min.Y);
					float depth  = toAdd * (this.max.Z - this.min.Z);
					
					Vector3 newMin = new Vector3 (this.min.X - height, this.min.Y - width, this.max.Z + depth);
					Vector3 newMax = new Vector3 (this.max.X + height, this.max.Y + width, this.max.Z + depth);
					Vector3 topTemp = Camera.worldToScreen(newMax);
	                topmax = new Vector2(topTemp.X, topTemp.Y);
	                Vector3 bottomTemp = Camera.worldToScreen(newMin);
	                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
					c = Color.Blue;
				}
				else if (this.thisType.Equals(VehicleObject.Type.Firetruck))
				{
					VehicleObject temp = (VehicleObject) this;
					float toAdd = temp.splashAffectArea;
					float height = toAdd * (this.max.X - this.min.X);
					float width  = toAdd * (this.max.Y - this.min.Y);
					float depth  = toAdd * (this.max.Z - this.min.Z);
					
					Vector3 newMin = new Vector3 (this.min.X - height, this.min.Y - width, this.max.Z + depth);
					Vector3 newMax = new Vector3 (this.max.X + height, this.max.Y + width, this.max.Z + depth);
					Vector3 topTemp = Camera.worldToScreen(newMax);
	                topmax = new Vector2(topTemp.X, topTemp.Y);
	                Vector3 bottomTemp = Camera.worldToScreen(newMin);
	                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
					c = Color.Blue;
				}
			}
			else if(Game.getGame().getEnvStack().edit_display == "Attract")
			{
				if(this is AbsorberObject)
				{
					AbsorberObject temp = (AbsorberObject) this;
					float toAdd = temp.attractAffectScale;
					float height = toAdd * (this.max.X - this.min.X);
					float width  = toAdd * (this.max.Y - this.min.Y);
					float depth  = toAdd * (this.max.Z - this.min.Z);
					
					Vector3 newMin = new Vector3 (this.min.X - height, this.min.Y - width, this.max.Z + depth);
					Vector3 newMax = new Vector3 (this.max.X + height, this.max.Y + width, this.max.Z + depth);
					// For a Tower, the grown extent is kept only along X. Y returns to the box's
					// own range and Z to max.Z, so the top face widens along one axis only.
					if (temp.myType == AbsorberObject.Type.Tower)
					{
						newMin = new Vector3(newMin.X, this.min.Y, this.max.Z);
						newMax = new Vector3(newMax.X, this.max.Y, this.max.Z);
					}
					Vector3 topTemp = Camera.worldToScreen(newMax);
	                topmax = new Vector2(topTemp.X, topTemp.Y);
	                Vector3 bottomTemp = Camera.worldToScreen(newMin);
	                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
					c = Color.Yellow;
				}
			}
			else if (Game.getGame().getEnvStack().edit_display == "HitBox")
			{
				// HitBox marks the box itself, without growth. Its top face sits at max.Z.
				Vector3 topTemp = Camera.worldToScreen(max);
                topmax = new Vector2(topTemp.X, topTemp.Y);
                Vector3 bottomTemp = Camera.worldToScreen(new Vector3(this.min.X, this.min.Y, this.max.Z));
                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
				c = Color.Green;
			}
            // The first pass always uses Color.White, whatever c holds.
            Game.getGame().getSpriteBatch().Draw(blank, topmax, Color.White);
            Game.getGame().getSpriteBatch().Draw(blank, bottommin, Color.White);
            // The two mixed corners combine screen coordinates of the projected points. They are
            // not projections of the other two world corners, so the four points outline the
            // screen rectangle spanned by topmax and bottommin.
            Vector2 crossTop = new Vector2(topmax.X, bottommin.Y);
            Game.getGame().getSpriteBatch().Draw(blank, crossTop, Color.White);
            crossTop = new Vector2(bottommin.X, topmax.Y);
            Game.getGame().getSpriteBatch().Draw(blank, crossTop, Color.White);

			// lower face of the same area
			if (Game.getGame().getEnvStack().edit_display == "Conductivity" && this is DestructableObject)
			{
				DestructableObject temp = (DestructableObject) this;
				float toAdd = temp.conductionAffectScale;
				float height = toAdd * (this.max.X - this.min.X);
				float width  = toAdd * (this.max.Y - this.min.Y);
				float depth  = toAdd * (this.max.Z - this.min.Z);
				
				// Both corners share Z min.Z - depth, which places this face the same distance
				// below the box as the top face sits above it.
				Vector3 lowMin = new Vector3 (this.min.X - height, this.min.Y - width, this.min.Z - depth);
				Vector3 lowMax = new Vector3 (this.max.X + height, this.max.Y + width, this.min.Z - depth);
				Vector3 topTemp = Camera.worldToScreen(lowMax);
                topmax = new Vector2(topTemp.X, topTemp.Y);
                Vector3 bottomTemp = Camera.worldToScreen(lowMin);
                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
			}
			else if (Game.getGame().getEnvStack().edit_display == "Explosion")
			{
				if(this is ExplosiveObject)
				{
					ExplosiveObject temp = (ExplosiveObject) this;
					float toAdd = temp.explosionAffectSize;
					float height = toAdd * (this.max.X - this.min.X);
					float width  = toAdd * (this.max.Y - this.min.Y);
					float depth  = toAdd * (this.max.Z - this.min.Z);
					
					Vector3 lowMin = new Vector3 (this.min.X - height, this.min.Y - width, this.min.Z - depth);
					Vector3 lowMax = new Vector3 (this.max.X + height, this.max.Y + width, this.min.Z - depth);
					Vector3 topTemp = Camera.worldToScreen(lowMax);
	                topmax = new Vector2(topTemp.X, topTemp.Y);
	                Vector3 bottomTemp = Camera.worldToScreen(lowMin);
	                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
					c = Color.Orange;
				}
				else if(this.thisType.Equals(VehicleObject.Type.GasTruck))
				{
					VehicleObject temp = (VehicleObject) this;
					float toAdd = temp.explosionAffectArea;
					float height = toAdd * (this.max.X - this.min.X);
					float width  = toAdd * (this.max.Y - this.min.Y);
					float depth  = toAdd * (this.max.Z - this.min.Z);
					
					Vector3 lowMin = new Vector3 (this.min.X - height, this.min.Y - width, this.min.Z - depth);
					Vector3 lowMax = new Vector3 (this.max.X + height, this.max.Y + width, this.min.Z - depth);
					Vector3 topTemp = Camera.worldToScreen(lowMax);
	                topmax = new Vector2(topTemp.X, topTemp.Y);
	                Vector3 bottomTemp = Camera.worldToScreen(lowMin);
	                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
					c = Color.Orange;
				}
			}
			else if (Game.getGame().getEnvStack().edit_display == "Splash")
			{
				if (this is WaterpropObject)
				{
					WaterpropObject temp = (WaterpropObject) this;
					float toAdd = temp.splashAffectSize;
					float height = toAdd * (this.max.X - this.min.X);
					float width  = toAdd * (this.max.Y - this.min.Y);
					float depth  = toAdd * (this.max.Z - this.min.Z);
					
					Vector3 lowMin = new Vector3 (this.min.X - height, this.min.Y - width, this.min.Z - depth);
					Vector3 lowMax = new Vector3 (this.max.X + height, this.max.Y + width, this.min.Z - depth);
					Vector3 topTemp = Camera.worldToScreen(lowMax);
	                topmax = new Vector2(topTemp.X, topTemp.Y);
	                Vector3 bottomTemp = Camera.worldToScreen(lowMin);
	                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
					c = Color.Blue;
				}
				else if (this.thisType.Equals(VehicleObject.Type.Firetruck))
				{
					VehicleObject temp = (VehicleObject) this;
					float toAdd = temp.splashAffectArea;
					float height = toAdd * (this.max.X - this.min.X);
					float width  = toAdd * (this.max.Y - this.min.Y);
					float depth  = toAdd * (this.max.Z - this.min.Z);
					
					Vector3 lowMin = new Vector3 (this.min.X - height, this.min.Y - width, this.min.Z - depth);
					Vector3 lowMax = new Vector3 (this.max.X + height, this.max.Y + width, this.min.Z - depth);
					Vector3 topTemp = Camera.worldToScreen(lowMax);
	                topmax = new Vector2(topTemp.X, topTemp.Y);
	                Vector3 bottomTemp = Camera.worldToScreen(lowMin);
	                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
					c = Color.Blue;
				}
			}
			else if(Game.getGame().getEnvStack().edit_display == "Attract")
			{
				if(this is AbsorberObject)
				{
					AbsorberObject temp = (AbsorberObject) this;
					float toAdd = temp.attractAffectScale;
					float height = toAdd * (this.max.X - this.min.X);
					float width  = toAdd * (this.max.Y - this.min.Y);
					float depth  = toAdd * (this.max.Z - this.min.Z);
					
					Vector3 lowMin = new Vector3 (this.min.X - height, this.min.Y - width, this.min.Z - depth);
					Vector3 lowMax = new Vector3 (this.max.X + height, this.max.Y + width, this.min.Z - depth);
					// As in the top pass, a Tower keeps growth only along X, and its face sits at
					// the box's own min.Z.
					if (temp.myType == AbsorberObject.Type.Tower)
					{
						lowMin = new Vector3(lowMin.X, this.min.Y, this.min.Z);
						lowMax = new Vector3(lowMax.X, this.max.Y, this.min.Z);
					}
					Vector3 topTemp = Camera.worldToScreen(lowMax);
	                topmax = new Vector2(topTemp.X, topTemp.Y);
	                Vector3 bottomTemp = Camera.worldToScreen(lowMin);
	                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
					c = Color.Yellow;
				}
			}
			else if (Game.getGame().getEnvStack().edit_display == "HitBox")
			{
				// The HitBox bottom face takes max X and Y at min.Z, plus min itself, mirroring
				// the top-face pair.
				Vector3 topTemp = Camera.worldToScreen(new Vector3(this.max.X, this.max.Y, this.min.Z));
                topmax = new Vector2(topTemp.X, topTemp.Y);
                Vector3 bottomTemp = Camera.worldToScreen(min);
                bottommin = new Vector2(bottomTemp.X, bottomTemp.Y);
			}
			// The second pass is tinted with c. This chain does not set c for Conductivity or
			// HitBox, so those modes keep the colour chosen in the first chain, red or green. When
			// no branch matched, c stays fuchsia.
			Game.getGame().getSpriteBatch().Draw(blank, topmax, c);
			Game.getGame().getSpriteBatch().Draw(blank, bottommin, c);
			
			crossTop = new Vector2(topmax.X, bottommin.Y);
			Game.getGame().getSpriteBatch().Draw(blank, crossTop, c);
			crossTop = new Vector2(bottommin.X, topmax.Y);
			Game.getGame().getSpriteBatch().Draw(blank, crossTop, c);
        }
    }
}
