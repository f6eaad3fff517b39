/*
 * Player-controlled lightning caster. Input moves it along X and Z within fixed bounds and tilts
 * its aim within ±45 degrees, and each update also advances a trailing cloud effect and the
 * animations. updateTarget casts a ray from the bolt origin down to the ground line, then cuts it
 * short at the nearest lightning-stopping building found by a probe Lightning. shootLightning
 * fires from the stored origin to the stored target, and since update never calls updateTarget,
 * callers must refresh the target themselves. setVictoryAnimation and setAnimations switch between
 * victory and shooting animations on a countdown.
 */
using System.Collections.Generic;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using ColossalCrisis.src.Entitites;

public class HandOfThor: ViewableObject
{
    /// <summary>
    /// Step sizes applied once per update. angleSpeed starts in degrees and init turns it into
    /// radians, so 1 becomes about 0.01745.
    /// </summary>
    private float xSpeed                = 4;
    private float zSpeed                = 4;
    private float angleSpeed            = 1;
    private float correctionAngle       = -0.4f;   //to correct where the hand is facing...
    /// <summary>
    /// Read when the instance is created, so a later change to LevelBase.levelWidth does not move
    /// this bound; the RightMostX property can.
    /// </summary>
    private float rightMostX             = LevelBase.levelWidth;
    private float furthestZ             = 700;
    /// <summary>
    /// These stay in degrees until init converts them. init must run only once per instance, or the
    /// limits and the speed would be scaled twice.
    /// </summary>
    private float leftMostAngle         = -45;  
    private float rightMostAngle        = 45;
    private float piOver180             = (float)Math.PI / 180;

    /// <summary>
    /// Shared by all hands. The first shootLightning starts the game music and sets this flag, so
    /// later shots skip the sound call.
    /// </summary>
    public static bool  musicStarted;

    private Animation       shootingAnimation;
    private Animation       victoryAnimation;
    private SpriteEffects   effects;
    private Animation       targetAnimation;

    private Vector3         boltOrigin;
    private Vector3         target;

    private float           angle;
    /// <summary>
    /// Never assigned in this class, so both stay 0. That makes move's ranges 0..rightMostX for X
    /// and 0..700 for Z.
    /// </summary>
    private float           leftMostX;
    private float           closestZ;

    protected Type          thisType;
    /// <summary>
    /// setVictoryAnimation sets this to 1000, and each update subtracts the elapsed time while it
    /// is not negative. With 16 per update it goes below 0 after 63 updates, and only then does
    /// setAnimations restore shooting.
    /// </summary>
    protected double        victoryHandWaitTime;
    private PersistantParticleObject cloud;

    public float XSpeed
    {
        get { return xSpeed; }
        set { xSpeed = value; }
    }

    public float ZSpeed
    {
        get { return zSpeed; }
        set { zSpeed = value; }
    }

    public float RightMostX
    {
        get { return rightMostX; }
        set { rightMostX = value; }
    }

    public class Type : ViewableObject.Type
    {
        public static readonly Type   HandOfThor;

        protected List<Frame> shootFrames;
        protected string shootName;
        protected int shootFramerate;
        protected bool shootLoopable;
        protected List<Frame> vicFrames;
        protected string vicName;
        protected int vicFramerate;
        protected bool vicLoopable;

        public List<Frame> shootingFrames
        {
            get { return shootFrames; }
        }
        public string shootingName
        {
            get {return shootName;}
        }
        public int shootingFramerate
        {
            get { return shootFramerate; }
        }
        public bool shootingLoopable
        {
            get { return shootLoopable; }
        }
        public List<Frame> victoryFrames
        {
            get { return vicFrames; }
        }
        public string victoryName
        {
            get { return vicName; }
        }
        public int victoryFramerate
        {
            get { return vicFramerate; }
        }
        public bool victoryLoopable
        {
            get { return vicLoopable; }
        }

        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, bool walkable,
           List<Frame> stasisFrames, string stasisName, int stasisFramerate, bool stasisLoopable,
           List<Frame> explosionFrames, string explosionName, int explosionFramerate, bool explosionLoopable,
           List<Frame> victoryFrames, string victoryName, int victoryFramerate, bool victoryLoopable) :
            base (type, origin, collision, walkable, stasisFrames, stasisName, stasisFramerate, stasisLoopable)
        {
           init(explosionFrames, explosionName, explosionFramerate, explosionLoopable, victoryFrames, victoryName, victoryFramerate, victoryLoopable);
        }

