using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

/**
 * Our Base Environment. Should not really be instantiated I would think.
 */
public class LevelBase : EnvBase
{
    public const double DEF_END_GAME_WAIT = 5000;  //Default number of milliseconds after the game completion to wait before moving to the next screen
    private static int tutorial_width = 8000;    //The standard size of the tutorial level bounds
    public static int levelWidth = 3000;        //The size of the loaded level

    private int levelID;    //The ID of the loaded level

    protected HandOfThor hand;      //The Hand of Thor
    protected SpawnPoint handSpawn; //The only spawn point allowed for the Hand

    protected FollowerCamera m_camera;              //The main camera

    protected List<CollidableObject> m_objectList;  //The list of all spawned objects
    protected List<CollidableObject> m_additionList;   //The list of all objects to be added

    protected List<SpawnPoint> m_SPList;            //The location of all spawn points
    protected List<Lightning> m_lightningList;      //The list of all current lightning bolts
    protected List<Lightning> m_lightningAdditions; //The list of all lightning bolts to be added

    protected HUD m_hud;    //Player information gui

    protected ScoreBoard scores;    //Stores information on how well the player did

    protected double deadWait = 2000;   //How long after the player has lost before the game ends
    protected double deadSince;         //How long since the player has lost

    public bool gameEnded, restartEndWait; //Whether the game has ended and an end game screen is displayed and whether the wait before it must start again
    private double endGameWait;     //The time to wait
    public bool tutorial;           //Whether this is the tutorial level
    public bool freeplay;           //Whether the hand has controls of freeplay

    private int endCount;           //The amount to destruct

    protected double chirpWaitTime;//How long to wait before playing the chirp sound again

    //The amount left to destruct before the level ends
    public int destCount
    {
        get { return endCount; }
        set { endCount = value; }
    }

    //The Hand of Thor of this level
    public HandOfThor Hand
    {
        get { return hand; }
    }

    //The score board of this level
    public ScoreBoard Score
    {
        get { return scores; }
    }

    //The heads up display of this level
    public HUD mHUD
    {
        get { return m_hud; }
    }

    /// <summary>
    /// Counts every spawn point once to fix the level's totals, possible score and destruction
    /// count before anything is spawned.
    /// </summary>
    public LevelBase(Levels.List level)
    {
        // Stops whatever sound the previous screen left playing before this level starts.
        Game.getGame().getSoundManager().stopSound();
        levelID = (int)level;
        // Reset because the field is static and a tutorial level earlier in the session may have
        // widened it.
        levelWidth = 3000;
        m_objectList = new List<CollidableObject>();
        m_additionList = new List<CollidableObject>();
        m_lightningList = new List<Lightning>();
        m_lightningAdditions = new List<Lightning>();
        // Hand, scoring and end-of-level counts all come only from this list, so a level with no
        // HandOfThor spawn leaves hand null and the camera follows nothing.
        m_SPList = LoadSpawnList(level);
        scores = new ScoreBoard();
        foreach (SpawnPoint sp in m_SPList)
        {
            if (sp.getType() == ObjectFactory.TypeEnum.HandOfThor) // Check for hand
            {
                hand = (HandOfThor)sp.spawn();
                handSpawn = sp;
                // Static flag, so it must be cleared here or the chirp loop would stay silent
                // after a previous level started the music.
                HandOfThor.musicStarted = false;
                // First chirp plays after a random 0-1000 ms delay.
                chirpWaitTime = new Random().NextDouble() * 1000;
                hand.XSpeed = 4.0f;
                hand.ZSpeed = 4.0f;
            }
            //Control what all the objects give score and how much time toward the game ending they consume
            else if (sp.getType() == ObjectFactory.TypeEnum.GasStation)
            {
                scores.totalBuildings++;
                scores.possibleDestruction += ExplosiveObject.GAS_STATION_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.SmallBuilding)
            {
                scores.totalBuildings++;
                scores.possibleDestruction += BuildingObject.SMALL_BUILDING_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.MedBuilding)
            {
                scores.totalBuildings++;
                scores.possibleDestruction += BuildingObject.MED_BUILDING_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.LargeBuilding)
            {
                scores.totalBuildings++;
                scores.possibleDestruction += BuildingObject.LARGE_BUILDING_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.Skyscraper)
            {
                scores.totalBuildings++;
                scores.possibleDestruction += BuildingObject.SKY_SCRAPER_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.WaterTower)
            {
                scores.totalBuildings++;
                scores.possibleDestruction += WaterpropObject.WATERTOWER_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.Tower)
            {
                scores.totalBuildings++;
                scores.possibleDestruction += AbsorberObject.TOWER_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.Car)
            {
                scores.totalVehicles++;
                scores.possibleDestruction += VehicleObject.CAR_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.GasTruck)
            {
                scores.totalVehicles++;
                scores.possibleDestruction += VehicleObject.GAS_TRUCK_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.Helicopter)
            {
                scores.totalVehicles++;
                scores.possibleDestruction += VehicleObject.HELICOPTER_VALUE;

                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.FireTruck)
            {
                scores.totalVehicles++;
                scores.possibleDestruction += VehicleObject.FIRE_TRUCK_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.HumanLeft || sp.getType() == ObjectFactory.TypeEnum.Human)
            {
                scores.totalPeople++;
                scores.possibleDestruction += PersonObject.PERSON_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.Elephant)
            {
                scores.totalElephants++;
                scores.possibleDestruction += VehicleObject.ELEPHANT_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.GasTank)
            {
                // Gas tanks and hydrants count toward ending the level but not toward any
                // building, vehicle or people total.
                scores.possibleDestruction += ExplosiveObject.GAS_TANK_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.FireHydrant)
            {
                scores.possibleDestruction += WaterpropObject.HYDRANT_VALUE;
                endCount++;
            }
            else if (sp.getType() == ObjectFactory.TypeEnum.Transformer || sp.getType() == ObjectFactory.TypeEnum.Transformer2)
            {
                // Transformers only add light regeneration; they are not counted in endCount, so
                // the level can end with them standing.
                scores.possibleLightRegen += 4;
            }
        }

        if (handSpawn != null)
        {
            // Removed so the update loop never spawns a second hand from this point.
            m_SPList.Remove(handSpawn);
        }

        m_hud = new HUD();
        m_camera = new FollowerCamera(new Vector3(0, 0, 0), hand);

        gameEnded = false;
        restartEndWait = false;
        endGameWait = DEF_END_GAME_WAIT;
    }

