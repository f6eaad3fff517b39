/*
 * Draws sprite objects. A nested Type holds the data shared by one kind of object: idle frames,
 * framerate, walkability, and a depth offset and cull bounds worked out once from its frames. Each
 * instance builds its own idle Animation from its Type. The static Type instances are built in a
 * static constructor from textures in the game's asset library, and getType maps factory enum
 * values to them. Update advances the animation and caches the screen position, and draw then
 * picks a flipped, two-piece or plain render path.
 */
using System;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

public class ViewableObject : CollidableObject
{
    /// <summary>
    /// stasis is the idle Animation built once per instance; currentAnimation is the one updated
    /// and drawn, and it starts as stasis.
    /// </summary>
    protected Animation currentAnimation, stasis;
    /// <summary>
    /// Per-instance copy of the Type's sprite depth, set in init and exposed through spriteDepth.
    /// </summary>
    protected float sDepth;
    protected Type thisType;
    /// <summary>
    /// Cached Camera.worldToScreen(origin): X and Y are the draw position and Z is the base depth
    /// passed to render. It is refreshed only in update (when not culled) and in editorUpdate, so
    /// draw uses the last computed value.
    /// </summary>
    protected Vector3 screenCoord;
    /// <summary>
    /// Data shared by every object of one kind; instances point to one of the static Type values
    /// below.
    /// </summary>
    new public class Type : CollidableObject.Type
    {
        protected List<Frame> stasisFrames;
        protected string stasisName;
        protected int stasisFramerate;
        protected bool stasisLoopable;
        /// <summary>
        /// Screen-depth difference between the collision extent and the world origin, computed in
        /// init; draw scales it by spriteDepth and adds it to the screen Z.
        /// </summary>
        protected float depthOffsetAmount;
        protected bool walkOn;

        protected float sDepth = 1; // by default, set Depth to 1 so that sorting by Depth doesn't break

        public List<Frame> idleFrames
        {
            get { return stasisFrames; }
        }
        public string idleName
        {
            get { return stasisName; }
        }
        public int idleFramerate
        {
            get { return stasisFramerate; }
        }
        public bool idleLoopable
        {
            get { return stasisLoopable; }
        }
        public float depthOffset
        {
            get { return depthOffsetAmount; }
        }
        public bool walkable
        {
            get { return walkOn; }
        }

        public float spriteDepth
        {
            get { return sDepth; }
        }
		
        protected Type()
        { }
        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision,
            bool walkable, List<Frame> stasisFrames, string stasisName, int stasisFramerate, bool stasisLoopable) : base(type, origin, collision)
        {
            init(collision, walkable, stasisFrames, stasisName, stasisFramerate, stasisLoopable);
        }

