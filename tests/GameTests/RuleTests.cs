/*
 * Checks the game's rules mostly by calling them directly on objects built in code, not through
 * the menus. The rules covered are the unlock threshold, spawn-list files, box collision and
 * containment, the screen stack's deferred requests, just-pressed input, camera mapping, looping
 * sound, a finished fade, bolt paths, a helicopter's fall, the level edge and cloud origins.
 * Several tests empty the shown level's object list and add boxes to it, which the static
 * LevelBase queries then see.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class RuleTests
{
    private static CollidableObject box(List<CollidableObject> list, ObjectFactory.TypeEnum type, Vector3 min, Vector3 max)
    {
        // ObjectFactory builds the object, then its box is overwritten with the exact corners so
        // overlaps can be set by hand.
        CollidableObject co = ObjectFactory.get(type, min);
        co.collisionMin = min;
        co.collisionMax = max;
        list.Add(co);
        return co;
    }

    [Fact]
    public void theNextStageUnlocksFromEightyPercentOfThePossibleScore()
    {
        LevelBase level = (LevelBase)Driver.show(() => new LevelBase(Levels.List.kHandOfThor));
        // (possibleDestruction * 8 + 9) / 10 is the least destruction that unlocks: one short of
        // it fails, and adding one more passes.
        level.Score.destructionCaused((level.Score.possibleDestruction * 8 + 9) / 10 - 1);
        Assert.False(level.unlockedNextStage());
        level.Score.destructionCaused(1);
        Assert.True(level.unlockedNextStage());
    }

    [Fact]
    public void aSavedSpawnListLoadsBackAndAMissingOneLoadsEmpty()
    {
        Driver.game();
        List<SpawnPoint> saved = new List<SpawnPoint>()
        {
            new SpawnPoint(new Vector3(10, 5000, 300), new Vector2(-5, -40), new Vector2(30, 2), true, ObjectFactory.TypeEnum.Car),
            new SpawnPoint(new Vector3(900, 4700, 0), new Vector2(1, 2), new Vector2(3, 4), false, ObjectFactory.TypeEnum.HandOfThor)
        };
        // The name at index kCount is past the listed levels, so no file exists at first and
        // loading gives an empty list. Finally deletes the saved file.
        string file = System.IO.Path.Combine("Content", "levels", Levels.s_names[(int)Levels.List.kCount]);
        try
        {
            Assert.Empty(EnvBase.LoadSpawnList(Levels.List.kCount));
            EnvBase.SaveSpawnList(saved, Levels.List.kCount);
            List<SpawnPoint> loaded = EnvBase.LoadSpawnList(Levels.List.kCount);
            Assert.Equal(saved.Count, loaded.Count);
            for (int i = 0; i < saved.Count; i++)
            {
                Assert.Equal(saved[i].getPosition(), loaded[i].getPosition());
                Assert.Equal(saved[i].getTopLeft(), loaded[i].getTopLeft());
                Assert.Equal(saved[i].getBottomRight(), loaded[i].getBottomRight());
                Assert.Equal(saved[i].isActive(), loaded[i].isActive());
                Assert.Equal(saved[i].getType(), loaded[i].getType());
            }
        }
        finally
        {
            System.IO.File.Delete(file);
        }
    }

    [Fact]
    public void collisionAndContainmentFollowTheBoxes()
    {
        List<CollidableObject> list = emptyLevel();
        CollidableObject a = box(list, ObjectFactory.TypeEnum.Car, new Vector3(0, 0, 0), new Vector3(100, 100, 100));
        CollidableObject overlapping = box(list, ObjectFactory.TypeEnum.Car, new Vector3(50, 50, 50), new Vector3(150, 150, 150));
        CollidableObject touching = box(list, ObjectFactory.TypeEnum.Car, new Vector3(100, 0, 0), new Vector3(120, 100, 100));
        CollidableObject apart = box(list, ObjectFactory.TypeEnum.Car, new Vector3(0, 0, 101), new Vector3(100, 100, 200));
        CollidableObject inside = box(list, ObjectFactory.TypeEnum.Car, new Vector3(10, 10, 10), new Vector3(90, 90, 90));
        BuildingObject ruin = (BuildingObject)box(list, ObjectFactory.TypeEnum.SmallBuilding, new Vector3(20, 20, 20), new Vector3(80, 80, 80));
        ruin.destroy();

        // Boxes that only touch on a face count as hits, a box 1 unit apart on Z does not, and the
        // destroyed ruin is left out. The result does not include a itself.
        List<CollidableObject> hits = LevelBase.collidesWith(a);
        Assert.Equal(new HashSet<CollidableObject>() { overlapping, touching, inside }, new HashSet<CollidableObject>(hits));

        // contains returns the boxes wholly inside a, in list order, including the destroyed ruin;
        // overlapping lies only partly inside a. containedBy is the reverse query, so inside lies
        // in a alone and touching lies in nothing.
        Assert.Equal(new List<CollidableObject>() { inside, ruin }, LevelBase.contains(a));
        Assert.Equal(new List<CollidableObject>() { a }, LevelBase.containedBy(inside));
        Assert.Empty(LevelBase.containedBy(touching));
    }

    [Fact]
    public void theScreenStackAppliesOnlyTheLastRequestOnItsNextUpdate()
    {
        Driver.game();
        EnvStack stack = new EnvStack();
        EnvBase first = new EnvBase(), second = new EnvBase(), third = new EnvBase();
        // Push and pop are only requests that take effect on the next update, and only the last
        // request before it counts. So first stays current until the update, and then third
        // becomes current.
        stack.push(first);
        stack.update(0);
        stack.push(second);
        stack.push(third);
        Assert.Same(first, stack.currentEnv());
        stack.update(0);
        Assert.Same(third, stack.currentEnv());
        // popOnce returns to first, so second was never pushed. popOnce(second) then replaces
        // first with second, and after popAll the empty stack makes update return false.
        stack.popOnce();
        stack.update(0);
        Assert.Same(first, stack.currentEnv());
        stack.popOnce(second);
        stack.update(0);
        Assert.Same(second, stack.currentEnv());
        stack.popAll();
        Assert.False(stack.update(0));
    }

    [Fact]
    public void aHeldKeyIsJustPressedOnlyOnItsFirstUpdate()
    {
        Driver.game();
        InputManager input = InputManager.getSingleton();
        // Keys are added straight to the list the keyboard reads, so input.update() sees them
        // without a frame. Here Space is read as SHOOT_BUTTON.
        Driver.s_keys.Add(Keys.Space);
        input.update();
        Assert.True(input.getJustPressedControlState(InputManager.SHOOT_BUTTON));
        input.update();
        Assert.False(input.getJustPressedControlState(InputManager.SHOOT_BUTTON));
        Assert.True(input.getControlState(InputManager.SHOOT_BUTTON));
        Driver.s_keys.Remove(Keys.Space);
        input.update();
        Assert.False(input.getControlState(InputManager.SHOOT_BUTTON));
        // Space is released before the query yet still reads as just pressed, so the state is
        // captured at update. The last update leaves Space up for later tests.
        Driver.s_keys.Add(Keys.Space);
        input.update();
        Driver.s_keys.Remove(Keys.Space);
        Assert.True(input.getJustPressedControlState(InputManager.SHOOT_BUTTON));
        input.update();
    }

    [Fact]
    public void screenToWorldUndoesWorldToScreenAndAMoveNeedsNoTarget()
    {
        Driver.game();
        // Constructing a Camera sets the static position the conversions use, and a point mapped
        // to the screen and back must land within 0.1.
        new Camera(new Vector3(100, 200, 0));
        Vector3 world = new Vector3(500, 4000, 600);
        Vector3 back = Camera.screenToWorld(Camera.worldToScreen(world));
        Assert.True(Vector3.Distance(world, back) < 0.1f, back.ToString());

        // Even with no target, moveTo and one 16 ms update place s_position at X 2000 less half
        // the screen width, Y 4000 less the screen height and 100, and Z 0.
        FollowerCamera camera = new FollowerCamera(Vector3.Zero, null);
        camera.moveTo(new Vector3(2000, 4000, 300), 1);
        camera.update(16);
        Assert.Equal(new Vector3(2000 - Game.kScreenWidth / 2, 4000 - Game.kScreenHeight - 100, 0), Camera.s_position);
    }

    [Fact]
    public void aNewLoopedSoundStopsTheOneBeforeAndTakesItsVolume()
    {
        SoundManager sound = Driver.game().getSoundManager();
        SoundEffect music = Driver.game().getAssetLibrary().getAudio(AssetLibrary.audioType.MENU_MUSIC)["mainMenuMusic"].sound;
        // A second sound played looped stops the current instance and plays at its own volume of
        // 0.3. stopSound keeps the music from running into other tests.
        sound.playSound(music, 0.8f);
        SoundEffectInstance first = Driver.get<SoundEffectInstance>(sound, "currentSoundInstance");
        sound.playSound(music, 0.3f, true);
        SoundEffectInstance second = Driver.get<SoundEffectInstance>(sound, "currentSoundInstance");
        Assert.Equal(SoundState.Stopped, first.State);
        Assert.Equal(SoundState.Playing, second.State);
        Assert.Equal(0.3f, second.Volume);
        sound.stopSound();
    }

    [Fact]
    public void aCutsceneWithNoFramesDrawsAndAFadePastItsEndDrawsBlack()
    {
        Driver.show(() => new BeginGameBase(new MenuBase()));
        // A cutscene with no frames must draw one frame without throwing.
        Driver.frames(1, true);

        GraphicsDevice device = Driver.game().GraphicsDevice;
        // The fade's earlier screen is white and its timer is past its end. Rendered over black
        // into a one-pixel target inside the sprite batch's Begin and End, the pixel must stay
        // black.
        FadeOutEnv fade = new FadeOutEnv(new EnvBase(), 100);
        Texture2D white = new Texture2D(device, 1, 1);
        white.SetData(new Color[] { Color.White });
        Driver.set(fade, "m_prevScreen", white);
        Driver.set(fade, "m_timer", -1.0);
        RenderTarget2D target = new RenderTarget2D(device, 1, 1);
        device.SetRenderTarget(target);
        device.Clear(Color.Black);
        Driver.game().getSpriteBatch().Begin();
        fade.render();
        Driver.game().getSpriteBatch().End();
        device.SetRenderTarget(null);
        Color[] pixel = new Color[1];
        target.GetData(pixel);
        Assert.Equal(Color.Black, pixel[0]);
    }

    private static List<CollidableObject> emptyLevel()
    {
        LevelBase level = (LevelBase)Driver.show(() => new LevelBase(Levels.List.kHandOfThor));
        List<CollidableObject> list = Driver.get<List<CollidableObject>>(level, "m_objectList");
        list.Clear();
        return list;
    }

    [Fact]
    public void aBoltStartingInsideOneObjectStillFindsTheOthers()
    {
        List<CollidableObject> list = emptyLevel();
        CollidableObject first = box(list, ObjectFactory.TypeEnum.Car, new Vector3(0, 0, 0), new Vector3(100, 100, 100));
        CollidableObject second = box(list, ObjectFactory.TypeEnum.Car, new Vector3(20, 20, 20), new Vector3(120, 120, 120));
        // The bolt starts inside first and runs up Y, so both boxes lie on its path and must be
        // returned first then second.
        Lightning bolt = new Lightning(new Vector3(50, 50, 50), new Vector3(50, 500, 50), Lightning.highStrength);
        List<DestructableObject> struck;
        List<float> distances;
        bolt.getObjectsOnPath(list, out struck, out distances, true, false);
        Assert.Equal(new List<DestructableObject>() { (DestructableObject)first, (DestructableObject)second }, struck);
    }

    [Fact]
    public void aHelicopterMadeErraticThenStruckByAMediumBoltFallsAndBreaks()
    {
        List<CollidableObject> list = emptyLevel();
        VehicleObject helicopter = (VehicleObject)ObjectFactory.get(ObjectFactory.TypeEnum.Helicopter, new Vector3(1500, 4600, 100));
        list.Add(helicopter);
        // A strength 2 hit and ten 16 ms updates come before a strength 5 hit. The helicopter then
        // has up to 300 updates to fall and be destroyed.
        helicopter.takeHit(new HitInfo(HitType.Hit_Lightning, 2, null));
        for (int i = 0; i < 10; i++)
        {
            helicopter.update(16);
        }
        helicopter.takeHit(new HitInfo(HitType.Hit_Lightning, 5, null));
        for (int i = 0; i < 300 && !helicopter.isDestroyed; i++)
        {
            helicopter.update(16);
        }
        Assert.True(helicopter.isDestroyed);
    }

    [Fact]
    public void aPersonPastTheLevelEdgeWalksBackIn()
    {
        emptyLevel();
        PersonObject person = (PersonObject)ObjectFactory.get(ObjectFactory.TypeEnum.Human, new Vector3(1500, 5000, 100));
        // The person is moved 30 past levelWidth and given an X velocity of -1. Within 40 updates
        // of 16 ms, its X must be back under levelWidth.
        person.move(LevelBase.levelWidth + 30 - person.position.X, 0, 0);
        Driver.set(person, "currVelocity", new Vector3(-1, 0, 0));
        for (int i = 0; i < 40; i++)
        {
            person.update(16);
        }
        Assert.True(person.position.X < LevelBase.levelWidth, person.position.ToString());
    }

    [Fact]
    public void aFrontCloudIsDrawnCentredOnItsBox()
    {
        Driver.game();
        ViewableObject.Type cloud = ViewableObject.Type.FrontCloud;
        // The first idle frame's origin must equal the X and Y of the type's collision box offset.
        Assert.Equal(new Vector2(cloud.collisionBoxOriginOffset.X, cloud.collisionBoxOriginOffset.Y), cloud.idleFrames[0].origin);
    }
}