    /**
     * An overloaded constructor in the event that we are on the tutorial level
     */
    public LevelBase(Levels.List level, bool tutorial)
        : this(level)
    {
        if (tutorial)
        {
            freeplay = true;
            this.tutorial = true;
            // Static, so every reader of levelWidth sees the tutorial width until another level's
            // constructor resets it.
            levelWidth = tutorial_width;
            Hand.RightMostX = tutorial_width;
            // Replaces the HUD built by the base constructor with the tutorial variant.
            m_hud = new HUD(this.tutorial);
            if (tutorial)
            {
                hand.XSpeed = 12.0f;
            }
            hand.ZSpeed = 8.0f;
        }
    }

    /**
     * Add a spawn point to this level
     */
    public static void addSpawnPoint(SpawnPoint sp)
    {
        ((LevelBase)Game.getGame().getEnvStack().currentEnv()).m_SPList.Add(sp);
    }

    /**
     * Add a object to this level
     */
    public static void addObject(CollidableObject co)
    {
        ((LevelBase)Game.getGame().getEnvStack().currentEnv()).m_additionList.Add(co);
    }

    /**
     * Add a lightning bolt to this level
     */
    public static void addLightning(Lightning bolt)
    {
        ((LevelBase)Game.getGame().getEnvStack().currentEnv()).m_lightningAdditions.Add(bolt);
    }

    /**
     * Make a electricity particle effect at the given position
     */
    public static void makeShock(Vector3 pos)
    {
        ParticleObject shocker = new ParticleObject(ParticleObject.Type.ElectricitySmall, pos);
        addObject(shocker);
    }

    /**
     * Make a water splash particle effect at the given position
     */
    public static void makeSplash(Vector3 pos)
    {
        ParticleObject wet = new ParticleObject(ParticleObject.Type.Water, pos);
        addObject(wet);
    }

    /**
     * Make a lightning bolt particle effect at the given position, sized by the strength of the bolt
     */
    public static void makeStrike(Vector3 pos, float strength)
    {
        ParticleObject flash;
        // Exact float match: only strengths of exactly 3 and 6 get the small and medium flash; any
        // other value, including 3.0001, gets the large one.
        if (strength.Equals(Lightning.lowStrength))
        {
            flash = new ParticleObject(ParticleObject.Type.StrikeSmall, pos + new Vector3(30F, 0, 0));
        }
        else if (strength.Equals(Lightning.mediumStrength))
        {
            flash = new ParticleObject(ParticleObject.Type.StrikeMed, pos + new Vector3(55F, 0, 0));
        }
        else
        {
            flash = new ParticleObject(ParticleObject.Type.StrikeLarge, pos + new Vector3(110F, 0, 0));
        }
        addObject(flash);
    }