        /// <summary>
        /// Shorter form used by every static Type here: not walkable, idle animation named "Stasis"
        /// at 12 frames per second, looping.
        /// </summary>
        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision,
            List<Frame> stasisFrames) : base(type, origin, collision)
        {
            init(collision, false, stasisFrames, "Stasis", 12, true);
        }
        
        protected void init(Vector3 collision, bool walkable, List<Frame> stasisFrames,
            string stasisName, int stasisFramerate, bool stasisLoopable)
        {
            // The offset is measured against the projected Z of the world origin, so it depends
            // only on how far the collision vector reaches in screen depth. Camera must be usable
            // when a Type is built.
            float bottomOfScreen = Camera.worldToScreen(new Vector3(0, 0, 0)).Z;
            depthOffsetAmount = (Camera.worldToScreen(collision).Z - bottomOfScreen);
            walkOn = walkable;
            this.stasisFrames = stasisFrames;
            this.stasisName = stasisName;
            this.stasisFramerate = stasisFramerate;
            this.stasisLoopable = stasisLoopable;

            //determine cullMinOffset and cullMaxOffset
            foreach (Frame frame in stasisFrames)
            {
                // Widens the cull bounds so they enclose every frame around its origin: min takes
                // the most negative -origin, and max takes the largest width or height past the
                // origin. For Street (origin 640,228 in a 1280x228 rectangle), min ends at most
                // (-640,-228) and max at least (640,0). An empty frame list leaves both unchanged.
                if (frame.origin.X > -cullMinOffset.X)
                {
                    cullMinOffset.X = -frame.origin.X;
                }
                if (frame.origin.Y > -cullMinOffset.Y)
                {
                    cullMinOffset.Y = -frame.origin.Y;
                }
                if (frame.sourceRectangle.Width - frame.origin.X > cullMaxOffset.X)
                {
                    cullMaxOffset.X = frame.sourceRectangle.Width - frame.origin.X;
                }
                if (frame.sourceRectangle.Height - frame.origin.Y > cullMaxOffset.Y)
                {
                    cullMaxOffset.Y = frame.sourceRectangle.Height - frame.origin.Y;
                }
            }
        }

        /// <summary>
        /// Returns the shared Type for a factory enum value, or null for any value not listed, so
        /// callers must handle null.
        /// </summary>
        public static ViewableObject.Type getType(ObjectFactory.TypeEnum te)
        {
            switch (te)
            {
               
                 case ObjectFactory.TypeEnum.FrontCloud: return FrontCloud;
                 case ObjectFactory.TypeEnum.BackCloud: return BackCloud;
                 case ObjectFactory.TypeEnum.Hills: return Hills; 
                 case ObjectFactory.TypeEnum.Sky: return Sky;
                 case ObjectFactory.TypeEnum.Street: return Street;
                 case ObjectFactory.TypeEnum.TutSign1: return TutorailSign1;
                 case ObjectFactory.TypeEnum.TutSign2: return TutorailSign2;
                 case ObjectFactory.TypeEnum.TutSign3: return TutorailSign3;
                
            }

            return null;
        }


        public static readonly ViewableObject.Type FrontCloud;
        public static readonly ViewableObject.Type BackCloud;
        public static readonly ViewableObject.Type Sky;
        public static readonly ViewableObject.Type Hills;
        public static readonly ViewableObject.Type Street;
        public static readonly ViewableObject.Type TutorailSign1;
        public static readonly ViewableObject.Type TutorailSign2;
        public static readonly ViewableObject.Type TutorailSign3;


        /// <summary>
        /// Runs on first access to Type, so the game instance and its asset library are queried at
        /// that moment. Each entry passes origin, collision and frames to the shorter constructor,
        /// and the frame origins and rectangles set the cull bounds.
        /// </summary>
        static Type()
        {
            FrontCloud = new ViewableObject.Type(ObjectFactory.TypeEnum.FrontCloud, new Vector3(250, 160, 0), new Vector3(500, 165, 100),
                new List<Frame>() 
                {
                     new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("frontcloud"), new Rectangle(0,0,500,165),0, new Vector2(250,160))
                });

            BackCloud = new ViewableObject.Type(ObjectFactory.TypeEnum.BackCloud, new Vector3(102, 0, 0), new Vector3(205, 0, 100),
                new List<Frame>() 
                {
                     new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("backcloud"), new Rectangle(0,0,500,204),0, new Vector2(250,200))
                });

            Sky = new ViewableObject.Type(ObjectFactory.TypeEnum.Sky, new Vector3(102, 0, 0), new Vector3(205, 0, 100),
                new List<Frame>() 
                {
                     new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("sky"), new Rectangle(0,0,1280,720),0, new Vector2(640,720))
                });
            
            // Hills and the two-frame tutorial signs hold two side-by-side halves; draw renders
            // both frames each time instead of animating between them.
            Hills = new ViewableObject.Type(ObjectFactory.TypeEnum.Hills, new Vector3(102, 0, 0), new Vector3(205, 0, 100),
                new List<Frame>() 
                {
                     new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("hills1"), new Rectangle(0,0,1280,720),0, new Vector2(1280,720)),
                     new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("hills2"), new Rectangle(0,0,1280,720),0, new Vector2(1280,720))
                });
            
            Street = new ViewableObject.Type(ObjectFactory.TypeEnum.Street, new Vector3(640, 228, 0), new Vector3(1280, 228, 100),
                new List<Frame>() 
                {
                     new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("street"), new Rectangle(0,0,1280,228),0, new Vector2(640,228))
                });

            TutorailSign1 = new ViewableObject.Type(ObjectFactory.TypeEnum.TutSign1, new Vector3(1256, 779, 0), new Vector3(2512, 779, 0),
                new List<Frame>() 
                {
                     new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("tutorial1-1"), new Rectangle(0,0,2048,800),0, new Vector2(0,0)),
                     new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("tutorial1-2"), new Rectangle(0,0,280,800),0, new Vector2(0,0))
                });

            TutorailSign2 = new ViewableObject.Type(ObjectFactory.TypeEnum.TutSign2, new Vector3(1303, 662, 0), new Vector3(2606, 662, 0),
                new List<Frame>() 
                {
                     new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("tutorial2"), new Rectangle(0,0,1799,524),0, new Vector2(0,0))
                });

            TutorailSign3 = new ViewableObject.Type(ObjectFactory.TypeEnum.TutSign3, new Vector3(990, 660, 0), new Vector3(1979, 660, 0),
                new List<Frame>() 
                {
                     new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("tutorial3-1"), new Rectangle(0,0,2048,519),0, new Vector2(0,0)),
                     new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("tutorial3-2"), new Rectangle(0,0,973,519),0, new Vector2(0,0))
                });
        }
    }

    public float spriteDepth
    {
        get { return sDepth; }
    }
    public bool walkable
    {
        // Read through the Type, so every instance of a kind shares its walkability.
        get{ return thisType.walkable; }
    }
    
    /// <summary>
    /// The base constructor runs first, then init wires up the idle animation.
    /// </summary>
    public ViewableObject(Type type, Vector3 placement) : base(type, placement)
    {
        init(type, placement);
    }

    private void init(Type type, Vector3 placement)
    {
        thisType = type;
        
        // Each instance gets its own Animation, so playback position is per object even though the
        // frame list comes from the shared Type.
        stasis = new Animation(thisType.idleName, thisType.idleFramerate, thisType.idleLoopable, thisType.idleFrames);
        currentAnimation = stasis;

        sDepth = thisType.spriteDepth;
    }

    /// <summary>
    /// Refreshes only the screen position, without advancing the animation or calling base.update.
    /// </summary>
    public void editorUpdate()
    {
        screenCoord = Camera.worldToScreen(origin);
    }

    public override void update(double elapsed)
    {
        base.update(elapsed);
        // Culled objects skip animation and projection, so their screenCoord keeps its last value
        // until they are no longer culled.
        if (!cull)
        {
            currentAnimation.update(elapsed);
            screenCoord = Camera.worldToScreen(origin);
        }
    }
    public override void draw()
    {
        base.draw();
        // In every branch, the depth passed to render is screenCoord.Z plus depthOffset scaled by
        // spriteDepth. Destructable objects also pass HandleFlip's result.
        if (this is DestructableObject)
        {
            currentAnimation.render(new Vector2(screenCoord.X, screenCoord.Y), ((DestructableObject)this).HandleFlip(), screenCoord.Z + thisType.depthOffset * thisType.spriteDepth);
        }
        else if (thisType == Type.Hills || thisType == Type.TutorailSign1 || thisType == Type.TutorailSign3)
        {
            // Two-piece images: frame 0 is drawn at the screen position and frame 1 directly to
            // its right, shifted by frame 0's width. For TutorailSign1 that is 2048, so the image
            // spans 2048 + 280 = 2328; Hills spans 2 × 1280 = 2560. The animation is left on frame
            // 1, and each draw sets frame 0 again first.
            currentAnimation.setCurrentFrame(0);
            currentAnimation.render(new Vector2(screenCoord.X, screenCoord.Y), screenCoord.Z + thisType.depthOffset * thisType.spriteDepth);

            currentAnimation.setCurrentFrame(1);
            currentAnimation.render(new Vector2(screenCoord.X + currentAnimation.frames[0].sourceRectangle.Width, screenCoord.Y), screenCoord.Z + thisType.depthOffset * thisType.spriteDepth);
        }
        else
        {
            // Everything else, including the one-frame TutorailSign2, renders the animation
            // without touching its current frame.
            currentAnimation.render(new Vector2(screenCoord.X, screenCoord.Y), screenCoord.Z + thisType.depthOffset * thisType.spriteDepth);
        }
    }
}