        /// <summary>
        /// Short form used by the static constructor. It names the animations "shooting" and
        /// "victory", each at framerate 1 and looping.
        /// </summary>
        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, 
            List<Frame> stasisFrames, List<Frame> shootingFrames,
            List<Frame> victoryFrames)
        : base(type, origin, collision, stasisFrames)
        {
            init(shootingFrames, "shooting", 1, true, victoryFrames, "victory", 1, true);
        }

        protected void init (List<Frame> shootFrames, string shootName, int shootFramerate, bool shootLoopable,
            List<Frame> victoryFrames, string victoryName, int victoryFramerate, bool victoryLoopable)
        {
            this.shootFrames        = shootFrames;
            this.shootName          = shootName;
            this.shootFramerate     = shootFramerate;
            this.shootLoopable      = shootLoopable;
            vicFrames               = victoryFrames;
            vicName                 = victoryName;
            vicFramerate            = victoryFramerate;
            vicLoopable             = victoryLoopable;
        }

        public static new Type getType(ObjectFactory.TypeEnum type)
        {
            switch (type)
            {
                case ObjectFactory.TypeEnum.HandOfThor:
                    return HandOfThor;
                default:
                    return null;
            }
        }

        //Hardcoded list of different HandOfThor types.
        static Type ()
        {
            // Runs once before Type is first used and needs Game.getGame()'s asset library ready.
            // All three frames share a 194x293 source rectangle, but each has its own pivot.
            Vector3 position = new Vector3(60f, 179f, 0f);
            Vector3 collisionMax = new Vector3(121f, 179f, 121f);
            
            List<Frame> stasisFrames = new List<Frame>();
            stasisFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.HAND).get("handclenched"),
            new Rectangle(0, 0, 194, 293), 0, new Vector2(97, 125)));

            List<Frame> shootFrames = new List<Frame>();
            shootFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.HAND).get("handshooting"),
           new Rectangle(0, 0, 194, 293), 0, new Vector2(60, 80)));

            List<Frame> victoryFrames = new List<Frame>();
            victoryFrames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.HAND).get("handvictory"),
            new Rectangle(0, 0, 194, 293), 0, new Vector2(67, 83)));
            
            HandOfThor = new Type(ObjectFactory.TypeEnum.HandOfThor, position, collisionMax, stasisFrames, shootFrames, victoryFrames);


        }


    }

    public HandOfThor(): base(Type.HandOfThor, new Vector3(0f, 0f, 0f))
    {
        init(Type.HandOfThor, new Vector3(0f, 0f, 0f));
    }

    public HandOfThor(Type type, Vector3 placement) : base (type, placement)
    {
        init(type, placement);
    }
    
    /// <summary>
    /// thisType must be set before propagateAnimations reads it. updateTarget gets an empty list,
    /// so the first target is the plain ground hit at angle 0 with nothing to stop it.
    /// </summary>
    private void init(Type type, Vector3 placement)
    {
        origin = placement;
        angle = 0;
        leftMostAngle   *= piOver180;
        rightMostAngle  *= piOver180;
        angleSpeed      *= piOver180;
        thisType = type;       
        updateTarget(new List<CollidableObject>());
        propagateAnimations();

        cloud = new PersistantParticleObject(PersistantParticleObject.Type.CloudEffect, new Vector3(position.X, position.Y, position.Z), -1000, 30);
    }

    public void updateBoltOrigin()
    {
        // Since -cos(x-90°) = -sin x and -sin(x-90°) = cos x, the direction is (-sin(a+0.13),
        // cos(a+0.13)). At angle 0 the bolt origin sits about (-10.8, 82.3) from position, 83
        // units out.
        Vector3 originDirection = new Vector3((float)(-1 * Math.Cos(angle + 0.13f - 90*piOver180)),
            (float)(-1 * Math.Sin(angle + 0.13f - 90 * piOver180)), 0);
        boltOrigin = position + originDirection * 83;
    }

    public void updateTarget(List<CollidableObject> m_objectList)
    {
        updateBoltOrigin();
        // The aim direction is (-sin a, cos a) stretched to 100000, pointing along +Y at angle 0.
        // It is intersected with the horizontal line through (0, GroundLevel) and (1,
        // GroundLevel). The angle stays within ±45 degrees, so the lines are never parallel.
        // Example: a bolt origin at (100, 50) aiming at angle 0 gives (100, GroundLevel).
        Vector2 direction = new Vector2((float)(-1 * Math.Cos(angle - 90 * piOver180)), 
            (float)(-1 * Math.Sin(angle - 90 * piOver180))) * 1000 * 100;
        Vector2 tempTarget;
        intersectionLine(boltOrigin.X, boltOrigin.Y,
            boltOrigin.X + direction.X, boltOrigin.Y + direction.Y, 
            0, HUD.GroundLevel, 1, HUD.GroundLevel, out tempTarget);
        Vector3 finalTarget = new Vector3(tempTarget.X, tempTarget.Y, boltOrigin.Z); //this is the end of the board.
       
        //This is now to make the target line smart...
        List<DestructableObject> specificObjects = new List<DestructableObject>(); //Bends it, if it hits a building.
        List<float> distances;

        // The probe runs from position and only lists the objects on its path with their
        // distances; it is never passed to LevelBase.addLightning.
        Lightning l = new Lightning(this.position, finalTarget, 3);
        l.getObjectsOnPath(m_objectList, out specificObjects, out distances, false, true);
        float[] distancesAsArray = distances.ToArray();
        DestructableObject[] specificObjectsArray = specificObjects.ToArray();  
        // Sorts the distances in ascending order and reorders the objects with them, so the loop
        // meets the nearest hit first.
        Array.Sort(distancesAsArray, specificObjectsArray);
        
        for (int i = 0; i < specificObjectsArray.Length; i++)
        {
            DestructableObject testDestructableObject = specificObjectsArray[i];
            float testDistance = distancesAsArray[i];
            // Only a BuildingObject with stopLightning set ends the path. The target is cut to
            // that distance along the probe and takes the building's collisionMin.Z. If nothing
            // qualifies, the ground point stays.
            if (testDestructableObject.stopLightning && testDestructableObject is BuildingObject)
            {
                finalTarget = l.limitLightning(testDistance);
                finalTarget.Z = testDestructableObject.collisionMin.Z;
                break;
            }
        }


        target = finalTarget;
    }

    /// <summary>
    /// Uses the boltOrigin and target from the last updateTarget call. The bolt strength is three
    /// times the argument, so 2 gives 6.
    /// </summary>
    public void shootLightning(float strength)
    {
        if (!musicStarted)
        {
            //Start music!
            Game.getGame().getSoundManager().playSound(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.GAME_MUSIC).get("gameMusic").sound, .8f);
            musicStarted = true;
        }

        Lightning newLightning = new Lightning(boltOrigin, target, strength * 3);
        LevelBase.addLightning(newLightning);
    }

    /// <summary>
    /// Intersects the two infinite lines with the determinant formula. Parallel or coincident lines
    /// make denom 0 and return false with (0,0). Example: (0,0)-(2,2) with (0,2)-(2,0) gives denom
    /// -8 and the point (1,1).
    /// </summary>
    public static bool intersectionLine(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, out Vector2 intersect)
    {
        var denom = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4);
        if (denom == 0)
        {
            intersect = new Vector2(0, 0);
            return false;
        }
        var x = ((x1 * y2 - y1 * x2) * (x3 - x4) - (x1 - x2) * (x3 * y4 - y3 * x4)) / denom;
        var y = ((x1 * y2 - y1 * x2) * (y3 - y4) - (y1 - y2) * (x3 * y4 - y3 * x4)) / denom;
        intersect = new Vector2(x, y);
        return true;
    }

    /// <summary>
    /// Same point as intersectionLine, but returns true only if it lies inside both segments'
    /// bounding boxes, ends included. Overlapping collinear segments still return false because
    /// denom is 0.
    /// </summary>
    public static bool intersectionSegment(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4, out Vector2 intersect)
    {
        var denom = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4);
        if (denom == 0)
        {
            intersect = new Vector2(0, 0);
            return false;
        }
        var x = ((x1 * y2 - y1 * x2) * (x3 - x4) - (x1 - x2) * (x3 * y4 - y3 * x4)) / denom;
        var y = ((x1 * y2 - y1 * x2) * (y3 - y4) - (y1 - y2) * (x3 * y4 - y3 * x4)) / denom;
        intersect = new Vector2(x, y);

        if (intersect.X <= Math.Max(x1, x2) && intersect.X >= Math.Min(x1, x2) && intersect.Y <= Math.Max(y1, y2) && intersect.Y >= Math.Min(y1, y2) && //checks segment 1
            intersect.X <= Math.Max(x3, x4) && intersect.X >= Math.Min(x3, x4) && intersect.Y <= Math.Max(y3, y4) && intersect.Y >= Math.Min(y3, y4)) //checks segment 2.
            return true;
        else
            return false;
    }

    /// <summary>
    /// Builds new animations from thisType on each call and resets to the unflipped shooting
    /// animation. The target marker is a 50x50 frame pivoted at its centre.
    /// </summary>
    public void propagateAnimations ()
    {
        shootingAnimation   = new Animation(thisType.shootingName, thisType.shootingFramerate, thisType.shootingLoopable, thisType.shootingFrames);
        targetAnimation = new Animation("target", 1, true);
        targetAnimation.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.TARGET).get("Target"),
        new Rectangle(0, 0, 50, 50), 0, new Vector2(25f, 25f)));
        victoryAnimation = new Animation(thisType.victoryName, thisType.victoryFramerate, thisType.victoryLoopable, thisType.victoryFrames);
        effects             = SpriteEffects.None;
        currentAnimation    = shootingAnimation;
    }

    public override void update(double timeElapsed)
    {
        base.update(timeElapsed);
        cloud.update(timeElapsed);
        updateLogic();
        currentAnimation.update(timeElapsed);
        currentAnimation.setEffects(effects);
        targetAnimation.update(timeElapsed);
        if (victoryHandWaitTime >= 0)
        {
            victoryHandWaitTime -= timeElapsed;
        }
    }

    public void updateLogic()
    {
        // Each pair is an else-if, so left beats right and up beats down when both are held. Up
        // moves toward larger Z. The left arrow raises the angle and the right arrow lowers it.
        if (InputManager.getSingleton().getControlState(InputManager.LEFT_BUTTON) || (InputManager.LEFT_ANALOG_LEFT))
        {
            move(-xSpeed, 0, 0);
        }
        else if (InputManager.getSingleton().getControlState(InputManager.RIGHT_BUTTON) || (InputManager.LEFT_ANALOG_RIGHT))
        {
            move(xSpeed, 0, 0);
        }
        if (InputManager.getSingleton().getControlState(InputManager.UP_BUTTON) || (InputManager.LEFT_ANALOG_UP))
        {
            move(0, 0, zSpeed);
        }
        else if (InputManager.getSingleton().getControlState(InputManager.DOWN_BUTTON) || (InputManager.LEFT_ANALOG_DOWN))
        {
            move(0, 0, -zSpeed);
        }

        if (InputManager.getSingleton().getControlState(InputManager.LEFT_ARROW_BUTTON) || (InputManager.RIGHT_ANALOG_LEFT))
        {
            rotateAngle(angleSpeed);
        }
        else if (InputManager.getSingleton().getControlState(InputManager.RIGHT_ARROW_BUTTON) || (InputManager.RIGHT_ANALOG_RIGHT))
        {
            rotateAngle(-angleSpeed);
        }
        
    }

    private void move(float x, float y, float z)
    {
        // Each axis is checked on its own, and a step that would cross a bound is dropped whole.
        // With xSpeed 4 and origin.X 2 below rightMostX, the hand stops 2 short. Y never changes.
        if ((origin.X + x) <= rightMostX && (origin.X + x) >= leftMostX)
        {
            // The collision box is shifted by the same step as origin, so the two stay aligned.
            moveCollisionBox(x, 0, 0);
            origin.X += x;
            cloud.move(position);
        }
        
        if ((origin.Z + z) >= closestZ && (origin.Z + z) <= furthestZ)
        {
            moveCollisionBox(0, 0, z);
            origin.Z += z;
            cloud.move(origin);
        }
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

    private void rotateAngle(float changeAngle)
    {
        // Same all-or-nothing rule as move: a turn that would pass the ±45 degree limits, in
        // radians, is skipped.
        if ((angle + changeAngle <= rightMostAngle)  && (angle + changeAngle >= leftMostAngle))
        {
            angle += changeAngle;
        }
    }

    public void setAnimations()
    {
        if (victoryHandWaitTime < 0)
        {
            //Default.
            effects         = SpriteEffects.None;
            currentAnimation = shootingAnimation;
        }
    }

    /*
    * Changes the hand of thor animation to the victory animation
    */
    public void setVictoryAnimation()
    {
        effects = SpriteEffects.None;
        currentAnimation = victoryAnimation;
        victoryHandWaitTime = 1000;
    }

    public override void draw()
    {
        cloud.draw();
        // Screen Y loses the camera Y and half the world Z, and depth becomes Z/2001 plus
        // Priority.kNearestGameplay. The sprite is rotated by the aim angle plus the -0.4 radian
        // correction.
        screenCoord     = Camera.worldToScreen(position);
        currentAnimation.render(new Vector2(screenCoord.X,screenCoord.Y),        screenCoord.Z + thisType.depthOffset*thisType.spriteDepth,
            angle + (correctionAngle));
        // This local shadows the field. With the camera at the origin, a target at (500, G, 200)
        // is drawn at (500, G-100) with depth 200/2001 + kNearestGameplay.
        Vector3 target = Camera.worldToScreen(this.target);
        targetAnimation.render(new Vector2(target.X, target.Y), target.Z);
    }


}