    /**
     * Make a standard explosion particle effect at the given poosition
     */
    public static void makeExplosion(Vector3 pos)
    {
        // Size 1 plays the small explosion sound.
        makeExplosion(pos, 1, ExplosiveObject.Type.GasTank);
    }

    /**
     * Make a explosion which can be parameterized with a size level in which the size in conjunction with the type will define the explosion animation
     */
    public static void makeExplosion(Vector3 pos, int size, CollidableObject.Type type)
    {
        ParticleObject boom = new ParticleObject(ParticleObject.Type.Explosion, pos + new Vector3(26F, 0, 0));
        List<Frame> flareup;
        // Only gas stations get the larger six-frame animation; every other type keeps the default
        // explosion frames.
        if (type.Equals(ExplosiveObject.Type.GasStation))
        {
            flareup = new List<Frame>();
            flareup.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("explosionbig1"), new Rectangle(-100, 0, 540, 494), 0, new Vector2(280, 494)));
            flareup.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("explosionbig1"), new Rectangle(461, 0, 540, 494), 0, new Vector2(280, 494)));
            flareup.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("explosionbig1"), new Rectangle(1021, 0, 540, 494), 0, new Vector2(280, 494)));
            flareup.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("explosionbig2"), new Rectangle(0, 0, 560, 494), 0, new Vector2(280, 494)));
            flareup.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("explosionbig2"), new Rectangle(560, 0, 560, 494), 0, new Vector2(280, 494)));
            flareup.Add(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.PARTICLES).get("explosionbig2"), new Rectangle(1120, 0, 560, 494), 0, new Vector2(280, 494)));
            boom.AnimationFrames = flareup;
            boom.AnimationFramerate = 5;

        }

        addObject(boom);

        // Sizes other than 1 or 2 produce the visual with no sound.
        switch(size)
        {
            case 1: Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT).get("small_explosion").sound, .7f);
                break;
            case 2: Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT).get("big_explosion").sound, .7f);
                break;
        }
        

    }

    /**
     * Make a rubble particle effect at the specified position
     */
    public static void makeRubble(Vector3 pos)
    {
        ParticleObject rubble = new ParticleObject(ParticleObject.Type.Rubble, pos);
        addObject(rubble);
    }

    /**
     * Make a dollar sing, used to signal money gain by the player
     */
    public static void makeDollar(Vector3 pos)
    {
        ParticleObject dollar = new ParticleObject(ParticleObject.Type.DollarSign, pos + new Vector3(10, -50, 0));
        addObject(dollar);
    }

    /**
     * Make a negative dollar sign, used to signal money loss by the player
     */
    public static void makeNegativeDollar(Vector3 pos)
    {
        ParticleObject dollar = new ParticleObject(ParticleObject.Type.DollarSign, pos + new Vector3(10, -50, 0));
        dollar.negativeDollar = true;
        addObject(dollar);
    }

    /**
     * Make a lightning bolt particle effect to hover above the specified positiom
     */
    public static void makeBolt(Vector3 pos)
    {
        ParticleObject bolt = new ParticleObject(ParticleObject.Type.LightningSymbol, pos + new Vector3(13, -50, 0));
        addObject(bolt);
    }

    /**
     * Return the current heads up diplay
     */
    public HUD getHUD()
    {
        return m_hud;
    }

    /**
     * Check whether the given object collides with any other objects in the level
     */
    public static List<CollidableObject> collidesWith(CollidableObject co)
    {
        return collidesWith(co.collisionMin, co.collisionMax, co);
    }

    /**
     * Check whether something defined by the given bounding box collides with any other objects in the level
     */
    public static List<CollidableObject> collidesWith(Vector3 topLeftFront, Vector3 bottomRightBack, CollidableObject co)
    {
        LevelBase current = (LevelBase)Game.getGame().getEnvStack().currentEnv();
        List<CollidableObject> collisions = new List<CollidableObject>();
        foreach (CollidableObject tc in current.m_objectList)
        {
            // Destroyed trees, large buildings and gas stations are skipped, so rubble left behind
            // never blocks or takes further hits.
            if ((tc is AbsorberObject) && tc.myType.Equals(AbsorberObject.Type.Tree) && ((DestructableObject)tc).isDestroyed)
            {
                continue;
            }
            else if ((tc is BuildingObject) && (tc.myType.Equals(BuildingObject.Type.SmallBuilding) || tc.myType.Equals(BuildingObject.Type.MedBuilding) || tc.myType.Equals(BuildingObject.Type.LargeBuilding) || tc.myType.Equals(BuildingObject.Type.Skyscraper)) && ((DestructableObject)tc).isDestroyed)
            {
                continue;
            }
            else if ((tc is ExplosiveObject) && tc.myType.Equals(ExplosiveObject.Type.GasStation) && ((DestructableObject)tc).isDestroyed)
            {
                continue;
            }
            else if (tc != co && !(tc is TriggerObject) && !(tc.collisionMax.X < topLeftFront.X || tc.collisionMin.X > bottomRightBack.X)
                && !(tc.collisionMax.Y < topLeftFront.Y || tc.collisionMin.Y > bottomRightBack.Y)
                && !(tc.collisionMax.Z < topLeftFront.Z || tc.collisionMin.Z > bottomRightBack.Z))
            {
                collisions.Add(tc);
            }

        }
        return collisions;
    }

    /**
     * Check whether a given object contains any other objects in the scene and return a collection of all of those objects
     */
    public static List<CollidableObject> contains(CollidableObject co)
    {
        Vector3 topLeftFront = co.collisionMin;
        Vector3 bottomRightBack = co.collisionMax;
        LevelBase current = (LevelBase)Game.getGame().getEnvStack().currentEnv();
        List<CollidableObject> collisions = new List<CollidableObject>();
        foreach (CollidableObject tc in current.m_objectList)
        {
            // X and Z must lie strictly inside, but on Y only the top needs to reach the box's
            // minimum, so anything at or above it within the footprint counts.
            if (tc != co 
                && tc.collisionMin.X > topLeftFront.X && tc.collisionMax.X < bottomRightBack.X
                && tc.collisionMax.Y >= topLeftFront.Y
                && tc.collisionMin.Z > topLeftFront.Z && tc.collisionMax.Z < bottomRightBack.Z)
            {    
                collisions.Add(tc);
            }
        }
        return collisions;
    }

    /**
     * Check whether the given object is contained by any other objects in the scene and return a collection of all of those objects
     */
    public static List<CollidableObject> containedBy(CollidableObject co)
    {
        Vector3 topLeftFront = co.collisionMin;
        Vector3 bottomRightBack = co.collisionMax;
        LevelBase current = (LevelBase)Game.getGame().getEnvStack().currentEnv();
        List<CollidableObject> collisions = new List<CollidableObject>();
        foreach (CollidableObject tc in current.m_objectList)
        {
            // The mirror of contains: the given object must lie strictly within the other's X and
            // Z extent and reach its minimum Y.
            if (tc != co
                && topLeftFront.X > tc.collisionMin.X && bottomRightBack.X < tc.collisionMax.X
                && bottomRightBack.Y >= tc.collisionMin.Y
                && topLeftFront.Z > tc.collisionMin.Z && bottomRightBack.Z < tc.collisionMax.Z)
            {
                collisions.Add(tc);
            }
        }
        return collisions;
    }

    /**
     * Return a list of all positions of the objects derived exclusively from a spawn point.
     */
    public List<Vector3> getPositionsFor(ObjectFactory.TypeEnum type)
    {
        List<Vector3> ret = new List<Vector3>();
        // Positions of spawn points that are still waiting are included along with objects already
        // spawned, so a type is reported even before it appears.
        foreach (SpawnPoint sp in m_SPList)
        {
            if (sp.isActive() && sp.getType() == type)
            {
                ret.Add(sp.getPosition());
            }
        }

        foreach (CollidableObject co in m_objectList)
        {
            if (co.myType.myType == type)
            {
                ret.Add(co.position);
            }
        }
        return ret;
    }

    /**
     * Check whether the player has done enough to go on to the next level
     */
    public bool unlockedNextStage()
    {
        // Needs 80% of the possible score; with 1000 possible, 800 unlocks the next level.
        return (Score.getScore() >= Score.possibleDestruction * 0.8);
    }

    /**
     * Update the logic associated with this scene
     */
    public override void update(double dt)
    {
        //Check the status of the player to determine whether game over has occured or the level was completed
        if (endCount <= 0 && !tutorial)
        {
            gameEnded = true;
            restartEndWait = false;
            // Drops endCount to -1 once so the wait is reset only on the first frame, not every
            // frame after.
            if (endCount == 0)
            {
                endGameWait = DEF_END_GAME_WAIT;
                endCount--;
            }
        }

        //If the end is not complete and it's time to end, progress to the next level or main menu as determined by whether the player is still unlocking levels or not
        if (gameEnded && endGameWait < 0 && !tutorial)
        {
            //Check if a user exits results screen. If the next level is unlocked then increment to the next level
            if (InputManager.getSingleton().getJustPressedControlState(InputManager.SHOOT_BUTTON) ||
                InputManager.getSingleton().getJustPressedControlState(InputManager.A_BUTTON))
            {
                gameEnded = false;
                // Saves only when the player has just cleared their furthest unlocked level, and
                // only up to level ID 3.
                if (this.unlockedNextStage() && levelID + 1 < 4 && levelID == Levels.unlockedLevel && !Guide.IsTrialMode)
                {
                    SaveUnlockedLevel(levelID + 1);
                }
                if (Guide.IsTrialMode)
                {
                    Game.getGame().Unlock = true;
                }
                // Pops every environment, including this level, and fades back to the menu.
                Game.getGame().getEnvStack().popAll(new FadeOutEnv(new MenuBase(), 1000));
            }
        }
        else if (gameEnded)
        {
            //update
            if (restartEndWait)
            {
                restartEndWait = false;
                endGameWait = DEF_END_GAME_WAIT;
            }
            else
            {
                endGameWait -= dt;
            }
        }

        //Spawn new objects who have waited their wait time
        foreach (SpawnPoint sp in m_SPList)
        {
            // Active points spawn every frame they stay active; the spawn point is expected to
            // deactivate itself after spawning.
            if (sp.isActive())
            {
                CollidableObject co = sp.spawn();
                m_objectList.Add(co);
                // Tutorial objects are frozen in place so the player can practise on still
                // targets.
                if (co is DynamicObject && tutorial)
                {
                    ((DynamicObject)co).stopMovement();
                }
            }
        }

        // Input is polled here, so the end-screen check above reads the previous frame's state.
        InputManager.getSingleton().update();
        if (InputManager.getSingleton().getJustPressedControlState(InputManager.PAUSE_BUTTON))
        {
            //PAUSE!
            m_parentStack.push(new PauseEnv(levelID, tutorial));
        }

        //update stuff
        if (hand != null)
        {
            hand.update(dt);
            hand.updateTarget(m_objectList);
        }

        //Update each lightning bolt
        List<Lightning> finishedBolts = new List<Lightning>();
        // Bolts queued during the last frame join now, so a bolt added mid-iteration does not
        // break the loop.
        foreach (Lightning l in m_lightningAdditions)
        {
            m_lightningList.Add(l);
        }
        m_lightningAdditions.Clear();
        foreach (Lightning l in m_lightningList)
        {
            // A bolt strikes once on its first frame, then only animates until finished.
            if (!l.cast)
            {
                l.strike(m_objectList);
            }
            else
            {
                l.update(dt);
            }
            if (l.isFinished())
            {
                finishedBolts.Add(l);
            }
        }
        // Removal is deferred because List cannot be changed inside its own foreach.
        foreach (Lightning l in finishedBolts)
        {
            m_lightningList.Remove(l);
        }

        //Update each object
        List<CollidableObject> cullables = new List<CollidableObject>();
        foreach (CollidableObject co in m_objectList)
        {
            co.update(dt);
            //Remove things unnessesary
            if (co.isCullable)
            {
                cullables.Add(co);
            }
        }

        foreach (CollidableObject co in cullables)
        {
            m_objectList.Remove(co);
        }

        // Merged after all updates so particles and spawns created this frame first update next
        // frame.
        foreach (CollidableObject co in m_additionList)
        {
            m_objectList.Add(co);
        }
        m_additionList.Clear();

        m_camera.update(dt);
        m_hud.update(dt);

        //Play bird chirp
        if (!HandOfThor.musicStarted)
        {
            // After the first chirp, later chirps come every 1000-2000 ms until the music starts.
            if (chirpWaitTime <= 0)
            {
                chirpWaitTime = new Random().NextDouble() * 1000 + 1000;
                Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT).get("bird_chirp").sound, 1f);
            }
            else
            {
                chirpWaitTime -= dt;
            }
        }       
    }

    /**
     * Draw all the current objects in the field
     */
    public override void render()
    {
        //DRAW STUFF NAO
        foreach (CollidableObject co in m_objectList)
        {
            co.draw();
        }
        if (hand != null)
        {
            hand.draw();
        }
        // Uncast bolts have not struck yet and are not drawn.
        foreach (Lightning l in m_lightningList)
        {
            if (l.cast)
            {
                l.draw();
            }
        }
        // The score board replaces the HUD only after the end wait has run out.
        if ((gameEnded || endCount <= 0) && endGameWait < 0 && !tutorial)
        {
            //end game?
            scores.draw();
        }
        else
        {
            m_hud.render();
        }
    }
}
