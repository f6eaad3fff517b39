/*
 * Models five vehicle kinds (car, gas truck, helicopter, elephant and fire truck) as one
 * DynamicObject subclass. Its nested Type holds each kind's shared sprites, collision box and
 * crash animation. Each instance picks its behaviour by comparing its Type with the static
 * instances: update sends elephants to updateElephant and every other kind to updateCar, which
 * wraps, bounces, bobs, rams and finally culls them. Lightning, impact and water hits move a
 * vehicle through escalating states: lost control or rampage, then disabled or falling, then
 * destroyed. destroy sets off the gas truck's explosion or the fire truck's splash, and
 * updateScore credits the score by kind.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


/// <summary>
/// Each kind's behaviour is spread across the branches in update, updateCar, takeHitLightning,
/// takeHitImpact, destroy and updateScore, all keyed on thisType, so changing one kind means
/// checking each of them.
/// </summary>
class VehicleObject : DynamicObject {

    /// <summary>
    /// Adds a third, crashing animation to the base type's driving and explosion animations; the
    /// object plays it once it loses control or rampages.
    /// </summary>
    public class Type : DynamicObject.Type {

        /// <summary>
        /// Crash animation data: these fields are set only through init and exposed read-only by
        /// the properties below, which the VehicleObject constructor reads to build its crashing
        /// Animation.
        /// </summary>
        protected List<Frame> crashFrames;
        protected String crashName;
        protected int crashFramerate;
        protected bool crashLoopable;

        public List<Frame> crashingFrames {
            get{
                return crashFrames;
            }
        }
        public String crashingName {
            get {
                return crashName;
            }
        }
        public int crashingFramerate {
            get {
                return crashFramerate;
            }
        }
        public bool crashingLoopable {
            get {
                return crashLoopable;
            }
        }

        /// <summary>
        /// These static readonly fields are built in textual order when the Type class is first
        /// used. Each create method reads textures through Game.getGame()'s asset library, so that
        /// library must be loaded before any code touches VehicleObject.Type. Every vehicle of a
        /// kind shares these instances and their frame lists.
        /// </summary>
        public static readonly VehicleObject.Type Car = createCar();
        public static readonly VehicleObject.Type GasTruck = createGasTruck();
        public static readonly VehicleObject.Type Helicopter = createHelicopter();
        public static readonly VehicleObject.Type Elephant = createElephant();
        public static readonly VehicleObject.Type Firetruck = createFiretruck();

        protected Type() : base(){
        }
        /// <summary>
        /// Full form: passes the driving and explosion animation settings to the base type, then
        /// stores the damaged animation settings as this type's crash animation.
        /// </summary>
        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, bool walkable, 
            List<Frame> drivingFrames, String drivingName, int drivingFramerate, bool drivingLoopable,
            List<Frame> explosionFrames, String explosionName, int explosionFramerate, bool explosionLoopable, 
            List<Frame> damagedFrames, String damagedName, int damagedFramerate, bool damagedLoopable) :
            base(type, origin, collision, walkable, 
            drivingFrames, drivingName, drivingFramerate, drivingLoopable,
            explosionFrames, explosionName, explosionFramerate, explosionLoopable) {
                init(damagedFrames, damagedName, damagedFramerate, damagedLoopable);
        }
        /// <summary>
        /// Short form, used by every create method here: the base receives only the frame lists,
        /// and the crash animation is named "damaged", runs at 12 and loops.
        /// </summary>
        protected Type(ObjectFactory.TypeEnum type, Vector3 origin, Vector3 collision, List<Frame> drivingFrames, List<Frame> explosionFrames, List<Frame> damagedFrames) :
            base(type, origin, collision, drivingFrames, explosionFrames) {
                init(damagedFrames, "damaged", 12, true);
        }

        /// <summary>
        /// Both constructors call this, so the four crash fields are always assigned together.
        /// </summary>
        protected void init(List<Frame> damagedFrames, String damagedName, int damagedFramerate, bool damagedLoopable) {
            crashFrames = damagedFrames;
            crashName = damagedName;
            crashFramerate = damagedFramerate;
            crashLoopable = damagedLoopable;
        }

        /// <summary>
        /// Maps a factory enum value to its shared Type; any other enum value returns null, so
        /// callers must check the result before using it.
        /// </summary>
        public static VehicleObject.Type getType(ObjectFactory.TypeEnum type) {
            switch (type) {
                case ObjectFactory.TypeEnum.Car:
                    return Car;
                case ObjectFactory.TypeEnum.GasTruck:
                    return GasTruck;
                case ObjectFactory.TypeEnum.Helicopter:
                    return Helicopter;
                case ObjectFactory.TypeEnum.Elephant:
                    return Elephant;
                case ObjectFactory.TypeEnum.FireTruck:
                    return Firetruck;
                default:
                    return null;
            }
        }

        // Car
        private static VehicleObject.Type createCar(){
            // Car: 102×58 sprite frames with their origin at the bottom centre (51, 58); the
            // collision box matches the frame size and is 30 deep.
            ObjectFactory.TypeEnum type = ObjectFactory.TypeEnum.Car;
            Vector3 origin = new Vector3(51, 58, 0);
            Vector3 collision = new Vector3(102, 58, 30);

            // Four frames cut side by side from the "car" sheet at X 0, 103, 205 and 307, each 102
            // wide.
            List<Frame> drivingFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("car"), new Rectangle(0, 0, 102, 58), 0, new Vector2(51, 58)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("car"), new Rectangle(103, 0, 102, 58), 0, new Vector2(51, 58)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("car"), new Rectangle(205, 0, 102, 58), 0, new Vector2(51, 58)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("car"), new Rectangle(307, 0, 102, 58), 0, new Vector2(51, 58))
                            };
            List<Frame> explosionFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("damagedcar"), new Rectangle(0, 0, 100, 58), 0, new Vector2(50, 58)),
                            };
            // The crash animation reuses the driving frames from the same sheet, so a car that
            // loses control looks the same but plays at the crash frame rate and loop setting.
            List<Frame> damagedFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("car"), new Rectangle(0, 0, 100, 58), 0, new Vector2(51, 58)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("car"), new Rectangle(103, 0, 102, 58), 0, new Vector2(51, 58)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("car"), new Rectangle(205, 0, 102, 58), 0, new Vector2(51, 58)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("car"), new Rectangle(307, 0, 102, 58), 0, new Vector2(51, 58))
                        };
            return new VehicleObject.Type(type, origin, collision, drivingFrames, explosionFrames, damagedFrames);
        }

        // Gas Truck
        private static VehicleObject.Type createGasTruck() {
            // Gas truck: frames about 235×94 with their origin at (117, 94); the collision box is
            // 235×99 and 30 deep.
            ObjectFactory.TypeEnum type = ObjectFactory.TypeEnum.GasTruck;
            Vector3 origin = new Vector3(118, 94, 0);
            Vector3 collision = new Vector3(235, 99, 30);

            List<Frame> drivingFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("gastruck"), new Rectangle(5, 0, 235, 94), 0, new Vector2(117, 94)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("gastruck"), new Rectangle(238, 0, 235, 94), 0, new Vector2(117, 94)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("gastruck"), new Rectangle(470, 0, 233, 94), 0, new Vector2(117, 94)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("gastruck"), new Rectangle(694, 0, 235, 94), 0, new Vector2(117, 94))
                            };
            List<Frame> explosionFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("gastruckdestroyed"), new Rectangle(0, 0, 0, 0), 0, new Vector2(107, 94)),
                            };
            // As with the car, the crash frames repeat the four driving frames.
            List<Frame> damagedFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("gastruck"), new Rectangle(5, 0, 235, 94), 0, new Vector2(117, 94)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("gastruck"), new Rectangle(238, 0, 235, 94), 0, new Vector2(117, 94)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("gastruck"), new Rectangle(470, 0, 233, 94), 0, new Vector2(117, 94)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("gastruck"), new Rectangle(694, 0, 235, 94), 0, new Vector2(117, 94))
                        };
            return new VehicleObject.Type(type, origin, collision, drivingFrames, explosionFrames, damagedFrames);
        }

        // Helicopter
        private static VehicleObject.Type createHelicopter() {
            // Helicopter: two 170×103 frames alternate while flying; its collision box is 50 deep,
            // deeper than the car's and gas truck's 30.
            ObjectFactory.TypeEnum type = ObjectFactory.TypeEnum.Helicopter;
            Vector3 origin = new Vector3(85, 102, 0);
            Vector3 collision = new Vector3(170, 103, 50);

            List<Frame> drivingFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("helicopter"), new Rectangle(0, 0, 170, 103), 0, new Vector2(85, 100)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("helicopter"), new Rectangle(169, 0, 170, 103), 0, new Vector2(85, 100))
                            };
            List<Frame> explosionFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("helicopterdestroyed"), new Rectangle(0, 0, 250, 103), 0, new Vector2(125, 100)),
                            };
            // The damaged frames come from a separate "helicopterdamaged" sheet, so unlike the car
            // and gas truck, a helicopter that loses control shows different art.
            List<Frame> damagedFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("helicopterdamaged"), new Rectangle(0, 0, 168, 103), 0, new Vector2(85, 100)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("helicopterdamaged"), new Rectangle(170, 0, 167, 103), 0, new Vector2(85, 100))
                        };
            return new VehicleObject.Type(type, origin, collision,drivingFrames, explosionFrames, damagedFrames);
        }

        // Elephant
        private static VehicleObject.Type createElephant()
        {
            // Elephant: the collision box is 30×60, much narrower than the 138×95 walking frames,
            // with its origin (15, 58) near the bottom centre of that box.
            ObjectFactory.TypeEnum type = ObjectFactory.TypeEnum.Elephant;
            Vector3 origin = new Vector3(15, 58, 0);
            Vector3 collision = new Vector3(30, 60, 30);

            // A single walking frame, so an idle elephant holds one pose until elephantRampage
            // switches it to the eight-frame crash animation.
            List<Frame> drivingFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.ANIMALS).get("elephantwalking"), new Rectangle(139, 1, 138, 95), 0, new Vector2(69, 95)),
                            };
            List<Frame> explosionFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.ANIMALS).get("elephantdying"), new Rectangle(0, 0, 30, 60), 0, new Vector2(15, 60)),
                            };
            // Eight frames in two rows of four across the "elephantwalking" sheet, played as the
            // rampage walk.
            List<Frame> damagedFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.ANIMALS).get("elephantwalking"), new Rectangle(0, -3, 138, 95), 0, new Vector2(69, 95)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.ANIMALS).get("elephantwalking"), new Rectangle(139, 1, 138, 95), 0, new Vector2(69, 95)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.ANIMALS).get("elephantwalking"), new Rectangle(277, 1, 138, 95), 0, new Vector2(69, 95)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.ANIMALS).get("elephantwalking"), new Rectangle(414, 1, 138, 95), 0, new Vector2(69, 95)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.ANIMALS).get("elephantwalking"), new Rectangle(0, 95, 138, 95), 0, new Vector2(69, 95)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.ANIMALS).get("elephantwalking"), new Rectangle(139, 95, 138, 95), 0, new Vector2(69, 95)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.ANIMALS).get("elephantwalking"), new Rectangle(277, 95, 138, 95), 0, new Vector2(69, 95)),
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.ANIMALS).get("elephantwalking"), new Rectangle(414, 95, 138, 95), 0, new Vector2(69, 95)),
                        };
            return new VehicleObject.Type(type, origin, collision, drivingFrames, explosionFrames, damagedFrames);
        }

        // Firetruck
        private static VehicleObject.Type createFiretruck() {
            // Fire truck: one 356×151 frame with its origin at (117, 151); the collision box
            // matches the frame and is 60 deep.
            ObjectFactory.TypeEnum type = ObjectFactory.TypeEnum.FireTruck;
            Vector3 origin = new Vector3(117, 150, 0);
            Vector3 collision = new Vector3(356, 151, 60);

            List<Frame> drivingFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("firetruck"), new Rectangle(0, 0, 356, 151), 0, new Vector2(117, 151)),
                            };
            List<Frame> explosionFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("firetruckdestroyed"), new Rectangle(0, 0, 0, 0), 0, new Vector2(107, 151)),
                            };
            // The crash frame is the same single driving frame.
            List<Frame> damagedFrames = new List<Frame>(){
                            new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.VEHICLES).get("firetruck"), new Rectangle(0, 0, 356, 151), 0, new Vector2(117, 151)),
                        };
            return new VehicleObject.Type(type, origin, collision, drivingFrames, explosionFrames, damagedFrames);
        }
    }

    // Constants
    public const int CAR_VALUE = 20;
    /// <summary>
    /// Score values that updateScore passes to ScoreBoard.destructionCaused; the car's 20 above is
    /// the only one that differs.
    /// </summary>
    public const int GAS_TRUCK_VALUE = 50;
    public const int HELICOPTER_VALUE = 50;
    public const int ELEPHANT_VALUE = 50;
    public const int FIRE_TRUCK_VALUE = 50;

    /// <summary>
    /// Radii for explode, splash and lightning conduction; the constructor stores a cube root of
    /// each rather than the raw value.
    /// </summary>
    private const float BLAST_RADIUS = 4;
    private const float SPLASH_RADIUS = .1f;
    private const float CONDUCTION_RADIUS = 2;
    /// <summary>
    /// Copied into the base class's awareness and resistance fields by the constructor.
    /// </summary>
    private const float AWARENESS = 1;
    private const float RESISTANCE = 5;
    private const float WET_RESISTANCE = 3;
    /// <summary>
    /// Magnitude of the initial X velocity and of each velocity change in this class (rampage,
    /// heading towards a building, falling).
    /// </summary>
    private const float SPEED = 3;
    private const float DISABLE_TIME = 9001;
    private const float TURN_TIME = 3;

    // Local Variables
    public float explosionAffectArea;
    /// <summary>
    /// Cube-rooted radii that explode and splash pass to hitArea.
    /// </summary>
    public float splashAffectArea;
    /// <summary>
    /// isDisabled holds a vehicle still; isCrashing makes it ram touching objects and, for an
    /// elephant, marks a rampage; isErratic makes a helicopter bob and ram.
    /// </summary>
    protected bool isDisabled;
    protected bool isCrashing;
    /// <summary>
    /// Read by HandleFlip and toggled by the helicopter's bounce at the level edges.
    /// </summary>
    protected bool isFacingRight;
    protected bool isErratic;
    protected double waitTime;
    protected double turnTime;
    protected Type thisType;
    protected Animation crashing;
    protected Animation shadow;
    /// <summary>
    /// Phase, amplitude and period divisor of the erratic helicopter's sine bob; see updateCar.
    /// </summary>
    protected double wavePhase;
    public Type getType {
        get {
            return thisType;
        }
    }
    /// <summary>
    /// Time left after destruction before the object is culled, counted down by updateCar with each
    /// elapsed value.
    /// </summary>
    protected double disappearTime = 500;
    protected float waveSize = 6;
    protected double wavFreq = 360;

    // Constructor
    public VehicleObject(Type type, Vector3 placement):base(type, placement) {
        // Math.Pow with 0.33 gives roughly a cube root: 4 becomes about 1.58, 0.1 about 0.47 and 2
        // about 1.26.
        this.explosionAffectArea = (float)Math.Pow(BLAST_RADIUS, 0.33);
        this.splashAffectArea = (float)Math.Pow(SPLASH_RADIUS, 0.33);
        this.conductionAffectSize = (float)Math.Pow(CONDUCTION_RADIUS, 0.33);

        this.awareness = AWARENESS;
        this.resistanceValue = RESISTANCE;
        this.wetResistanceValue = WET_RESISTANCE;

        // updateScore credits the per-kind constants, not this field.
        this.value = 10;
        this.isFacingRight = true;
        // Starts facing right, which is drawn with a horizontal flip, matching HandleFlip.
        this.currentAnimation.setEffects(SpriteEffects.FlipHorizontally);

        this.isDisabled = false;
        this.waitTime = DISABLE_TIME * 1000;
        this.turnTime = TURN_TIME * 1000;

        if (type.Equals(Type.Helicopter)) {
            this.turnTime = 0;
        }

        // Every kind except the elephant starts moving right at SPEED; an elephant stands still
        // until it rampages.
        this.currVelocity = new Vector3(SPEED, 0, 0);
        if (type == Type.Elephant) {
            this.currVelocity = new Vector3();
        }
        this.thisType = type;

        // Built per instance from the type's crash data, but over the type's shared frame list.
        this.crashing = new Animation(this.thisType.crashingName,
                                      this.thisType.crashingFramerate,
                                      this.thisType.crashingLoopable,
                                      this.thisType.crashingFrames);

        // A single-frame ground shadow; draw renders it only for helicopters.
        this.shadow = new Animation("shadow", 12, true);
        this.shadow.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.ENVIRONMENT).get ("shadow"), new Rectangle(0, 0, 80, 29), 0, new Vector2(40, 15)));

        if (this.thisType == Type.Helicopter) {
            this.moveLightningReticule = true;
        }
    }

    /// <summary>
    /// After the normal draw, a helicopter also draws its shadow at its own X and Z but at
    /// HUD.GroundLevel height, so the shadow stays on the ground while it flies or falls.
    /// </summary>
    public override void draw() {
        base.draw();
        if (thisType.Equals(Type.Helicopter)) {
            Vector3 shadowPosition = new Vector3(position.X, HUD.GroundLevel, position.Z);
            Vector3 shadowScreenPosition = Camera.worldToScreen(shadowPosition);
            shadow.render(new Vector2(shadowScreenPosition.X, shadowScreenPosition.Y), shadowScreenPosition.Z);
        }
    }

    /// <summary>
    /// Runs the base update, then exactly one kind-specific step: updateElephant for elephants,
    /// updateCar for every other kind.
    /// </summary>
    public override void update(double elapsed) {
        base.update(elapsed);
        if (thisType.Equals(Type.Elephant)) {
            updateElephant(elapsed);
            return;
        }
        updateCar(elapsed);
    }

    /// <summary>
    /// Does nothing until the elephant is rampaging; a rampaging elephant moves left at SPEED and
    /// is destroyed once its X drops below 0.
    /// </summary>
    public void updateElephant(double elapsed){
        if (!this.isCrashing) {
            return;
        }
        if (this.position.X < 0) {
            this.destroy();
            return;
        }
        // Each touching destructible is rammed with a power-9 impact, except another elephant,
        // which is set rampaging instead of damaged.
        List<CollidableObject> touching = getTouchingObjects();
        if (touching.Count == 0) {
            return;
        }

        foreach (CollidableObject o in touching) {
            if (o is DestructableObject) {
                if (o is VehicleObject && ((VehicleObject)o).getType.Equals(Type.Elephant)) {
                    ((VehicleObject)o).elephantRampage();
                    continue;
                }

                // The elephant takes the same impact itself unless the other object is a destroyed
                // building or a person, so rubble and people cost it nothing.
                if (!(o is BuildingObject && ((BuildingObject)o).isDestroyed) &&
                    !(o is PersonObject))
                {
                    this.takeHit(new HitInfo(HitType.Hit_Impact, 9, this));
                }
                ((DestructableObject)o).takeHit(new HitInfo(HitType.Hit_Impact, 9, this));
            }
        }
    }

    /// <summary>
    /// Step for every non-elephant kind. Edge handling comes first and depends on the kind; then
    /// exactly one of three branches runs: the post-destruction countdown, ramming while crashing
    /// or erratic, or holding still while disabled.
    /// </summary>
    public void updateCar(double elapsed){
        // Warp!
        if (thisType.Equals(Type.Car) || thisType.Equals(Type.GasTruck) || thisType.Equals(Type.Firetruck)) {
            if (!this.destroyed) { 
                if (this.position.X < 0)
                {
                    // Wrapping keeps the collision box aligned: its offsets from the old position
                    // are re-added to the new one. For example, X of -1 with collisionMax X of 50
                    // gives an offset of 51, so max X becomes levelWidth + 51.
                    Vector3 moveMax = this.collisionMax - this.position;
                    Vector3 moveMin = this.collisionMin - this.position;
                    this.position = new Vector3(LevelBase.levelWidth, this.position.Y, this.position.Z);
                    max = moveMax + this.position;
                    min = moveMin + this.position;
                }
                else if (this.position.X > LevelBase.levelWidth)
                {
                    Vector3 moveMax = this.collisionMax - this.position;
                    Vector3 moveMin = this.collisionMin - this.position;
                    this.position = new Vector3(0, this.position.Y, this.position.Z);
                    max = moveMax + this.position;
                    min = moveMin + this.position;
                }
                // A ground vehicle steered by headTowardsBuilding gains Z velocity and is
                // destroyed once its Z reaches 510.
                if (this.position.Z >= 510)
                {
                    this.destroy();
                }
            }           
        }
        // Helicopters bounce instead of wrapping: past either edge, the X velocity is negated and
        // the sprite flip toggled.
        if (thisType.Equals(Type.Helicopter) && !destroyed) {
            if (this.position.X < 0 || this.position.X > LevelBase.levelWidth) {
                this.currVelocity = new Vector3(-this.currVelocity.X, this.currVelocity.Y, this.currVelocity.Z);
                currentAnimation.setEffects(this.isFacingRight ? SpriteEffects.None : SpriteEffects.FlipHorizontally);
                this.isFacingRight = !this.isFacingRight;
            }
            if (this.isErratic) {
                // An erratic helicopter moves at waveSize (6) in its facing direction and bobs
                // with Y = 6·sin(wavePhase); the phase grows by π/360 per unit of elapsed time, so
                // one full bob takes 720 units.
                currVelocity = new Vector3(this.isFacingRight ? this.waveSize : -1 * this.waveSize, (float)Math.Sin(this.wavePhase) * this.waveSize,0);
                this.wavePhase += elapsed * Math.PI / this.wavFreq;
            }
            // Y grows towards the ground here (fallDown adds positive Y), so the helicopter is
            // destroyed once the bottom of its box passes HUD.GroundLevel.
            if (collisionMax.Y > HUD.GroundLevel) {
                destroy();
            }
        }

        // Destruction code
        if (destroyed) {
            // A destroyed object lingers for disappearTime, 500 units of elapsed time, before
            // being culled.
            disappearTime -= elapsed;
            if (disappearTime < 0) {
                cull = true;
                return;
            }
        }else if(this.isCrashing || this.isErratic){
            // A crashing or erratic vehicle trades a power-9 impact with each touching
            // destructible: both the other object and this one take it.
            List<CollidableObject> touching = getTouchingObjects();
            foreach (CollidableObject o in touching) {
                if (o is DestructableObject) {
                    if (thisType.Equals(Type.Helicopter)) {
                        // A helicopter rams only buildings that are not chargers and skips every
                        // other touching object.
                        if (o is BuildingObject && !(o is ChargerObject)) {
                            ((DestructableObject)o).takeHit(new HitInfo(HitType.Hit_Impact, 9, this));
                            takeHit(new HitInfo(HitType.Hit_Impact, 9, (DestructableObject)o));
                        }
                        continue;
                    }
                    ((DestructableObject)o).takeHit(new HitInfo(HitType.Hit_Impact, 9, this));
                    takeHit(new HitInfo(HitType.Hit_Impact, 9, (DestructableObject)o));
                }
            }
        }else if(this.isDisabled){
            // A disabled vehicle has its velocity zeroed on every step, overriding any velocity
            // set elsewhere.
            currVelocity = new Vector3();
        }
    }

    /// <summary>
    /// Lightning escalates by power. An elephant rampages at above 3 up to 6, is destroyed above 6
    /// and ignores 3 or less. For other kinds, 3 or less makes a vehicle lose control only if it is
    /// not already disabled or crashing; otherwise, up to 6, a helicopter falls and the rest are
    /// disabled; above 6 destroys it. For example, power 2 on a car that is already crashing skips
    /// loseControl and disables it.
    /// </summary>
    public override void takeHitLightning(HitInfo hitparams) {
        base.takeHitLightning(hitparams);
        float power = hitparams.power;
        if (thisType.Equals(Type.Elephant) && power > 3) {
            if (power <= 6) {
                elephantRampage();
                return;
            }
            destroy();
        }
        if (thisType.Equals(Type.Car) || thisType.Equals(Type.GasTruck) || thisType.Equals(Type.Helicopter) || thisType.Equals(Type.Firetruck)) {
            if (power <= 3 && !isDisabled && !isCrashing) {
                loseControl();
                return;
            }
            if (power <= 6) {
                if (thisType.Equals(Type.Helicopter)) {
                    fallDown();
                    return;
                }
                disable();
                return;
            }
            destroy();
        }
    }

    // cause the elephant to animate
    public void elephantRampage(){
        // Switches to the crash animation, keeps the horizontal flip, walks left at SPEED and sets
        // isCrashing, which turns on ramming in updateElephant.
        currentAnimation = crashing;
        currentAnimation.setEffects(SpriteEffects.FlipHorizontally);
        currVelocity = new Vector3(-SPEED, 0, 0);
        isCrashing = true;
    }

    /// <summary>
    /// Facing right is drawn flipped and facing left unflipped.
    /// </summary>
    public override SpriteEffects HandleFlip()
    {
        if (!isFacingRight)
        { 
            return SpriteEffects.None;
        }
        return SpriteEffects.FlipHorizontally;
    }

    /// <summary>
    /// The crash animation takes over, keeping the current facing.
    /// </summary>
    public void loseControl(){
        currentAnimation = crashing;
        currentAnimation.setEffects(HandleFlip());
        // Ground vehicles also start drifting in +Z and become crashing; a helicopter instead
        // turns erratic and returns before isCrashing is set, so it bobs rather than falls.
        if (thisType.Equals(Type.Car) || thisType.Equals(Type.GasTruck) || thisType.Equals(Type.Firetruck)) {
            headTowardsBuilding();
        }
        if (thisType.Equals(Type.Helicopter)) {
            isErratic = true;
            return;
        }
        isCrashing = true;
    }

    /// <summary>
    /// Adds SPEED to the Z velocity on top of the current X motion.
    /// </summary>
    public void headTowardsBuilding() {
        currVelocity = currVelocity + new Vector3(0, 0, SPEED);
    }
    /// <summary>
    /// Marks the helicopter as crashing and adds SPEED downward; updateCar destroys it when it
    /// reaches the ground.
    /// </summary>
    public void fallDown() {
        isCrashing = true;
        // An erratic helicopter stops bobbing, so that it falls.
        if (isErratic) {
            isErratic = false;
            currVelocity.Y = 0;
        }
        currVelocity = currVelocity + new Vector3(0, SPEED, 0);
    }

    /// <summary>
    /// Stops the vehicle: while isDisabled is set and it is not destroyed, updateCar zeroes its
    /// velocity on every step, and the animation's frame rate is set to 0.
    /// </summary>
    public void disable(){
        isDisabled = true;
        // A vehicle that had lost control stops crashing, so that updateCar holds it still.
        isCrashing = false;
        currentAnimation.setFrameRate(0);
    }

    /// <summary>
    /// Impacts from people never affect any kind. An elephant hit by a small, medium or large
    /// building, a skyscraper or a gas station explosive starts rampaging; any other impact
    /// destroys it, as it destroys every other kind.
    /// </summary>
    public override void takeHitImpact(HitInfo hitparams) {
        if (thisType.Equals(Type.Elephant) && !(hitparams.instigator is PersonObject)) {
            if (hitparams.instigator is BuildingObject && (hitparams.instigator.myType.Equals(BuildingObject.Type.SmallBuilding) || hitparams.instigator.myType.Equals(BuildingObject.Type.MedBuilding) || hitparams.instigator.myType.Equals(BuildingObject.Type.LargeBuilding) || hitparams.instigator.myType.Equals(BuildingObject.Type.Skyscraper)) ||
                hitparams.instigator is ExplosiveObject && hitparams.instigator.myType.Equals(ExplosiveObject.Type.GasStation)) {
                elephantRampage();
                return;
            }
            destroy();
            return;
        }
        if (!(hitparams.instigator is PersonObject)) {
            destroy();
        }
    }

    /// <summary>
    /// Water only sets the wet flag; the base handler is not called.
    /// </summary>
    public override void takeHitWater(HitInfo hitparams) {
        this.wet = true;
    }

    /// <summary>
    /// Stops the vehicle after the base destroy, then runs the kind's side effect: a gas truck
    /// explodes, a fire truck splashes, and an elephant is culled at once instead of waiting out
    /// disappearTime.
    /// </summary>
    public void destroy() {
        base.destroy();
        currVelocity = new Vector3();
        if (thisType.Equals(Type.GasTruck)) {
            explode();
            return;
        }
        if (thisType.Equals(Type.Firetruck)) {
            splash();
            return;
        }
        if (thisType.Equals(Type.Elephant)) {
            cull = true;
        }
    }

    /// <summary>
    /// Elephants are counted as elephants and every other kind as a vehicle, each credited with its
    /// kind's value constant.
    /// </summary>
    public override void updateScore(ScoreBoard score)
    {
        if (this.thisType == Type.Car) {
            score.vehicleDestroyed();
            score.destructionCaused(CAR_VALUE);
            return;
        }
        if (this.thisType == Type.GasTruck) {
            score.vehicleDestroyed();
            score.destructionCaused(GAS_TRUCK_VALUE);
            return;
        }
        if (this.thisType == Type.Helicopter) {
            score.vehicleDestroyed();
            score.destructionCaused(HELICOPTER_VALUE);
            return;
        }
        if (this.thisType == Type.Elephant) {
            score.elephantDestroyed();
            score.destructionCaused(ELEPHANT_VALUE);
            return;
        }
        if (this.thisType == Type.Firetruck) {
            score.vehicleDestroyed();
            score.destructionCaused(FIRE_TRUCK_VALUE);
            return;
        }
    }

    /// <summary>
    /// Hits everything within the cube-rooted blast radius (about 1.58) with a power-9 impact
    /// delayed by 250, then asks the level for an explosion effect at this position.
    /// </summary>
    public void explode() {
        HitInfo info = new HitInfo(HitType.Hit_Impact, 9, this);
        info.delay = 250;
        hitArea(info, this.explosionAffectArea);
        LevelBase.makeExplosion(this.position, 2, this.thisType);
    }

    /// <summary>
    /// Works like explode, but sends a power-1 water hit over the small splash radius (about 0.47)
    /// and asks the level for a splash effect.
    /// </summary>
    public void splash() {
        HitInfo info = new HitInfo(HitType.Hit_Water, 1, this);
        info.delay = 250;
        hitArea(info, this.splashAffectArea);
        LevelBase.makeSplash(this.position);
    }
}
