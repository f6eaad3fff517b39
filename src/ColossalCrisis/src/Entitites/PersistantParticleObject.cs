/*
 * Defines particles whose frames are built per instance from a requested width and height, instead
 * of coming from a shared frame table. The nested Type holds two template entries with empty frame
 * lists. The sized constructor calls init, which fills the stasis animation with water-drop or
 * cloud frames based on the template's enum value. After construction, move repositions the
 * particle directly.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;

namespace ColossalCrisis.src.Entitites {
    class PersistantParticleObject : ParticleObject{
        /// <summary>
        /// Defaults for the unsized constructor. Only init overwrites them, and setAnimationsWater
        /// reads them for each frame's source size and origin.
        /// </summary>
        protected int width = 20;
        protected int height = 20;
        public class Type : ParticleObject.Type {
            protected Type() { /* Do Nothing */ }
            protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, bool walkable, List<Frame> stasisFrames, String stasisName, int stasisFramerate, bool stasisLoopable)
            : base(type, origin, collision, walkable, stasisFrames, stasisName, stasisFramerate, stasisLoopable) { /* Do Nothing */ }
            /// <summary>
            /// The base ParticleObject.Type constructor sets stasisLoopable to false first; this
            /// body then sets it back to true, so these templates loop.
            /// </summary>
            protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, List<Frame> stasisFrames)
            : base(type, origin, collision, stasisFrames) { stasisLoopable = true; }
            /// <summary>
            /// Hides ParticleObject.Type.getType and maps only WetEffect and SmallCloud; every
            /// other enum value yields null. The base lookup has no case for either of these two
            /// values.
            /// </summary>
            public static ParticleObject.Type getType(ObjectFactory.TypeEnum type)
            {
                switch (type)
                {
                    case ObjectFactory.TypeEnum.WetEffect: return WetEffect;
                    case ObjectFactory.TypeEnum.SmallCloud: return CloudEffect;
                    default: return null;
                }
            }

            /// <summary>
            /// Both templates start with no frames, so an instance shows nothing until init fills
            /// its stasis animation.
            /// </summary>
            public static readonly PersistantParticleObject.Type WetEffect = new PersistantParticleObject.Type(ObjectFactory.TypeEnum.WetEffect, new Vector3(10, 0, 0), new Vector3(0, 0, 0), 
                new List<Frame>() { });
            public static readonly PersistantParticleObject.Type CloudEffect = new PersistantParticleObject.Type(ObjectFactory.TypeEnum.SmallCloud, new Vector3(0, 0, 0), new Vector3(0, 0, 0), 
                new List<Frame>() { });
        }
        /// <summary>
        /// This overload skips init: no frames are added and width and height stay at 20.
        /// </summary>
        public PersistantParticleObject(PersistantParticleObject.Type type, Vector3 placement) : base(type, placement) { /* Do nothing */ }
        public PersistantParticleObject(PersistantParticleObject.Type type, Vector3 placement, int w, int h) : base(type, placement) 
        {
            // Runs after the base constructor, so stasis already exists when init touches its
            // frames.
            init(w,h,type);
        }
        protected void init(int w, int h,PersistantParticleObject.Type type) 
        {
            width = w; height = h;
            // Any template other than these two leaves the frames exactly as the base constructor
            // set them.
            if (type.myType.Equals(ObjectFactory.TypeEnum.WetEffect))
                setAnimationsWater();
            if (type.myType.Equals(ObjectFactory.TypeEnum.SmallCloud))
                setAnimationsCloud();
        }
        protected void setAnimationsWater() {
            // A non-empty frame list is swapped for a fresh one, so the new frames are not
            // appended after existing ones. An already empty list is kept and appended to.
            if (stasis.frames.Count > 0) stasis.frames = new List<Frame>();

            // Six frames alternate between two textures, with source cells at x 0 or 682 and y 0
            // or 600. Each origin is the bottom centre of the cell: width 40 and height 30 give a
            // 40x30 rectangle and origin (20,30). An odd width such as 21 gives 10 through integer
            // division.
            stasis.frames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("waterdrop1"),
                new Rectangle(0, 0, width, height), 2,new Vector2(width/2,height)));
            stasis.frames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("waterdrop1"),
                new Rectangle(682, 0, width, height), 2, new Vector2(width / 2, height)));
            stasis.frames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("waterdrop2"),
                new Rectangle(0, 0, width, height), 2, new Vector2(width / 2, height)));
            stasis.frames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("waterdrop1"),
                new Rectangle(0, 600, width, height), 2, new Vector2(width / 2, height)));
            stasis.frames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("waterdrop1"),
                new Rectangle(682, 600, width, height), 2, new Vector2(width / 2, height)));
            stasis.frames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("waterdrop2"),
                new Rectangle(0, 600, width, height), 2, new Vector2(width / 2, height)));
        }

        /// <summary>
        /// The cloud uses a fixed 252x123 cell and origin (115,142), so the width and height passed
        /// to init do not affect it.
        /// </summary>
        protected void setAnimationsCloud() {
            if (stasis.frames.Count > 0) stasis.frames = new List<Frame>();

            stasis.frames.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("smallcloud"),
                new Rectangle(0, 0, 252, 123), 2, new Vector2(115, 142)));
        }

        /// <summary>
        /// Only the position field is replaced; the animation and its frames are left unchanged.
        /// </summary>
        public void move(Vector3 neworigin)
        {
            position = neworigin;
        }
        public override void draw()
        {
            base.draw();
        }

        }
    }
