using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ColossalCrisis.src.Entitites;
using Microsoft.Xna.Framework.Audio;

/// <summary>
/// An object that can be destroyed in the game level.
/// </summary>
public class DestructableObject : ViewableObject
{
    //possible attributes
    protected bool lightningAttractor;
    protected float maximumAttract;
    protected bool moveLightningReticule;
    protected bool showShadow;
    protected bool fire;
    protected bool wet;
    protected bool destroyed;
    protected int value;
    #region Status Effect Components
    public List<CollidableObject> weteffects;//List of collidable object to represents wet foot prints
    protected List<HitInfo> delayedHits;
    #endregion

    protected bool stayActive;

    /// <summary>
    /// The id of the last HitInfo object that was recieved.
    /// </summary>
    public int getLastHitID { get { return lastHitID; } }
    /// <summary>
    /// This affects how much of the surrounding objcet recieve "HitInfo" objects. Larger numbers mean more objects are affected.
    /// </summary>
    public float conductionAffectScale { get { return conductionAffectSize; } }
    /// <summary>
    /// How much "HitInfo"(excluding EMP attacks) is absorbed by the object.
    /// </summary>
    public float resistance { get { return resistanceValue; } }
    /// <summary>
    /// Whether the lightning bolt projectile will be attached to this object.
    /// </summary>
    public bool isLightningAttractor { get { return lightningAttractor; } }
    /// <summary>
    /// This affects how many-and-how-close lightning bolts will travel towards this object.
    /// </summary>
    public float attractAffectScale { get { return attractAffectSize; } }
    /// <summary>
    /// The maximum number of lightning bolts that can be attracted to this object.
    /// </summary>
    public float maxAttract { get { return maximumAttract; } }
    /// <summary>
    /// Whether the player's lightning target reticule should follow this object.
    /// </summary>
    public bool moveLightningTarget { get { return moveLightningReticule; } }
    /// <summary>
    /// Whether this object stops the lightning bolt projectile from hitting other objects (when there are lightningAttractors).
    /// </summary>
    public bool stopLightning { get { return stopLightningBolt; } }
    /// <summary>
    /// The health of this object.
    /// </summary>
    public int getHealth { get { return health; } }
    /// <summary>
    /// The scorebard value of this object.
    /// </summary>
    public int getValue { get { return value; } }
    /// <summary>
    /// Whether this object is able to conduct electricity.
    /// </summary>
    public bool isWet { get { return wet; } }
    /// <summary>
    /// Whether this object will burn.
    /// </summary>
    public bool isOnFire { get { return fire; } }
    /// <summary>
    /// Whether or not the object has been destroyed. Used in the ScoreBoard for destroy percentages.
    /// </summary>
    public bool isDestroyed { get { return destroyed; } }

    protected int lastHitID = -1;
    protected float conductionAffectSize = 1.0f;
    protected float resistanceValue = 9.0f;
    protected float wetResistanceValue = 1.0f;
    protected float attractAffectSize = .33f;
    protected bool stopLightningBolt = true;

    /// <summary>
    /// Max downward moving speed.
    /// </summary>
    public readonly Vector3 maxDnSpeed = new Vector3(0, 20.0f, 0);
    /// <summary>
    /// The speed with which to launch this object on it's first downward move.
    /// </summary>
    protected Vector3 jumpSpeed = new Vector3(0, -7.0f, 0);

    /// <summary>
    /// The pull of gravity on this object.
    /// </summary>
    protected Vector3 gravity = new Vector3(0, 0, 0);
    protected Vector3 currVelocity = new Vector3(0, 0, 0);

