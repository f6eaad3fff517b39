/*
 * Holds every texture and sound path the game uses, grouped first by a category enum and then by a
 * string name, and later fills in the loaded content. The constructor creates both dictionaries
 * and registers an empty collection for each audio category and for every visual category except
 * HAZARD. It then adds Asset and AudioAsset entries that carry only a content path. Nothing is
 * read from disk until a caller passes a ContentManager to loadAssetImagesFromDisk and
 * loadSoundAndMusic, which walk every collection and store a Texture2D or SoundEffect on each
 * entry. Lookups through get, getAssets, the indexer and getAudio read the dictionaries directly
 * and throw for an unregistered category.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

public class AssetLibrary {
    /// <summary>
    /// Public, so code elsewhere can also change it with the dictionary's indexer setter, which
    /// overwrites an existing category instead of throwing the way addAssetCollection does.
    /// </summary>
    public Dictionary<assetType, AssetCollection> assetCollections;
    /// <summary>
    /// Same shape for audio, keyed by audioType; all three audio categories are filled during
    /// construction.
    /// </summary>
    public Dictionary<audioType, AudioAssetCollection> audioAssetCollections;

    /// <summary>
    /// These values are used only as dictionary keys, so their numeric order has no effect on
    /// lookups. HAZARD is the one value propagateCollections does not register, so fetching it
    /// throws KeyNotFoundException unless a collection is first added for it.
    /// </summary>
    public enum assetType{
        PEOPLE,
        ANIMALS,
        BUILDINGS,
        WATER_PROPS,
        ENVIRONMENT,
        GUI,
        HAND,
        TARGETING,
        PARTICLES,
        STREET,
        DEBRIS,
        TEST,
        MENU,
        OUTLINE,
        ARROW,
        VEHICLES,
        STATIC_WORLD_OBJECTS,
        HAZARD,
        FINAL_LEVEL,
        TARGET,
        LIGHTNING
    }

    /// <summary>
    /// Each of these three values gets a collection in propagateCollections, so getAudio succeeds
    /// for any of them after construction.
    /// </summary>
    public enum audioType
    {
        MENU_MUSIC,
        GAME_MUSIC,
        SOUND_EFFECT
    }

    /// <summary>
    /// After the constructor returns, every path is registered but no texture or sound is loaded;
    /// the two load methods must run before any entry's spriteSheet or sound is used.
    /// </summary>
    public AssetLibrary(){
        init();
    }

    /// <summary>
    /// initializes the dictoinaries
    /// </summary>
    private void init()
    {
        // The dictionaries must exist before propagateCollections calls Add on them.
        // propagateCollections must in turn run before propagateAssets, whose
        // assetCollections[...] reads throw KeyNotFoundException for any category not yet
        // registered.
        assetCollections = new Dictionary<assetType, AssetCollection>();
        audioAssetCollections = new Dictionary<audioType, AudioAssetCollection>();
        propagateCollections();
        propagateAssets();
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException when the category already has a collection, so after
    /// construction this succeeds only for HAZARD; it never replaces an existing collection.
    /// </summary>
    public void addAssetCollection(assetType collectionName, AssetCollection assetCollection){
        assetCollections.Add(collectionName, assetCollection);
    }

    /// <summary>
    /// Uses the dictionary indexer, so an unregistered category, such as HAZARD right after
    /// construction, throws KeyNotFoundException rather than returning null.
    /// </summary>
    public AssetCollection get(assetType collectionName){
        return assetCollections[collectionName];
    }

    /// <summary>
    /// Forwards to get, so it gives the same result and throws the same exceptions.
    /// </summary>
    public AssetCollection getAssets(assetType collectionName)
    {
        return get(collectionName);
    }

    /// <summary>
    /// Read-only indexer over get, letting callers write library[assetType.GUI]; with no setter,
    /// collections cannot be swapped through it.
    /// </summary>
    public AssetCollection this[assetType collectionName]
    {
        get { return get(collectionName); }
    }

    /// <summary>
    /// Like addAssetCollection, throws ArgumentException for an audio category already present,
    /// which after construction is each of the three.
    /// </summary>
    public void addAudioAssetCollection(audioType collectionName, AudioAssetCollection assetCollection)
    {
        audioAssetCollections.Add(collectionName, assetCollection);
    }

    /// <summary>
    /// Throws KeyNotFoundException only for a value outside the three registered ones, such as an
    /// integer cast to audioType.
    /// </summary>
    public AudioAssetCollection getAudio(audioType collectionName)
    {
        return audioAssetCollections[collectionName];
    }

    /// <summary>
    /// Public, but a second call throws ArgumentException on the first Add because GUI is already
    /// registered. The order of these calls has no effect on lookups.
    /// </summary>
    public void propagateCollections(){
        addAssetCollection(assetType.GUI,new AssetCollection());
        addAssetCollection(assetType.STATIC_WORLD_OBJECTS, new AssetCollection());
        addAssetCollection(assetType.MENU, new AssetCollection());
        addAssetCollection(assetType.ARROW, new AssetCollection());
        addAssetCollection(assetType.OUTLINE, new AssetCollection());
        addAssetCollection(assetType.DEBRIS, new AssetCollection());
        addAssetCollection(assetType.STREET, new AssetCollection());
        addAssetCollection(assetType.PEOPLE, new AssetCollection());
        addAssetCollection(assetType.ANIMALS, new AssetCollection());
        addAssetCollection(assetType.HAND, new AssetCollection());
        addAssetCollection(assetType.TARGETING, new AssetCollection());
        addAssetCollection(assetType.BUILDINGS, new AssetCollection());
        addAssetCollection(assetType.WATER_PROPS, new AssetCollection());
        addAssetCollection(assetType.VEHICLES, new AssetCollection());
        addAssetCollection(assetType.TEST, new AssetCollection());
        addAssetCollection(assetType.ENVIRONMENT, new AssetCollection());
        addAssetCollection(assetType.PARTICLES, new AssetCollection());
        addAssetCollection(assetType.FINAL_LEVEL, new AssetCollection());
        addAssetCollection(assetType.TARGET, new AssetCollection());
        // Every category propagateAssets writes into is registered above, which is why its first
        // write, into TARGET, can index the dictionary directly.
        addAssetCollection(assetType.LIGHTNING, new AssetCollection());

        addAudioAssetCollection(audioType.MENU_MUSIC, new AudioAssetCollection());
        addAudioAssetCollection(audioType.GAME_MUSIC, new AudioAssetCollection());
        addAudioAssetCollection(audioType.SOUND_EFFECT, new AudioAssetCollection());
    }

    /// <summary>
    /// Only records content names, which are ContentManager asset names relative to its root and
    /// given without file extension; the two load methods read them later. Several names share one
    /// content path. Each gets its own Asset object, and ContentManager caches by asset name, so
    /// those objects end up holding the same loaded texture.
    /// </summary>
    public void propagateAssets(){
        //The Targeting
        assetCollections[assetType.TARGET].addAsset("Target", new Asset("graphics/Target"));

        //LIGHTNING
        assetCollections[assetType.LIGHTNING].addAsset("LightningSmall", new Asset("graphics/bolt_small"));
        assetCollections[assetType.LIGHTNING].addAsset("LightningMedium", new Asset("graphics/bolt_medium"));
        assetCollections[assetType.LIGHTNING].addAsset("LightningLarge", new Asset("graphics/bolt_large"));

        // MENU Assets
        assetCollections[assetType.MENU].addAsset("startScreenGUI", new Asset("graphics/guiStartScreen"));  // was .png
        // The five arm entries are separate selection images numbered 1 to 5, each loaded as its
        // own texture and looked up by these exact names.
        assetCollections[assetType.MENU].addAsset("mainMenuGUI", new Asset("graphics/guiMainMenu"));  // was .png
        assetCollections[assetType.MENU].addAsset("mainMenuGUIArm1", new Asset("graphics/guiMainMenuSelection1"));  // was .png
        assetCollections[assetType.MENU].addAsset("mainMenuGUIArm2", new Asset("graphics/guiMainMenuSelection2"));  // was .png
        assetCollections[assetType.MENU].addAsset("mainMenuGUIArm3", new Asset("graphics/guiMainMenuSelection3"));  // was .png
        assetCollections[assetType.MENU].addAsset("mainMenuGUIArm4", new Asset("graphics/guiMainMenuSelection4"));  // was .png
        assetCollections[assetType.MENU].addAsset("mainMenuGUIArm5", new Asset("graphics/guiMainMenuSelection5"));  // was .png
        assetCollections[assetType.MENU].addAsset("levelMenuGUI", new Asset("graphics/guiLevelMenu"));  // was .png
        assetCollections[assetType.MENU].addAsset("levelMenuGUILocked", new Asset("graphics/guiLevelLocked"));  // was .png
        assetCollections[assetType.MENU].addAsset("instructionsMenu1", new Asset("graphics/guiInstructions1"));  // was .png
        assetCollections[assetType.MENU].addAsset("instructionsMenu2", new Asset("graphics/guiInstructions2"));  // was .png
        assetCollections[assetType.MENU].addAsset("instructionsMenu3", new Asset("graphics/guiInstructions3"));  // was .png
        assetCollections[assetType.MENU].addAsset("creditsMenu", new Asset("graphics/guiCredits"));  // was .png
        assetCollections[assetType.MENU].addAsset("unlockScreenGUI", new Asset("graphics/unlock_screen")); //was .png
        assetCollections[assetType.MENU].addAsset("warningControllerMissing", new Asset("graphics/warningControllerMissing"));

        // OUTLINE - used to accentuate selected objects
        assetCollections[assetType.OUTLINE].addAsset("outline", new Asset("graphics/outline")); // was .png

        // ENVIRONMENT ASSETS
        assetCollections[assetType.ENVIRONMENT].addAsset("shadow", new Asset("graphics/shadow"));  // was .png

        // GUI ASSETS
        assetCollections[assetType.GUI].addAsset("powerBarMeterBG", new Asset("graphics/charge-background")); // was .png
        // The four fill images run from powerBarMeter1 to powerBarMeter4 as white, yellow, orange
        // and red, drawn against powerBarMeterBG.
        assetCollections[assetType.GUI].addAsset("powerBarMeter1", new Asset("graphics/charge-white")); // was .png
        assetCollections[assetType.GUI].addAsset("powerBarMeter2", new Asset("graphics/charge-yellow")); // was .png
        assetCollections[assetType.GUI].addAsset("powerBarMeter3", new Asset("graphics/charge-orange")); // was .png
        assetCollections[assetType.GUI].addAsset("powerBarMeter4", new Asset("graphics/charge-red")); // was .png
        assetCollections[assetType.GUI].addAsset("lightningsymbol",new Asset("graphics/lightning"));  // was .png
        assetCollections[assetType.GUI].addAsset("dollarsymbol", new Asset("graphics/money"));  // was .png
        assetCollections[assetType.GUI].addAsset("semiTransparentPixel", new Asset("graphics/semiTransparentPixel"));

        //Pause Menu
        assetCollections[assetType.GUI].addAsset("pauseMenu", new Asset("graphics/guiPauseMenu")); // was .png
        assetCollections[assetType.GUI].addAsset("pauseMenuArrow", new Asset("graphics/guiPauseMenuSelection")); // was .png

        // HAND ASSETS
        assetCollections[assetType.HAND].addAsset("handclenched",new Asset("graphics/fist"));  // was .png
        assetCollections[assetType.HAND].addAsset("handshooting", new Asset("graphics/point"));  // was .png
        assetCollections[assetType.HAND].addAsset("handvictory", new Asset("graphics/victory")); // was .png

        //  PEOPLE ASSETS
        assetCollections[assetType.PEOPLE].addAsset("humanwalking", new Asset("graphics/person_walk_cycle"));
        assetCollections[assetType.PEOPLE].addAsset("humanrunning", new Asset("graphics/person_run"));  // was .png
        assetCollections[assetType.PEOPLE].addAsset("humanpopping", new Asset("graphics/person_die"));  // was .png
        assetCollections[assetType.PEOPLE].addAsset("humandying", new Asset("graphics/person_pop"));  // was .png
        assetCollections[assetType.PEOPLE].addAsset("popewalking", new Asset("graphics/popeWalk"));  // was .png
        assetCollections[assetType.PEOPLE].addAsset("popepopping", new Asset("graphics/popeDie"));  // was .png
        assetCollections[assetType.PEOPLE].addAsset("popedying", new Asset("graphics/popeExplode"));  // was .png

        //  ANIMAL ASSETS
        assetCollections[assetType.ANIMALS].addAsset("elephantwalking", new Asset("graphics/Elephant"));
        // All three elephant state names point at graphics/Elephant, so walking, running and dying
        // resolve to the same loaded texture.
        assetCollections[assetType.ANIMALS].addAsset("elephantrunning", new Asset("graphics/Elephant"));
        assetCollections[assetType.ANIMALS].addAsset("elephantdying", new Asset("graphics/Elephant"));

        // BUILDINGS
        assetCollections[assetType.BUILDINGS].addAsset("smallbuilding", new Asset("graphics/small-building"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("smallbuildingdamaged", new Asset("graphics/small-building-damaged"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("smallbuildingdestroyed", new Asset("graphics/small-building-destroyed"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("medbuilding", new Asset("graphics/medium-building"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("medbuildingdamaged", new Asset("graphics/medium-building-damaged"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("medbuildingdestroyed", new Asset("graphics/medium-building-destroyed"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("largebuilding", new Asset("graphics/large-building"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("largebuildingdamaged", new Asset("graphics/large-building-damaged"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("largebuildingdestroyed", new Asset("graphics/large-building-destroyed"));  // was .png
        // The skyscraper has four states (normal, damaged, severelydamaged, destroyed), while the
        // small, medium and large buildings above have three each.
        assetCollections[assetType.BUILDINGS].addAsset("skyscraper", new Asset("graphics/skyscraper"));
        assetCollections[assetType.BUILDINGS].addAsset("skyscraperdamaged", new Asset("graphics/skyscraper-damaged-1"));
        assetCollections[assetType.BUILDINGS].addAsset("skyscraperseverelydamaged", new Asset("graphics/skyscraper-damaged-2"));
        assetCollections[assetType.BUILDINGS].addAsset("skyscraperdestroyed", new Asset("graphics/scyscraper-destroyed"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("powerlines", new Asset("graphics/line1"));  // was .png
        // The destroyed power line entries reuse the intact line images line1 to line4, so a
        // destroyed name yields the same texture as its intact one.
        assetCollections[assetType.BUILDINGS].addAsset("powerlinesdestroyed", new Asset("graphics/line1"));
        assetCollections[assetType.BUILDINGS].addAsset("powerlines2", new Asset("graphics/line2"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("powerlinesdestroyed2", new Asset("graphics/line2"));
        assetCollections[assetType.BUILDINGS].addAsset("powerlines3", new Asset("graphics/line3"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("powerlinesdestroyed3", new Asset("graphics/line3"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("powerlines4", new Asset("graphics/line4"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("powerlinesdestroyed4", new Asset("graphics/line4"));
        assetCollections[assetType.BUILDINGS].addAsset("transformer", new Asset("graphics/transformer"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("transformerdestroyed", new Asset("graphics/burnt-transformer"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("transformer2", new Asset("graphics/transformer2"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("transformerdestroyed2", new Asset("graphics/burnt-transformer2"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("tree", new Asset("graphics/tree-2-normal"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("treedestroyed", new Asset("graphics/tree-2-damaged"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("lightningrod", new Asset("graphics/lightning-rod"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("lightningroddestroyed", new Asset("graphics/lightning-rod-destroyed"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("radiotower", new Asset("graphics/radio-tower-normal"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("radiotowerdamaged", new Asset("graphics/radio-tower-damaged"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("radiotowerdestroyed", new Asset("graphics/radio-tower-destroyed"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("gastank", new Asset("graphics/gas-tank"));  // was .png
        // gastankdestroyed likewise reuses gas-tank, so both names give one texture.
        assetCollections[assetType.BUILDINGS].addAsset("gastankdestroyed", new Asset("graphics/gas-tank"));
        assetCollections[assetType.BUILDINGS].addAsset("gasstation", new Asset("graphics/gas-station-regular"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("gasstationdamaged", new Asset("graphics/gas-station-damaged"));  // was .png
        assetCollections[assetType.BUILDINGS].addAsset("gasstationdestroyed", new Asset("graphics/gas-station-destroyed"));  // was .png

        // WATER OBJECTS
        assetCollections[assetType.WATER_PROPS].addAsset("firehydrant", new Asset("graphics/FireHydrant"));  // was .png
        // Content names containing spaces, like this one, are passed to Load verbatim, so they
        // must match the built asset names character for character.
        assetCollections[assetType.WATER_PROPS].addAsset("firehydrantdestroyed", new Asset("graphics/Fire Hydrant-damaged"));  // was .png
        assetCollections[assetType.WATER_PROPS].addAsset("watertower", new Asset("graphics/Water Tower"));  // was .png
        assetCollections[assetType.WATER_PROPS].addAsset("watertowerdamaged", new Asset("graphics/WaterTowerSpritesDamaged"));  // was .png
        assetCollections[assetType.WATER_PROPS].addAsset("watertowerdestroyed", new Asset("graphics/Water Tower-destroyed")); // was .png

        // VEHICLES
        assetCollections[assetType.VEHICLES].addAsset("car", new Asset("graphics/CarSprites"));  // was .png
        assetCollections[assetType.VEHICLES].addAsset("damagedcar", new Asset("graphics/Car-Damaged"));
        assetCollections[assetType.VEHICLES].addAsset("gastruck", new Asset("graphics/GasTruckSprites"));  // was .png
        // The intact gas truck loads GasTruckSprites, while its destroyed entry loads the separate
        // GasTruck image.
        assetCollections[assetType.VEHICLES].addAsset("gastruckdestroyed", new Asset("graphics/GasTruck"));  // was .png
        assetCollections[assetType.VEHICLES].addAsset("helicopter", new Asset("graphics/HelicopterSprites"));  // was .png
        assetCollections[assetType.VEHICLES].addAsset("helicopterdamaged", new Asset("graphics/HelicopterDamagedSprites"));  // was .png
        assetCollections[assetType.VEHICLES].addAsset("helicopterdestroyed", new Asset("graphics/Helicopter-destroyed"));  // was .png
        assetCollections[assetType.VEHICLES].addAsset("firetruck", new Asset("graphics/FireTruck"));  // was .png
        assetCollections[assetType.VEHICLES].addAsset("firetruckdestroyed", new Asset("graphics/FireTruck-destroyed"));  // was .png

        //STATIC BACKGROUND OBJECTS
        assetCollections[assetType.STATIC_WORLD_OBJECTS].addAsset("frontcloud", new Asset("graphics/cloud6")); // was .png
        assetCollections[assetType.STATIC_WORLD_OBJECTS].addAsset("backcloud", new Asset("graphics/cloud3")); // was .png
        assetCollections[assetType.STATIC_WORLD_OBJECTS].addAsset("sky", new Asset("graphics/sunset-painted")); // was .png
        assetCollections[assetType.STATIC_WORLD_OBJECTS].addAsset("hills1", new Asset("graphics/sunset-hills1")); // was .png
        assetCollections[assetType.STATIC_WORLD_OBJECTS].addAsset("hills2", new Asset("graphics/sunset-hills2")); // was .png
        assetCollections[assetType.STATIC_WORLD_OBJECTS].addAsset("street", new Asset("graphics/street")); // was .png
        assetCollections[assetType.STATIC_WORLD_OBJECTS].addAsset("tutorial1-1", new Asset("graphics/tutorial_signs1-1")); // was .png
        assetCollections[assetType.STATIC_WORLD_OBJECTS].addAsset("tutorial1-2", new Asset("graphics/tutorial_signs1-2")); // was .png
        assetCollections[assetType.STATIC_WORLD_OBJECTS].addAsset("tutorial2", new Asset("graphics/tutorial_signs2")); // was .png
        assetCollections[assetType.STATIC_WORLD_OBJECTS].addAsset("tutorial3-1", new Asset("graphics/tutorial_signs3-1")); // was .png
        assetCollections[assetType.STATIC_WORLD_OBJECTS].addAsset("tutorial3-2", new Asset("graphics/tutorial_signs3-2")); // was .png


        // PARTICLE SYSTEMS
        assetCollections[assetType.PARTICLES].addAsset("fire",new Asset("graphics/bench"));
        // fire and smoke both load graphics/bench, so they share one cached texture.
        assetCollections[assetType.PARTICLES].addAsset("smoke", new Asset("graphics/bench"));
        assetCollections[assetType.PARTICLES].addAsset("explosion", new Asset("graphics/explosion"));
        assetCollections[assetType.PARTICLES].addAsset("explosionbig1", new Asset("graphics/explosionBig1"));
        assetCollections[assetType.PARTICLES].addAsset("explosionbig2", new Asset("graphics/explosionBig2"));
        // bolt_large and bolt_medium are already registered under LIGHTNING. These are new Asset
        // objects for the same paths, and ContentManager's cache hands one shared Texture2D to
        // both. electricitysmall uses spark rather than bolt_small.
        assetCollections[assetType.PARTICLES].addAsset("electricitybig", new Asset("graphics/bolt_large"));
        assetCollections[assetType.PARTICLES].addAsset("electricitymed", new Asset("graphics/bolt_medium"));
        assetCollections[assetType.PARTICLES].addAsset("electricitysmall", new Asset("graphics/spark"));
        assetCollections[assetType.PARTICLES].addAsset("rubble", new Asset("graphics/rubbleAnim"));
        assetCollections[assetType.PARTICLES].addAsset("water", new Asset("graphics/splash"));     // was .png
        assetCollections[assetType.PARTICLES].addAsset("strikesmall", new Asset("graphics/blastSmall"));
        assetCollections[assetType.PARTICLES].addAsset("strikemed", new Asset("graphics/blast_medium"));
        assetCollections[assetType.PARTICLES].addAsset("strikelarge", new Asset("graphics/blastLarge"));
        assetCollections[assetType.PARTICLES].addAsset("waterdrop1", new Asset("graphics/waterAnimSpriteSheet1"));
        assetCollections[assetType.PARTICLES].addAsset("waterdrop2", new Asset("graphics/waterAnimSpriteSheet2"));
        assetCollections[assetType.PARTICLES].addAsset("smallcloud", new Asset("graphics/small-cloud"));   // was .png

        // FINAL LEVEL
        assetCollections[assetType.FINAL_LEVEL].addAsset("robotBody", new Asset("graphics/robotBody"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("robotLeftArm", new Asset("graphics/robotLeftArm"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("robotRightArm", new Asset("graphics/robotRightArm"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("steveBody", new Asset("graphics/steveBody"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("steveInnerArm", new Asset("graphics/steveInnerArm"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("steveOuterArm", new Asset("graphics/steveOuterArm"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("finalLevelBackground", new Asset("graphics/finalLevelBackground"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("finalLevelForeground", new Asset("graphics/finalLevelForeground"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("finalLevelPowerBarFrame", new Asset("graphics/finalLevelPowerBarFrame"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("finalLevelPowerBarBG", new Asset("graphics/finalLevelPowerBarBG"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("finalLevelPowerBar1", new Asset("graphics/finalLevelPowerBar1"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("finalLevelPowerBar2", new Asset("graphics/finalLevelPowerBar2"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("finalLevelFightText", new Asset("graphics/finalLevelFightText"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("finalLevelWinText", new Asset("graphics/finalLevelWinText"));
        assetCollections[assetType.FINAL_LEVEL].addAsset("finalLevelLoseText", new Asset("graphics/finalLevelLoseText"));

        //MUSIC
        audioAssetCollections[audioType.MENU_MUSIC].addAsset("mainMenuMusic", new AudioAsset("audio/TranquilityBeforeTheStorm"));
        audioAssetCollections[audioType.GAME_MUSIC].addAsset("gameMusic", new AudioAsset("audio/WrathOfGod"));

        //SOUND_EFFECT
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("bird_chirp", new AudioAsset("audio/bird_chirp"));
        // As with the textures, paths with spaces go to Load unchanged and must match the built
        // audio names exactly.
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("weak_charge", new AudioAsset("audio/Weak Charge"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("medium_charge", new AudioAsset("audio/Medium Charge"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("strong_charge", new AudioAsset("audio/Strong Charge"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("collapse", new AudioAsset("audio/Collapse"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("crack", new AudioAsset("audio/Crack"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("menu_select", new AudioAsset("audio/Menu Select"));
        // bad_menu_select reuses the bird_chirp file, so both names play the same cached
        // SoundEffect.
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("bad_menu_select", new AudioAsset("audio/bird_chirp"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("scream", new AudioAsset("audio/Scream"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("pope_bell", new AudioAsset("audio/Pope Bell"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("small_explosion", new AudioAsset("audio/Small Explosion"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("big_explosion", new AudioAsset("audio/Big Explosion"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("robot_start", new AudioAsset("audio/robot_start"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("final_game_bell", new AudioAsset("audio/final_game_bell"));
        // punch1 to punch4 are four separate files, each loaded as its own SoundEffect.
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("punch1", new AudioAsset("audio/punch1"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("punch2", new AudioAsset("audio/punch2"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("punch3", new AudioAsset("audio/punch3"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("punch4", new AudioAsset("audio/punch4"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("game_victory", new AudioAsset("audio/game_victory"));
        audioAssetCollections[audioType.SOUND_EFFECT].addAsset("game_lose", new AudioAsset("audio/game_lose"));
    }

    /// <summary>
    /// Walks every registered visual collection and loads each asset's texture from asset.fileName
    /// into asset.spriteSheet. The constructor does not call it because it needs a ContentManager,
    /// so it must be called after construction and before anything is drawn.
    /// </summary>
    public void loadAssetImagesFromDisk(ContentManager content)
    {
        // Copies the dictionary values into a list before iterating. The loop changes only fields
        // on the asset objects, never the dictionaries. Enumeration order does not affect the
        // outcome because each asset is loaded independently.
        List<AssetCollection> collectionList = new List<AssetCollection>(assetCollections.Values);
        List<Asset> assetCollection;
        foreach (AssetCollection collection in collectionList)
        {
            assetCollection = new List<Asset>(collection.assets.Values);
            foreach (Asset asset in assetCollection)
            {
                // Asset has to be a reference type, since C# rejects assigning a field of a
                // foreach variable of struct type, so this write updates the object stored in the
                // collection. Load throws ContentLoadException for a name not found in the built
                // content, which ends the loop and leaves the remaining assets unloaded; a
                // repeated name returns the cached texture.
                asset.spriteSheet = content.Load<Texture2D>(asset.fileName);
            }
        }
    }

    /// <summary>
    /// Same walk as loadAssetImagesFromDisk, but over the three audio collections and filling
    /// asset.sound; music and effects take the same path.
    /// </summary>
    public void loadSoundAndMusic(ContentManager content)
    {
        List<AudioAssetCollection> collectionList = new List<AudioAssetCollection>(audioAssetCollections.Values);
        List<AudioAsset> assetCollection;
        foreach (AudioAssetCollection collection in collectionList)
        {
            assetCollection = new List<AudioAsset>(collection.assets.Values);
            foreach (AudioAsset asset in assetCollection)
            {
                // The type is fully qualified because the file's using directives do not import
                // Microsoft.Xna.Framework.Audio. A name not found in the built content throws
                // ContentLoadException here too and stops the loop early.
                asset.sound =  content.Load<Microsoft.Xna.Framework.Audio.SoundEffect>(asset.fileName);
            }
        }
    }
}
