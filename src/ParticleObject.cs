/*
 * Describes one-shot visual effects such as fire, smoke, explosions, electricity, rubble, water,
 * strikes and money symbols. Each effect is a static Type entry that holds its texture cells and
 * pivot points. getType maps a factory enum value to one of these entries, and the constructor
 * hands the chosen entry to ViewableObject. Every update removes the particle by setting cull once
 * its current animation reports finished. The negativeDollar flag switches drawing to a red tint.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;

class ParticleObject : ViewableObject {
    /// <summary>
    /// Instances come only from the static fields below or from derived classes, because every
    /// constructor is protected.
    /// </summary>
    public class Type : ViewableObject.Type {
        protected Type() { /* Do Nothing */ }
        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, bool walkable, List<Frame> stasisFrames, String stasisName, int stasisFramerate, bool stasisLoopable)
            : base(type, origin, collision, walkable, stasisFrames, stasisName, stasisFramerate, stasisLoopable) { /* Do Nothing */ }
        /// <summary>
        /// The short form forces stasisLoopable to false after the base call. All the static
        /// entries below use this form.
        /// </summary>
        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, List<Frame> stasisFrames)
            : base(type, origin, collision, stasisFrames) { stasisLoopable = false; }
        /// <summary>
        /// Covers nine of the thirteen entries. LightningSymbol, StrikeSmall, StrikeMed and
        /// StrikeLarge have no case, so looking them up returns null and callers must use those
        /// fields directly.
        /// </summary>
        public static ParticleObject.Type getType(ObjectFactory.TypeEnum type) { 
            switch (type) {
                case ObjectFactory.TypeEnum.Fire: return Fire;
                case ObjectFactory.TypeEnum.Smoke: return Smoke;
                case ObjectFactory.TypeEnum.Explosion: return Explosion;
                case ObjectFactory.TypeEnum.ElectricityBig: return ElectricityBig;
                case ObjectFactory.TypeEnum.ElectricityMed: return ElectricityMed;
                case ObjectFactory.TypeEnum.ElectricitySmall: return ElectricitySmall;
                case ObjectFactory.TypeEnum.Rubble: return Rubble;
                case ObjectFactory.TypeEnum.Water: return Water;
                case ObjectFactory.TypeEnum.DollarSign: return DollarSign;
                default: return null;
               }
        }
        /// <summary>
        /// These initializers call Game.getGame() and the asset library while the static fields are
        /// being set up. The library must therefore be ready before any of these fields is first
        /// read. For Fire, the origin x of 102 is half of the 205-pixel frame width, and the frame
        /// pivot is (102,320) inside a 205x325 cell.
        /// </summary>
        public static readonly Type Fire = new Type(ObjectFactory.TypeEnum.Fire, new Vector3(102, 0, 0), new Vector3(205, 0, 100), 
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("fire"), 
                new Rectangle(0,0,205,325),0, new Vector2(102,320))});
        public static readonly Type Smoke = new Type(ObjectFactory.TypeEnum.Smoke, new Vector3(102, 0, 0), new Vector3(205, 0, 100),
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("smoke"), 
                new Rectangle(0,0,205,325),0, new Vector2(102,320))});
        /// <summary>
        /// Six 280x247 cells along the top row of one texture, at x 0, 281, 561, 841, 1121 and
        /// 1401. Each cell pivots at (140,247), the bottom centre. The entry origin repeats that
        /// pivot as (140,247,0).
        /// </summary>
        public static readonly Type Explosion = new Type(ObjectFactory.TypeEnum.Explosion, new Vector3(140, 247, 0), new Vector3(0, 0, 0), 
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("explosion"), 
                new Rectangle(0,0,280,247),0, new Vector2(140,247)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("explosion"), 
                new Rectangle(281,0,280,247),0, new Vector2(140,247)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("explosion"), 
                new Rectangle(561,0,280,247),0, new Vector2(140,247)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("explosion"), 
                new Rectangle(841,0,280,247),0, new Vector2(140,247)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("explosion"), 
                new Rectangle(1121,0,280,247),0, new Vector2(140,247)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("explosion"), 
                new Rectangle(1401,0,280,247),0, new Vector2(140,247))});
        /// <summary>
        /// Uses the same 205x325 cell, pivot and collision values as Fire and Smoke; only the
        /// texture differs.
        /// </summary>
        public static readonly Type ElectricityBig = new Type(ObjectFactory.TypeEnum.ElectricityBig, new Vector3(102, 0, 0), new Vector3(205, 0, 100), 
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("electricitybig"), 
                new Rectangle(0,0,205,325),0, new Vector2(102,320))});
        public static readonly Type ElectricityMed = new Type(ObjectFactory.TypeEnum.ElectricityMed, new Vector3(102, 0, 0), new Vector3(205, 0, 100), 
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("electricitymed"), 
                new Rectangle(0,0,205,325),0, new Vector2(102,320))});
        /// <summary>
        /// Six 132x88 cells spaced 153 pixels apart (0, 153, 306, …, 765), each pivoting at
        /// (76,88). The collision vector has zero in its first component, unlike the larger
        /// electricity entries.
        /// </summary>
        public static readonly Type ElectricitySmall = new Type(ObjectFactory.TypeEnum.ElectricitySmall, new Vector3(102, 0, 0), new Vector3(0, 0, 100), 
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("electricitysmall"),
                new Rectangle(0,0,132,88),0, new Vector2(76,88)),
                                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("electricitysmall"),
                new Rectangle(153,0,132,88),0, new Vector2(76,88)),
                                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("electricitysmall"),
                new Rectangle(306,0,132,88),0, new Vector2(76,88)),
                                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("electricitysmall"),
                new Rectangle(459,0,132,88),0, new Vector2(76,88)),
                                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("electricitysmall"),
                new Rectangle(612,0,132,88),0, new Vector2(76,88)),
                                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("electricitysmall"),
                new Rectangle(765,0,132,88),0, new Vector2(76,88))});
        /// <summary>
        /// Six 261x405 cells in a 3x2 grid: x at 0, 262 and 523, and y at 0 and 406. Each pivots at
        /// (130,405), the bottom centre of a cell.
        /// </summary>
        public static readonly Type Rubble = new Type(ObjectFactory.TypeEnum.Rubble, new Vector3(130, 405, 0), new Vector3(261, 405, 100), 
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("rubble"), 
                new Rectangle(0,0,261,405),0, new Vector2(130,405)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("rubble"), 
                new Rectangle(262,0,261,405),0, new Vector2(130,405)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("rubble"), 
                new Rectangle(523,0,261,405),0, new Vector2(130,405)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("rubble"), 
                new Rectangle(0,406,261,405),0, new Vector2(130,405)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("rubble"), 
                new Rectangle(262,406,261,405),0, new Vector2(130,405)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("rubble"), 
                new Rectangle(523,406,261,405),0, new Vector2(130,405))});
        /// <summary>
        /// Draws from the GUI asset group rather than PARTICLES and passes 20 as the frame's third
        /// argument, where the particle entries pass 0. Its single 49x60 cell pivots at (24,60).
        /// </summary>
        public static readonly Type DollarSign = new Type(ObjectFactory.TypeEnum.DollarSign, new Vector3(22, 0, 0), new Vector3(0, 0, 0), 
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.GUI).get("dollarsymbol"), 
                new Rectangle(0,0,49,60),20, new Vector2(24,60))});
        /// <summary>
        /// Uses the same cell, pivot and third argument as DollarSign, with a different GUI texture
        /// and the Fire-style origin and collision values.
        /// </summary>
        public static readonly Type LightningSymbol = new Type(ObjectFactory.TypeEnum.LightningSymbol, new Vector3(102, 0, 0), new Vector3(205, 0, 100), 
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.GUI).get("lightningsymbol"), 
                new Rectangle(0,0,49,60),20, new Vector2(24,60))});
        /// <summary>
        /// Seven 195x238 cells starting at x 0, 196, 391 and then every 195 pixels up to 1171. Each
        /// pivots at (97,238); the entry origin repeats that pivot as (97,238,0).
        /// </summary>
        public static readonly Type Water = new Type(ObjectFactory.TypeEnum.Water, new Vector3(97, 238, 0), new Vector3(0, 0, 0), 
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("water"), 
                new Rectangle(0,0,195,238),0, new Vector2(97,238)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("water"), 
                new Rectangle(196,0,195,238),0, new Vector2(97,238)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("water"), 
                new Rectangle(391,0,195,238),0, new Vector2(97,238)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("water"), 
                new Rectangle(586,0,195,238),0, new Vector2(97,238)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("water"), 
                new Rectangle(781,0,195,238),0, new Vector2(97,238)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("water"), 
                new Rectangle(976,0,195,238),0, new Vector2(97,238)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("water"), 
                new Rectangle(1171,0,195,238),0, new Vector2(97,238))});
        /// <summary>
        /// The three strike sizes share one layout: three cells in a row, each pivoting at its
        /// bottom centre. Here that is 160x52 with pivot (80,52); StrikeMed uses 264x82 with
        /// (132,82), and StrikeLarge uses 462x136 with (231,136).
        /// </summary>
        public static readonly Type StrikeSmall = new Type(ObjectFactory.TypeEnum.StrikeSmall, new Vector3(80, 0, 0), new Vector3(0, 0, 0), 
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("strikesmall"), 
                new Rectangle(0,0,160,52),0, new Vector2(80,52)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("strikesmall"), 
                new Rectangle(161,0,160,52),0, new Vector2(80,52)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("strikesmall"), 
                new Rectangle(321,0,160,52),0, new Vector2(80,52))});
        public static readonly Type StrikeMed = new Type(ObjectFactory.TypeEnum.StrikeMed, new Vector3(132, 0, 0), new Vector3(0, 0, 0), 
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("strikemed"), 
                new Rectangle(0,0,264,82),0, new Vector2(132,82)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("strikemed"), 
                new Rectangle(265,0,264,82),0, new Vector2(132,82)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("strikemed"), 
                new Rectangle(529,0,264,82),0, new Vector2(132,82))});
        public static readonly Type StrikeLarge = new Type(ObjectFactory.TypeEnum.StrikeLarge, new Vector3(231, 0, 0), new Vector3(0, 0, 0), 
            new List<Frame>() { new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("strikelarge"), 
                new Rectangle(0,0,462,136),0, new Vector2(231,136)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("strikelarge"), 
                new Rectangle(463,0,462,136),0, new Vector2(231,136)),
                new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("strikelarge"), 
                new Rectangle(925,0,462,136),0, new Vector2(231,136))});
    }
    /// <summary>
    /// When set, draw skips the base renderer and tints the current frame red.
    /// </summary>
    public bool negativeDollar = false;
    public ParticleObject(ParticleObject.Type type, Vector3 placement) : base(type, placement) { /* Do nothing */  }
    /// <summary>
    /// The base update runs first, so the finished check below sees the animation state after this
    /// frame's elapsed time.
    /// </summary>
    public override void update(double elapsed) {
        base.update(elapsed);
        // Setting cull is the particle's only way of ending itself. It leaves removal to whatever
        // code checks the flag.
        if (currentAnimation.isFinished) {
            cull = true;
        }
    }

    public override void draw() {
        if (negativeDollar) {
            // Renders at the screen X and Y with colour (1, 0.1, 0.1), which keeps red and dims
            // green and blue. Depth is screen Z plus depthOffset times spriteDepth; for example, Z
            // 0.5, offset 0.1 and spriteDepth 2 give 0.7.
            currentAnimation.render(new Vector2(screenCoord.X, screenCoord.Y), new Color(1, .1f, .1f), SpriteEffects.None, screenCoord.Z+thisType.depthOffset*thisType.spriteDepth);
        } else base.draw();
    }
    /// <summary>
    /// Reads and writes this instance's stasis frame list directly. Assigning a new list replaces
    /// the frames the stasis animation uses.
    /// </summary>
    public List<Frame> AnimationFrames { get { return stasis.frames; } set { stasis.frames = value; } }
    /// <summary>
    /// Forwards to the stasis animation's frameRate, both when reading and when assigning.
    /// </summary>
    public int AnimationFramerate { get { return stasis.frameRate; } set { stasis.frameRate = value; } }
}