    //shadow properties
    protected Rectangle shadowDest = new Rectangle();
    protected static Texture2D shadow = Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.ENVIRONMENT).get("shadow").spriteSheet;

    protected int health = 1;
    protected byte carnage = 1;
    protected float awareness = 1f;
    protected bool physics = true;

    protected Animation destruction;
    protected Animation showOnFire;
    protected Animation showWet;

    protected Type thisType;

    /// <summary>
    /// Gets the currently active LevelBase Environmnet.
    /// </summary>
    /// <returns>The LevelBase that is attached to the EnvironmentStack.</returns>
    public static LevelBase getEnvironment() { return (LevelBase)Game.getGame().getEnvStack().currentEnv(); }

    /// <summary>
    /// Gets all of the objects within this objects attractAffectScale.
    /// </summary>
    /// <returns></returns>
    public List<CollidableObject> getNearbyObjects()
    {
        var diff = this.max - this.min;

        // The box grows on each side by attractAffectSize times its own size. A 30-wide box at
        // 0.33 reaches about 10 further each way.
        return LevelBase.collidesWith(this.min - diff * attractAffectSize, this.max + diff * attractAffectSize, this);
    }
    /// <summary>
    /// Gets all of the objects that are within the collisionMax and collisionMin (The collisionMax and collisionMin switch their values when an object is contained within another object).
    /// </summary>
    /// <returns>A list of CollidableObject that this object is touching.</returns>
    public List<CollidableObject> getTouchingObjects()
    {
        return LevelBase.collidesWith(this);
    }
    #region Setters
    /// <summary>
    /// Sets the objects velocity.
    /// </summary>
    /// <param name="delta">The change in velocity to use.</param>
    public void setVelocity(Vector3 delta)
    {
        currVelocity = delta;
    }
    #endregion

    /// <summary>
    /// A constructor with parameters.
    /// </summary>
    public DestructableObject(Type type, Vector3 center) : base(type, center)
    {
        init(type, center);
    }
    /// <summary>
    /// Completes the initailization.
    /// </summary>
    void init(Type type, Vector3 center)
    {
        thisType = type;

        // Built from the type's destruction data, so the type must be fully set up before this
        // object is created.
        destruction = new Animation(thisType.destroyedName, thisType.destroyedFramerate, thisType.destroyedLoopable, thisType.destroyedFrames);

        weteffects = new List<CollidableObject>();
        delayedHits = new List<HitInfo>();
    }
    #region Update and Positional functions.
    /// <summary>
    /// Moves the objects origin point as a location in the world in 3D space, moving the collision box along with it.
    /// </summary>
    /// <param name="x">X</param>
    /// <param name="y">Y</param>
    /// <param name="z">Z</param>
    public void move(float x, float y, float z)
    {
        moveCollisionBox(x, y, z);
        origin.X += x;
        origin.Y += y;
        origin.Z += z;
    }
    private void moveCollisionBox(float x, float y, float z)
    {
        min.X += x;
        min.Y += y;
        min.Z += z;
        max.X += x;
        max.Y += y;
        max.Z += z;
    }
    /// <summary>
    /// For items in the shop, lets them continue to rotate.
    /// </summary>
    public void stayInMemory(bool stay)
    {
        stayActive = stay;
    }
    /// <summary>
    /// Modifies SpriteEffects, mostly for human objects so they can face the player.
    /// </summary>
    /// <returns></returns>
    public virtual SpriteEffects HandleFlip()
    {
        return SpriteEffects.None;
    }
    #endregion
    #region Hit functions
    /// <summary>
    /// Delegates a HitInfo object to the correct destructive response.
    /// </summary>
    /// <param name="hitparams">The HitInfo object.</param>
    public virtual void takeHit(HitInfo hitparams)
    {
        // A hit with the same ID as the last one processed is ignored, which stops conducted
        // copies bouncing back and forth between neighbours forever. Destroyed objects take no
        // further hits.
        if (hitparams.ID == lastHitID || destroyed) return;

        // Delayed hits are stored without recording their ID, so the same hit can be queued and
        // later processed once its delay runs out.
        if (hitparams.delay > 0)
        {
            delayedHits.Add(hitparams);
            return;
        }

        // The ID is recorded before dispatch so any hit passed on from inside the handlers carries
        // an ID this object will now reject.
        lastHitID = hitparams.ID;

        switch (hitparams.type)
        {
            case HitType.Hit_Lightning:
                takeHitLightning(hitparams);
                break;
            case HitType.Hit_Impact:
                takeHitImpact(hitparams);
                break;
            case HitType.Hit_Water:
                takeHitWater(hitparams);
                break;
            case HitType.Hit_Panic:
                takeHitPanic(hitparams);
                break;
        }
    }
    /// <summary>
    /// Called when the object should effectively react to a lightning attack.
    /// </summary>
    public virtual void takeHitLightning(HitInfo hitparams)
    {
        //make an inital, large shock
        LevelBase.makeShock(position);
        // Extra shocks are placed by fixed offsets per building type to cover taller buildings.
        // Types other than these four get only the first shock.
        if (this.thisType == BuildingObject.Type.SmallBuilding)
        {
            //small building is small.
            LevelBase.makeShock(position + new Vector3(90, 0, 0));
            LevelBase.makeShock(position + new Vector3(75, -50, 0));
        }
        else if (this.thisType == BuildingObject.Type.MedBuilding)
        {
            LevelBase.makeShock(position + new Vector3(110, 0, 0));
            LevelBase.makeShock(position + new Vector3(75, -70, 0));
            LevelBase.makeShock(position + new Vector3(90, -110, 0));
            LevelBase.makeShock(position + new Vector3(-10, -110, 0));
        }
        else if (this.thisType == BuildingObject.Type.LargeBuilding)
        {
            LevelBase.makeShock(position + new Vector3(110, 0, 0));
            LevelBase.makeShock(position + new Vector3(75, -70, 0));
            LevelBase.makeShock(position + new Vector3(90, -110, 0));
            LevelBase.makeShock(position + new Vector3(-10, -110, 0));
            LevelBase.makeShock(position + new Vector3(110, -180, 0));
            LevelBase.makeShock(position + new Vector3(75, -70, 0));
            LevelBase.makeShock(position + new Vector3(90, -210, 0));
            LevelBase.makeShock(position + new Vector3(-10, -210, 0));
            LevelBase.makeShock(position + new Vector3(90, -245, 0));
            LevelBase.makeShock(position + new Vector3(40, -249, 0));
            LevelBase.makeShock(position + new Vector3(-10, -245, 0));
        }
        else if (this.thisType == BuildingObject.Type.Skyscraper)
        {
            LevelBase.makeShock(position + new Vector3(110, 0, 0));
            LevelBase.makeShock(position + new Vector3(75, -70, 0));
            LevelBase.makeShock(position + new Vector3(90, -110, 0));
            LevelBase.makeShock(position + new Vector3(-10, -110, 0));
            LevelBase.makeShock(position + new Vector3(110, -180, 0));
            LevelBase.makeShock(position + new Vector3(75, -70, 0));
            LevelBase.makeShock(position + new Vector3(90, -210, 0));
            LevelBase.makeShock(position + new Vector3(-10, -210, 0));
            LevelBase.makeShock(position + new Vector3(90, -245, 0));
            LevelBase.makeShock(position + new Vector3(-10, -245, 0));
            LevelBase.makeShock(position + new Vector3(58, -320, 0));
            LevelBase.makeShock(position + new Vector3(90, -275, 0));
            LevelBase.makeShock(position + new Vector3(-10, -315, 0));
        }

        conduct(hitparams);
    }
    /// <summary>
    /// Called when the object should effectively react to an impact attack.
    /// </summary>
    public virtual void takeHitImpact(HitInfo hitparams)
    {
        //make sure to say 'destroyed = true!'
    }
    /// <summary>
    /// Called when the object should effectively react to a water attack.
    /// </summary>
    public virtual void takeHitWater(HitInfo hitparams)
    {
        wet = true;
        // Only one wet effect is ever made; more water hits just keep wet set. The effect is sized
        // to the collision box width and height.
        if (weteffects.Count < 1)
        {
            PersistantParticleObject pe = new PersistantParticleObject(PersistantParticleObject.Type.WetEffect, new Vector3(this.position.X, this.position.Y, this.position.Z), Convert.ToInt32(this.collisionMax.X - this.collisionMin.X), Convert.ToInt32(this.collisionMax.Y - this.collisionMin.Y));
            weteffects.Add(pe);
        }

    }
    /// <summary>
    /// Called when the object should effectively react to a panic attack.
    /// </summary>
    public virtual void takeHitPanic(HitInfo hitparams)
    {
        //make sure to say 'destroyed = true!'
    }
    /// <summary>
    /// Affects all of its surrounding and attracted objects.
    /// </summary>
    /// <param name="hitparams">The hit to pass to surrounding objects.</param>
    /// <param name="affectSize">Used to modify the size of the surrounding objects will be detected for collision, large values alow for more subtle interactions.</param>
    public void hitArea(HitInfo hitparams, float affectSize)
    {
        //used to modify the size of distance between effected objects
        float x = affectSize * (this.max.X - this.min.X);
        float y = affectSize * (this.max.Y - this.min.Y);
        // Depth is widened 1.8 times more than width and height. With affectSize 1 and a box of 10
        // by 20 by 5, the search box grows by 10, 20 and 9 on each side.
        float z = affectSize * (this.max.Z - this.min.Z) * 1.8f;
        //Create a modifed bounding box
        Vector3 min = new Vector3(this.min.X - x, this.min.Y - y, this.min.Z - z);
        Vector3 max = new Vector3(this.max.X + x, this.max.Y + y, this.max.Z + z);
        //Get all the objects with the modified bounding box

        List<CollidableObject> objs = LevelBase.collidesWith(min, max, this);
        //If the object is a destructable object recieve the hit.
        foreach (CollidableObject obj in objs)
        {
            if (obj is DestructableObject)
            {
                DestructableObject build = (DestructableObject)obj;
                // Every neighbour gets its own copy, so one receiver changing power or delay does
                // not affect the others.
                build.takeHit(hitparams.copy());
            }
        }
    }
    #endregion
    #region Effect Functions
    /// <summary>
    /// Affects all of its surrounding and attracted objects, but with less power, and a delay. The effect show that the object is conducting effectively.
    /// </summary>
    public void conduct(HitInfo hitparams)
    {
        // Conduction stops once power no longer exceeds the dry resistance, even when the object
        // is wet. With resistance 9, a power of 9 conducts nothing while a power of 10 passes on 1
        // dry or 9 wet.
        if (hitparams.type != HitType.Hit_Lightning || hitparams.power - resistanceValue <= 0.0f) return;

        HitInfo copy = hitparams.copy();
        // Resistances are truncated to int before subtraction, so a fractional resistance such as
        // 1.5 removes only 1.
        copy.power -= wet ? (int)wetResistanceValue : (int)resistanceValue;

        copy.instigator = this;
        // The 250 delay makes neighbours take the weakened hit a few frames later, giving the
        // spreading look of a chain.
        copy.delay = 250;

        // Uses conductionAffectSize rather than attractAffectSize, so conduction reach and
        // attraction reach are tuned separately.
        this.hitArea(copy, conductionAffectSize);
    }
    /// <summary>
    /// Called when the object effectively breaks
    /// </summary>
    public virtual void destroy()
    {
        // The guard makes destroy run once: effects and score change happen a single time even if
        // several collisions or hits call it.
        if (!destroyed)
        {
            showImmediateResults();
            destroyed = true;
            currentAnimation = destruction;
            // Score is updated after destroyed is set, so overrides see the object as already
            // destroyed.
            updateScore(getEnvironment().Score);
            // The list is replaced instead of cleared, so anything still holding the old list
            // keeps its effects.
            weteffects = new List<CollidableObject>();
        }
    }
    /// <summary>
    /// Used to show immediate aftereffects on the player's screen.
    /// </summary>
    public virtual void showImmediateResults()
    {
        // Zero value shows no symbol at all.
        if (value > 0) showMoney();
        if (value < 0) showNegativeMoney();
    }
    /// <summary>
    /// A quick method to display lightning.
    /// </summary>
    public void showLightning()
    {
        LevelBase.makeBolt(position + new Vector3(5, 0, 0));
    }
    /// <summary>
    /// Used to display green 'cash-dollar' symbol to the player.
    /// </summary>
    public void showMoney()
    {
        LevelBase.makeDollar(position);
    }
    /// <summary>
    /// Used to display red 'cash-dollar' symbol to the player.
    /// </summary>
    public void showNegativeMoney()
    {
        LevelBase.makeNegativeDollar(position);
    }
    /// <summary>
    /// Adds or subtracts the proper amount to the player's score.
    /// </summary>
    /// <param name="score">The currently active ScoreBoard object.</param>
    public virtual void updateScore(ScoreBoard score)
    {

    }
    #endregion

    #region Object methods
    /// <summary>
    /// Performs the updates of this DestructableObject object.
    /// </summary>
    /// <param name="elapsed">The time elapsed during the last frame.</param>
    public override void update(double elapsed)
    {
        // Objects kept active, such as shop items, skip the base update and only animate and
        // refresh their screen position.
        if (!stayActive)
        {
            base.update(elapsed);
        }
        else
        {
            currentAnimation.update(elapsed);
            this.screenCoord = Camera.worldToScreen(origin); //could be and optimization (normally we would do this only of the objects moves)
        }

        // The object is marked for removal only after the destruction animation finishes, so it
        // stays visible while breaking.
        if (currentAnimation == destruction && currentAnimation.isFinished) cull = true;

        foreach (PersistantParticleObject effect in weteffects)
        {
            effect.update(elapsed);
        }

        // The pending list is swapped out before replaying because takeHit re-queues any hit whose
        // delay is still positive, and adding to the list being iterated would throw. Each hit
        // loses the frame's elapsed time per pass, so a 250 delay at 16 per frame fires on about
        // the sixteenth update.
        List<HitInfo> hits = delayedHits;
        delayedHits = new List<HitInfo>();
        foreach (HitInfo oldhits in hits)
        {
            HitInfo hit = oldhits;
            hit.delay -= elapsed;
            takeHit(hit);
        }
        hits.Clear();

    }
    /// <summary>
    /// Automatically updates this desctructable object shadow depending on its height.
    /// </summary>
    protected void updateShadow()
    {
        float lowestPoint = float.MaxValue; //we  use a floats maximum value so we can check against it an see if there was a collisoin

        // The search starts one box height below min.Y and reaches 1000 units further, so only
        // surfaces under the object are found.
        List<CollidableObject> touching = LevelBase.collidesWith(new Vector3(min.X, min.Y + thisType.collisionBoxDimentions.Y, min.Z), new Vector3(max.X, max.Y + 1000, max.Z), this);
        foreach (CollidableObject obj in touching)
        {
            // The walkable surface with the smallest collisionMin.Y is kept as the shadow's ground
            // level.
            if (obj is ViewableObject && ((ViewableObject)obj).walkable && lowestPoint > obj.collisionMin.Y)
            {
                lowestPoint = obj.collisionMin.Y;
            }
        }

        // Shadow shrinks with height: 1000 units above the ground gives a zScale of 1 and a
        // zero-size shadow, 500 gives half. If nothing was found, there is no shadow.
        if (lowestPoint == float.MaxValue)
        {
            this.shadowDest = new Rectangle();
            return;
        }
        float zScale = (lowestPoint - origin.Y) / 1000f;

        Vector3 leftPoint = new Vector3(origin.X - thisType.collisionBoxOriginOffset.X, lowestPoint, origin.Z + thisType.collisionBoxDimentions.Z);
        Vector3 rightPoint = new Vector3(leftPoint.X + thisType.collisionBoxDimentions.X, lowestPoint, origin.Z);

        Vector3 left = Camera.worldToScreen(leftPoint);
        Vector3 right = Camera.worldToScreen(rightPoint);

        float parX = (right.X - left.X) * zScale;
        float parY = (right.Y - left.Y) * zScale;

        // The shrink is split evenly on both sides so the shadow stays centred under the object.
        this.shadowDest = new Rectangle((int)(left.X + (parX / 2.0f)), (int)(left.Y + (parY / 2.0f)), (int)(right.X - left.X - parX), (int)(right.Y - left.Y - parY));
    }
    /// <summary>
    /// Updates this destructable object so it is logically falling.
    /// </summary>
    protected void updateFalling()
    {
        bool falling = true;
        showShadow = true;

        // The box is shrunk by 1 in X and Z so objects only touching at a side face are not
        // treated as ground.
        List<CollidableObject> touching = LevelBase.collidesWith(new Vector3(min.X + 1, min.Y, min.Z + 1), new Vector3(max.X - 1, max.Y, max.Z - 1), this);

        List<CollidableObject> walkable = new List<CollidableObject>();
        List<CollidableObject> destructable = new List<CollidableObject>();

        foreach (CollidableObject obj in touching)
        {
            if (obj is ViewableObject && ((ViewableObject)obj).walkable)
            {
                // Velocity equals maxDnSpeed only after clamping, so just an object that reached
                // full fall speed is destroyed when it lands.
                if (currVelocity.Y == maxDnSpeed.Y)
                {
                    destroy();
                }

                falling = false;
                showShadow = false;
                currVelocity = new Vector3(0, 0, 0);

                // Returning here skips the move below, so a resting object stays put and velocity
                // stays zero.
                return;
            }
        }

        //move the object dawn and off the screen, with proper gravity
        if (falling && currVelocity.Y < maxDnSpeed.Y)
        {
            currVelocity += gravity;
            // Clamped so the exact-equality landing check above can match.
            if (currVelocity.Y > maxDnSpeed.Y)
            {
                currVelocity = maxDnSpeed;
            }
        }

        if (currVelocity.Y > 0)
        {
            // The probe covers the span between the box bottom and where it will be after this
            // frame's move, so fast falls do not pass through thin floors.
            touching = LevelBase.collidesWith(new Vector3(max.X - (thisType.collisionBoxDimentions.X - 1), max.Y, max.Z - (thisType.collisionBoxDimentions.Z - 1)), new Vector3(max.X - 1, max.Y + currVelocity.Y, max.Z - 1), this);

            foreach (CollidableObject obj in touching)
            {
                if (obj is ViewableObject && ((ViewableObject)obj).walkable)
                {
                    walkable.Add(obj);
                }
                else if (!(obj is DestructableObject))
                {
                    destructable.Add(obj);
                }
            }

            foreach (CollidableObject obj in walkable)
            {
                if (obj.collisionMin.Y < max.Y + currVelocity.Y)
                {
                    // An object at full fall speed breaks as it lands here, since the cut below
                    // keeps the landing check above from seeing full speed.
                    if (currVelocity.Y == maxDnSpeed.Y)
                    {
                        destroy();
                    }
                    // Velocity is cut to land exactly on the floor's top instead of going past it.
                    currVelocity.Y = obj.collisionMin.Y - max.Y;
                }
            }

            foreach (CollidableObject obj in destructable)
            {
                if (obj.collisionMin.Y < max.Y + currVelocity.Y)
                {
                    destroy();
                    // The breaking object is thrown up and slightly left, and the floor
                    // adjustments are cleared so the jump is kept.
                    currVelocity = jumpSpeed + new Vector3(-2, 0, 0);
                    walkable.Clear();
                    break;
                }
            }
        }
        else if (currVelocity.Y < 0)
        {
            // Upward probe spans from the box top to where the top will be after this frame's
            // move.
            touching = LevelBase.collidesWith(new Vector3(min.X + 1, min.Y + currVelocity.Y, min.Z + 1), new Vector3(min.X + (thisType.collisionBoxDimentions.X - 1), min.Y, min.Z + (thisType.collisionBoxDimentions.Z - 1)), this);

            foreach (CollidableObject obj in touching)
            {
                if (obj is ViewableObject && ((ViewableObject)obj).walkable)
                {
                    walkable.Add(obj);
                }
                else if (!(obj is DestructableObject))
                {
                    destructable.Add(obj);
                }
            }

            foreach (CollidableObject obj in walkable)
            {
                if (obj.collisionMax.Y > min.Y + currVelocity.Y)
                {
                    currVelocity.Y = obj.collisionMax.Y - min.Y;
                }
            }

            foreach (CollidableObject obj in destructable)
            {
                if (obj.collisionMax.Y > min.Y + currVelocity.Y)
                {
                    destroy();
                    currVelocity = jumpSpeed + new Vector3(-2, 0, 0);
                    walkable.Clear();
                    break;
                }
            }
        }

        // Origin and both box corners move together to keep the collision box lined up with the
        // object.
        origin += currVelocity;
        max += currVelocity;
        min += currVelocity;
    }
    /// <summary>
    /// Draws the objects in their current state.
    /// </summary>
    public override void draw()
    {
        if (isWet)
        {
            // A wet object is tinted blue and drawn directly, bypassing the base draw.
            currentAnimation.render(new Vector2(screenCoord.X, screenCoord.Y), new Color(0.5f, 0.5f, 1f), HandleFlip(), this.screenCoord.Z + thisType.depthOffset * thisType.spriteDepth);
        }
        else
        {
            base.draw();
        }

        foreach (PersistantParticleObject effect in weteffects)
        {
            effect.draw();
        }
    }
    #endregion

    #region Type and Collision class implementations
    /// <summary>
    /// Desctructable object sub class that represents its type.
    /// </summary>
    new public class Type : ViewableObject.Type
    {
        protected List<Frame> destroyFrames;
        protected string destroyName;
        protected int destroyFramerate;
        protected bool destroyLoopable;

        public List<Frame> destroyedFrames { get { return this.destroyFrames; } }
        public string destroyedName { get { return this.destroyName; } }
        public int destroyedFramerate { get { return this.destroyFramerate; } }
        public bool destroyedLoopable { get { return this.destroyLoopable; } }

        /// <summary>
        /// Default constructor.
        /// </summary>
        protected Type() { }
        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, bool walkable,
                    List<Frame> stasisFrames, string stasisName, int stasisFramerate, bool stasisLoopable,
                    List<Frame> explosionFrames, string explosionName, int explosionFramerate, bool explosionLoopable)
            : base(type, origin, collision, walkable, stasisFrames, stasisName, stasisFramerate, stasisLoopable)
        {
            init(explosionFrames, explosionName, explosionFramerate, explosionLoopable);
        }

        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision,
                    List<Frame> stasisFrames, List<Frame> explosionFrames)
            : base(type, origin, collision, stasisFrames)
        {
            // The four powerline types play their destruction animation once; all other types
            // built this way loop it.
            if (type.Equals(ObjectFactory.TypeEnum.Powerline) || type.Equals(ObjectFactory.TypeEnum.Powerline2) ||
                type.Equals(ObjectFactory.TypeEnum.Powerline3) || type.Equals(ObjectFactory.TypeEnum.Powerline4))
            {
                init(explosionFrames, "destroyed", 12, false);
            }
            else
            {
                init(explosionFrames, "destroyed", 12, true);
            }
        }

        protected void init(List<Frame> explosionFrames, string explosionName, int explosionFramerate, bool explosionLoopable)
        {
            destroyFrames = explosionFrames;
            destroyName = explosionName;
            destroyFramerate = explosionFramerate;
            destroyLoopable = explosionLoopable;
        }
    }
    #endregion
}
