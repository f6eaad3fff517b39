/*
 * Defines the people who walk through a level. Each one moves only along x at a fixed or random
 * speed, sprints away when panicked, dies from lightning or an impact, and is culled after a short
 * delay. The nested Type class holds the shared frames and animation settings for the Human, Pope
 * and HumanLeft kinds. Its static instances read textures from the game's asset library, so that
 * library must already hold the PEOPLE sheets before the nested class is first used. A person's
 * constructor sets thisType, picks a score value and calls init, which chooses the starting
 * velocity; update then runs the sprint timer, the death delay and edge turning. destroy plays a
 * sound, stops the body and sends a panic hit over the awareness radius, the kind of hit that
 * takeHitPanic answers by calling speedUp.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// A DynamicObject that moves between three states: walking with the stasis animation, running
/// after a panic, and destroyed. thisType decides the speed, the score value, the death sound and
/// whether the person turns at the level edges.
/// </summary>
class PersonObject : DynamicObject
{
    /// <summary>
    /// One generator is shared by every person, so speeds come from a single sequence. Separate
    /// Random instances created in the same instant could start from the same seed and give a whole
    /// crowd identical speeds. Only init draws from it.
    /// </summary>
    protected static Random rSpeedGen = new Random();

    /// <summary>
    /// Per-kind template shared by all people of that kind. It adds running and popping frames and
    /// their settings to the walking and dying data kept by DynamicObject.Type. Both constructors
    /// are protected, so only this class and its subclasses can create kinds; the three built-in
    /// ones are the static fields below.
    /// </summary>
    public class Type : DynamicObject.Type
    {
        /// <summary>
        /// Sprint animation data, read through the running properties when each person builds its
        /// own running Animation.
        /// </summary>
        protected List<Frame> runFrames;
        protected string runName;
        protected int runFramerate;
        protected bool runLoopable;

        /// <summary>
        /// Popping animation data, read through the popping properties when each person builds its
        /// popping Animation.
        /// </summary>
        protected List<Frame> popFrames;
        protected string popName;
        protected int popFramerate;
        protected bool popLoopable;

        /// <summary>
        /// Read-only accessors used by the PersonObject constructor. They hand out the template's
        /// own list reference rather than a copy, so anything changed through it changes the kind
        /// for every person.
        /// </summary>
        public List<Frame> runningFrames { get { return runFrames; } }
        public string runningName { get { return runName; } }
        public int runningFramerate { get { return runFramerate; } }
        public bool runningLoopable { get { return runLoopable; } }

        public List<Frame> poppingFrames { get { return popFrames; } }
        public string poppingName { get { return popName; } }
        public int poppingFramerate { get { return popFramerate; } }
        public bool poppingLoopable { get { return popLoopable; } }

        /// <summary>
        /// The running and popping fields keep their default values (null lists, zero framerates)
        /// until init is called.
        /// </summary>
        protected Type() : base() { }

        /// <summary>
        /// Every setting is given explicitly: the walking and dying ones go to the base kind, and
        /// the running and popping ones are stored through init.
        /// </summary>
        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision,
            bool walkable, List<Frame> walkingFrames, string walkingName, int walkingFramerate, bool walkingLoopable,
            List<Frame> dyingFrames, string dyingName, int dyingFramerate, bool dyingLoopable,
            List<Frame> runningFrames, string runningName, int runningFramerate, bool runningLoopable,
            List<Frame> poppingFrames, string poppingName, int poppingFramerate, bool poppingLoopable)
            : base(type, origin, collision, walkable, walkingFrames, walkingName, walkingFramerate, walkingLoopable, dyingFrames, dyingName, dyingFramerate, dyingLoopable)
        {
            init(runningFrames, runningName, runningFramerate, runningLoopable, poppingFrames, poppingName, poppingFramerate, poppingLoopable);
        }

        /// <summary>
        /// The base kind fills in the walking and dying settings from their frames alone. Running
        /// is fixed at framerate 12 and looping, and popping at framerate 12 and playing once. All
        /// three built-in kinds use this overload.
        /// </summary>
        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision,
            List<Frame> walkingFrames, List<Frame> dyingFrames,
            List<Frame> runningFrames,
            List<Frame> poppingFrames)
            : base(type, origin, collision, walkingFrames, dyingFrames)
        {
            init(runningFrames, "running", 12, true, poppingFrames, "popping", 12, false);
        }

        /// <summary>
        /// Plain assignment of the eight running and popping settings with no checks, so null lists
        /// or zero framerates are stored exactly as given.
        /// </summary>
        protected void init(List<Frame> runFrames, string runName, int runFramerate, bool runLoopable,
            List<Frame> popFrames, string popName, int popFramerate, bool popLoopable)
        {
            this.runFrames = runFrames;
            this.runName = runName;
            this.runFramerate = runFramerate;
            this.runLoopable = runLoopable;

            this.popFrames = popFrames;
            this.popName = popName;
            this.popFramerate = popFramerate;
            this.popLoopable = popLoopable;
        }

        /// <summary>
        /// Maps an enum value to one of the three shared kinds. Any other value yields null, so
        /// callers must check before use. The new modifier hides the base getType rather than
        /// overriding it, so the version that runs depends on the static type named in the call.
        /// </summary>
        public static new PersonObject.Type getType(ObjectFactory.TypeEnum type)
        {
            switch (type)
            {

                case ObjectFactory.TypeEnum.Human:
                    return Human;
                case ObjectFactory.TypeEnum.Pope:
                    return Pope;
                case ObjectFactory.TypeEnum.HumanLeft:
                    return HumanLeft;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Right-walking human. The walking cells are 28 by 63 and their x steps by 56, twice the
        /// cell width; the pivot (15, 63) sits on the bottom edge. Dying frames come from two rows
        /// of 78 by 77 cells pivoted at bottom centre (39, 77), running cells are 53 wide, and
        /// popping cells are 77 by 102. Like every field here, it is built when the nested class is
        /// first initialized.
        /// </summary>
        public static readonly PersonObject.Type Human = new PersonObject.Type(
            ObjectFactory.TypeEnum.Human,
            new Vector3(19, 68, 0),
            new Vector3(28, 63, 30),
            new List<Frame> {
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanwalking"],
                        new Rectangle(0, 0, 28, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanwalking"],
                        new Rectangle(56, 0, 28, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanwalking"],
                        new Rectangle(112, 0, 28, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanwalking"],
                        new Rectangle(168, 0, 28, 63),
                        0,
                        new Vector2(15,63)
                        ),
            },
            new List<Frame> {
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(0, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(79, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(157, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(235, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(310, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(387, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(0, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(79, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(157, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(235, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(310, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(387, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
            },
            new List<Frame> {
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(0, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(55, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(109, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(163, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(217, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(271, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
            },
            new List<Frame> {
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanpopping"],
                        new Rectangle(0, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanpopping"],
                        new Rectangle(76, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanpopping"],
                        new Rectangle(155, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanpopping"],
                        new Rectangle(232, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanpopping"],
                        new Rectangle(309, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
            }
        );

        /// <summary>
        /// Taller kind whose walking cells are 28 by 81, pivoted at (15, 81), with its own dying
        /// and popping sheets. Its running frames reuse the human running sheet. speedUp returns
        /// before switching animation for a pope, so within this class the pope's running animation
        /// never becomes current.
        /// </summary>
        public static readonly PersonObject.Type Pope = new PersonObject.Type(
            ObjectFactory.TypeEnum.Pope,
            new Vector3(19, 81, 0),
            new Vector3(28, 81, 30),
            new List<Frame> {
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popewalking"],
                        new Rectangle(0, 0, 28, 81),
                        0,
                        new Vector2(15,81)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popewalking"],
                        new Rectangle(56, 0, 28, 81),
                        0,
                        new Vector2(15,81)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popewalking"],
                        new Rectangle(112, 0, 28, 81),
                        0,
                        new Vector2(15,81)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popewalking"],
                        new Rectangle(168, 0, 28, 81),
                        0,
                        new Vector2(15,81)
                        ),
            },
            new List<Frame> {
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popedying"],
                        new Rectangle(0, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popedying"],
                        new Rectangle(79, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popedying"],
                        new Rectangle(157, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popedying"],
                        new Rectangle(235, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popedying"],
                        new Rectangle(310, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popedying"],
                        new Rectangle(387, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popedying"],
                        new Rectangle(0, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popedying"],
                        new Rectangle(79, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popedying"],
                        new Rectangle(157, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popedying"],
                        new Rectangle(235, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popedying"],
                        new Rectangle(310, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popedying"],
                        new Rectangle(387, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
            },
            new List<Frame> {
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(0, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(55, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(109, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(163, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(217, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(271, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
            },
            new List<Frame> {
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popepopping"],
                        new Rectangle(0, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popepopping"],
                        new Rectangle(76, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popepopping"],
                        new Rectangle(155, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popepopping"],
                        new Rectangle(232, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["popepopping"],
                        new Rectangle(309, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
            }
        );

        /// <summary>
        /// Uses the same frames, sizes and offsets as Human and differs only in its enum value.
        /// init reads that value to send the person leftward, and HandleFlip reads it to mirror the
        /// sprite.
        /// </summary>
        public static readonly PersonObject.Type HumanLeft = new PersonObject.Type(
            ObjectFactory.TypeEnum.HumanLeft,
            new Vector3(19, 68, 0),
            new Vector3(28, 63, 30),
            new List<Frame> {
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanwalking"],
                        new Rectangle(0, 0, 28, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanwalking"],
                        new Rectangle(56, 0, 28, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanwalking"],
                        new Rectangle(112, 0, 28, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanwalking"],
                        new Rectangle(168, 0, 28, 63),
                        0,
                        new Vector2(15,63)
                        ),
            },
            new List<Frame> {
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(0, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(79, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(157, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(235, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(310, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(387, 0, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(0, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(79, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(157, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(235, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(310, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humandying"],
                        new Rectangle(387, 78, 78, 77),
                        0,
                        new Vector2(39,77)
                        ),
            },
            new List<Frame> {
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(0, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(55, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(109, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(163, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(217, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanrunning"],
                        new Rectangle(271, 0, 53, 63),
                        0,
                        new Vector2(15,63)
                        ),
            },
            new List<Frame> {
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanpopping"],
                        new Rectangle(0, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanpopping"],
                        new Rectangle(76, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanpopping"],
                        new Rectangle(155, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanpopping"],
                        new Rectangle(232, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
                    new Frame(
                        Game.getGame().getAssetLibrary().getAssets(AssetLibrary.assetType.PEOPLE)["humanpopping"],
                        new Rectangle(309, 0, 77, 102),
                        0,
                        new Vector2(35,102)
                        ),
            }
        );

    }
    
    /// <summary>
    /// Score for every non-pope person. It is assigned to value, passed to destructionCaused in
    /// updateScore and returned by getPersonValue.
    /// </summary>
    public const int PERSON_VALUE = 10;
    /// <summary>
    /// Negative score for the pope, assigned to value in the constructor and passed to
    /// destructionCaused when the pope dies.
    /// </summary>
    public const int POPE_VALUE = -250;

    private const float BLAST_RADIUS = 0.5f;
    /// <summary>
    /// Only used through its power of 0.33, roughly a cube root: 2 to the power 0.33 is about
    /// 1.257, which becomes conductionAffectSize.
    /// </summary>
    private const float CONDUCTION_RADIUS = 2f;
    /// <summary>
    /// Copied into the awareness field, which destroy passes to hitArea as the radius of the panic
    /// it spreads.
    /// </summary>
    private const float AWARENESS = 4f;
    private const float RESISTANCE = 2f;
    private const float WET_RESISTANCE = 1f;
    private const float SPEED = 0.5f;
    /// <summary>
    /// Factor that takeHitPanic passes to speedUp and that update divides by when a sprint ends.
    /// For example, 0.5 becomes 1.57 while running and returns to 0.5 afterwards.
    /// </summary>
    private const float SPEED_UP_RATIO = 3.14f;
    /// <summary>
    /// Sprint length, counted down by update in the same units as its elapsed argument. waitTime is
    /// also reset to this value when a sprint ends.
    /// </summary>
    private const float RUN_TIME = 3000f;

    /// <summary>
    /// Set by speedUp and cleared by update's timer. While it is true, speedUp returns early, so
    /// repeated panics do not multiply the velocity again.
    /// </summary>
    protected bool isRunning;
    /// <summary>
    /// Remaining sprint time. It is only counted down while isRunning is true and the person is not
    /// destroyed.
    /// </summary>
    protected double waitTime;
    /// <summary>
    /// Delay between death and cull. It is only counted down once destroyed is set.
    /// </summary>
    protected double disappearTime = 500;
    /// <summary>
    /// The kind that actually drives behaviour. init may replace HumanLeft with Human, so this can
    /// differ from the type passed to the constructor.
    /// </summary>
    protected Type thisType;

    /// <summary>
    /// Built once for each person from thisType's running settings; speedUp makes it the current
    /// animation.
    /// </summary>
    protected Animation running;
    /// <summary>
    /// Built once for each person from thisType's popping settings in the constructor.
    /// </summary>
    protected Animation popping;

    /// <summary>
    /// All setup happens only when the type is one of the three built-in kinds. It is compared with
    /// Equals against the shared static instances.
    /// </summary>
    public PersonObject(Type type, Vector3 placement)
		: base(type, placement)
    {

        if (type.Equals(Type.Human) || type.Equals(Type.Pope) || type.Equals(Type.HumanLeft))
        {
            //set all of their attribute values according to the given properties
            conductionAffectSize = (float)Math.Pow(CONDUCTION_RADIUS, 0.33);
            awareness = AWARENESS;
            resistanceValue = RESISTANCE;

            // Starts with a full timer, so the first panic sprint lasts the whole RUN_TIME.
            waitTime = RUN_TIME;

            // Must be set before init, which reads thisType to pick the speed and may change it.
            thisType = type;

            if (thisType.Equals(Type.Pope))
            {
                // The pope's value is negative, and every other kind uses PERSON_VALUE.
                value = POPE_VALUE;
            } else
            {
                value = PERSON_VALUE;
            }

            // Runs after thisType is set. It may switch thisType to Human, so the animations below
            // are built from the adjusted kind; HumanLeft and Human share the same frames.
            init(placement);

            // Each person gets its own Animation objects, built over the kind's shared frame
            // lists.
            running = new Animation(thisType.runningName, thisType.runningFramerate, thisType.runningLoopable, thisType.runningFrames);
            popping = new Animation(thisType.poppingName, thisType.poppingFramerate, thisType.poppingLoopable, thisType.poppingFrames);
        }
    }

    public override void takeHitPanic(HitInfo hitparams)
    {
        //ordering is important here to avoid not running
        base.takeHitPanic(hitparams);
        
        // dir is this person's x minus the instigator's x, so the sprint points away from the
        // source, and instigator must not be null. Example: a person at 100 with the instigator at
        // 80 gives dir 20, so someone walking left at -0.5 turns to run right at 1.57.
        speedUp(SPEED_UP_RATIO, position.X - hitparams.instigator.position.X);
    }

    public void init(Vector3 placement)
    {
        float vel;
        if (thisType.Equals(Type.Pope))
        {
            // Fixed pope speed. It is above 1.25, the largest random speed, so the pope outpaces
            // any walking person.
            vel = 1.3125f;
        }
        else
        {
            // Next(10) returns 0 to 9, so vel ranges from 1/8 to 10/8 in steps of 0.125. For
            // example, a draw of 4 gives 5/8 = 0.625.
            vel = ((float)(rSpeedGen.Next(10) + 1)) / 8;
            if (thisType.Equals(Type.HumanLeft))
            {
                // HumanLeft becomes a left-walking Human only inside a level. On other screens it
                // keeps its positive speed and its HumanLeft kind, which HandleFlip still mirrors
                // and which update never turns at the edges.
                if (Game.getGame().getEnvStack().currentEnv() is LevelBase)
                {
                    vel = -vel; //invert that velocity
                    thisType = Type.Human; //dynamically change to a right moving type
                }
            }
        }
        // The y and z components are zero, so people move only along x.
        currVelocity = new Vector3(vel, 0, 0); //any random speed instantly

        //if we are too slow, we will make our hero look laggy in his animations...
        if (Math.Abs(currVelocity.X) < (0.75))
        {
            // Draws 0 to 4 give speeds from 0.125 to 0.625 and get framerate 6. Speeds of 0.75 and
            // above, including the pope's, keep the original stasis. The name, loop flag and
            // frames are carried over from the current stasis.
            stasis = new Animation(stasis.name, 6, stasis.loopable, stasis.frames);
						//animations are immutable so we need a new object to slow it down
						//only slow down if it's too slow
        }
    }

    public override void update(double elapsed)
    {
        // The base update runs first. This method then handles either the death delay or the
        // sprint timer, then turns the person at the edges, and finally reapplies the sprite
        // mirroring.
        base.update(elapsed);

        //turning to point on death
        if (destroyed)
        {
            //wait till its retracted by a few seconds
            disappearTime -= elapsed;
            // The test is strictly below zero. With an elapsed value of 16 per tick, 500 is down
            // to 4 after 31 ticks and passes zero on the 32nd.
            if (disappearTime < 0)
            {
                // Once the delay has passed, cull is set again on every later tick.
                cull = true; //cull off screen after delay
            }
        }
        else if (isRunning)
        { //if he is running
            //it's time to start walking, from scared
            if (waitTime < 0)
            {
                // The sprint ends on the first tick after waitTime has gone below zero, so it
                // lasts slightly longer than RUN_TIME.
                isRunning = false;
                //set to stasis
                currentAnimation = stasis;
                // Undoes speedUp's multiplication while keeping the sign. A person reversed at an
                // edge during a sprint walks back at normal speed, for example -1.57 / 3.14 =
                // -0.5.
                currVelocity /= SPEED_UP_RATIO;
                //have to reset that, because speed changes with velocity
                waitTime = RUN_TIME;
            }
            else
            {
                // Counting down only happens here, so a destroyed person's sprint timer stays
                // frozen.
                waitTime -= elapsed;
            }

        }

        //flip the people if necessary
        //and update velocity if needed while we're at it
        if (thisType.Equals(Type.Human) || thisType.Equals(Type.Pope))
        {//they get turned around is the pope or the human
            // A person outside 0 to levelWidth is turned only while still heading further out, so
            // one who overshot by several steps walks back in.
            if ((position.X < 0 && currVelocity.X < 0) || (position.X > LevelBase.levelWidth && currVelocity.X > 0))
            {
                // Reversing keeps the magnitude, so a running person stays fast until the sprint
                // timer divides the velocity back down.
                currVelocity = -currVelocity;
            }
        }

        // Applied to whichever animation is current, including destruction after death. It runs
        // every tick because velocity or kind may have changed.
        currentAnimation.setEffects(HandleFlip());
    }

    public override SpriteEffects HandleFlip()
    {
        //flip texture if headed left, reset it otherwise
        if (currVelocity.X < 0 || thisType.Equals(Type.HumanLeft))
        {
            // Sprites face right by default. Zero velocity, as set by destroy, counts as facing
            // right, so the death animation of a Human or Pope is drawn unmirrored.
            return SpriteEffects.FlipHorizontally;
        }
        else
        {
            return SpriteEffects.None;
        }
    }

	public override void takeHitLightning(HitInfo hitparams)
	{
		//called when a human gets destroyed
        base.takeHitLightning(hitparams);
		// The base handler runs first, then the person is destroyed no matter what values the hit
		// carries.
		destroy();
	}

	public override void takeHitImpact(HitInfo hitparams)
	{
		//called when an impact destroys a human
        base.takeHitImpact(hitparams);
        // Same sequence as the lightning hit: the base handler runs, then the person is destroyed.
        destroy();
	}

    /// <summary>
    /// Only the wet flag is set here. The base water handler is not called, and neither resistance
    /// nor velocity changes.
    /// </summary>
    public override void takeHitWater(HitInfo hitparams)
    {
        //person objects don't get affected by wetness
        wet = true;
    }

    //uses above angle and speed up variable in order to jump for a hero on release
    //also creates assail for impact objects
    public void speedUp(float speedIncrease, float dir)
    {
        //destroyed objects can't go faster
        //people don't direct, they only run in one direction
        //they don't alter velocity -> they just speed up horizontal and go there
        if (isRunning)
        {
            // An active sprint is never stacked. Without this return each panic would multiply the
            // velocity again, while update divides it only once when the sprint ends.
            return;
        }
        if (thisType.Equals(Type.Pope))
        {
            // The pope keeps walking: no running flag, no running animation and no speed change.
            return;
        }//pope doesn't run away

        //that's all that needs to function here, just speed up
        isRunning = true;
        // Setting the running animation replaces stasis until update restores stasis when the
        // timer runs out.
        currentAnimation = running;
        //make the content speed up
        if ((currVelocity.X >= 0 && dir >= 0) || (currVelocity.X < 0 && dir < 0))
        {
            // The person is already heading in the panic direction (a dir of zero counts as
            // positive), so only the speed is scaled, for example 0.5 * 3.14 = 1.57. update
            // divides by SPEED_UP_RATIO, so the walking speed comes back only if that same factor
            // was passed here.
            currVelocity *= speedIncrease;
        }
        else
        {
            // The person is heading toward the source, so the velocity is reversed and scaled in
            // one step. For example, 0.5 with a dir of -20 becomes -1.57.
            currVelocity = -currVelocity * speedIncrease;
        }
    }

    public override void destroy()
    {
        //play scream or bell sound
        if (thisType == Type.Human)
        {
            // Human plays the scream and Pope plays the bell; both tests compare references. A
            // HumanLeft, which keeps that kind only outside levels, plays no sound.
            SoundEffect sound = Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["scream"].sound;
            Game.getGame().getSoundManager().playOneSoundEffect(sound, 1);
        }
        else if (thisType == Type.Pope)
        {
            SoundEffect sound = Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["pope_bell"].sound;
            Game.getGame().getSoundManager().playOneSoundEffect(sound, 1);
        }

        // The velocity is cleared after the base call. The person then stays in place while the
        // death animation plays and update counts disappearTime down.
        base.destroy();

        currVelocity = new Vector3();
        //switch to the destruction animation
        currentAnimation = destruction;


        //then panic around him
        HitInfo hitparams = new HitInfo(HitType.Hit_Panic, 0, this);
        // This person is the instigator, so each panicked neighbour gets a dir pointing away from
        // the body. The radius is awareness, which the constructor set to 4.
        this.hitArea(hitparams, awareness); //just does the work for us, wrap-around style!
    }

    public override void updateScore(ScoreBoard score)
    {
        // The pope adds only its negative value to destruction. Everyone else counts as a kill and
        // adds PERSON_VALUE.
        if (thisType.Equals(Type.Pope))
        {
            score.destructionCaused(POPE_VALUE);
        }
        else
        {
            score.personKilled();
            score.destructionCaused(PERSON_VALUE);
        }
        // Both cases drop a dollar at the current position, which stays fixed after destroy clears
        // the velocity.
        LevelBase.makeDollar(position);
    }

    //this is where we would return the value of the object
    public int getPersonValue()
    {
        // Returns PERSON_VALUE for every kind, the pope included, unlike value and updateScore,
        // which use POPE_VALUE for the pope.
        return PERSON_VALUE;
    }
}
