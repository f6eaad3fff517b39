/*
 * Plays levels from the menu through the Driver: locked level-select entries, the hand's spawn,
 * bolts on a building, the end-of-level score board, saving an unlock, the tutorial and the pause
 * menu. Frame counts are written as milliseconds over 16 ms a frame.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class LevelTests
{
    private static MenuBase mainMenu()
    {
        // Clearing StartUp and Unlock makes the new menu open on its main screen rather than the
        // start or unlock screen.
        Driver.game().StartUp = false;
        Driver.game().Unlock = false;
        return (MenuBase)Driver.show(() => new MenuBase());
    }

    private static EnvBase current()
    {
        return Driver.game().getEnvStack().currentEnv();
    }

    private static LevelBase level1()
    {
        return (LevelBase)Driver.show(() => new LevelBase(Levels.List.kHandOfThor));
    }

    private static List<CollidableObject> objects(LevelBase level)
    {
        return Driver.get<List<CollidableObject>>(level, "m_objectList");
    }

    /// <summary>
    /// Waits out the end-of-level pause, then leaves the score board with Space.
    /// </summary>
    private static void finish(LevelBase level)
    {
        // Setting destCount to 0 ends the level. The asserts after the wait show the end pause has
        // run out before Space is pressed.
        level.destCount = 0;
        Driver.frames(5200 / 16);
        Assert.True(level.destCount < 0);
        Assert.True(Driver.get<double>(level, "endGameWait") < 0);
        Driver.press(Keys.Space);
        Driver.frames(1100 / 16);
    }

    [Fact]
    public void levelSelectOpensOnlyUnlockedLevels()
    {
        Levels.unlockedLevel = 0;
        MenuBase menu = mainMenu();
        Driver.press(Keys.Enter);
        Assert.True(Driver.get<bool>(menu, "isLevelScreen"));
        // With only the first level unlocked, Enter on the second entry leaves the menu current.
        // The first entry starts a fade that turns into the level.
        Driver.press(Keys.S);
        Driver.press(Keys.Enter);
        Assert.Same(menu, current());
        Driver.press(Keys.W);
        Driver.press(Keys.Enter);
        Assert.IsType<FadeOutEnv>(current());
        Driver.frames(2100 / 16);
        Assert.IsType<LevelBase>(current());
    }

    [Fact]
    public void levelSelectBackEntryAndEscapeReturnToTheMainMenu()
    {
        MenuBase menu = mainMenu();
        Driver.press(Keys.Enter);
        // W from the first level-select entry reaches the back entry.
        Driver.press(Keys.W);
        Driver.press(Keys.Enter);
        Assert.True(Driver.get<bool>(menu, "isMainScreen"));
        Driver.press(Keys.Enter);
        Driver.press(Keys.Escape);
        Assert.True(Driver.get<bool>(menu, "isMainScreen"));
    }

    [Fact]
    public void aLevelLoadsItsFileAndSpawnsTheHand()
    {
        List<SpawnPoint> file = EnvBase.LoadSpawnList(Levels.List.kHandOfThor);
        SpawnPoint handSpawn = file.Find(sp => sp.getType() == ObjectFactory.TypeEnum.HandOfThor);
        LevelBase level = level1();
        Assert.Equal(handSpawn.getPosition(), level.Hand.position);
        // The hand spawn from the file becomes level.Hand rather than an entry in the object list,
        // so the list holds one fewer.
        Assert.Equal(file.Count - 1, objects(level).Count);
        Driver.hold(Keys.D, 10);
        Assert.True(level.Hand.position.X > handSpawn.getPosition().X);
    }

    [Fact]
    public void twoStrongBoltsDestroyABuildingAndRaiseTheScore()
    {
        LevelBase level = level1();
        Driver.hold(Keys.W, 150);
        // Picks the medium building whose X span holds the hand after 150 frames of W. One
        // 190-frame bolt and 70 frames leave it standing; the second bolt destroys it.
        BuildingObject building = (BuildingObject)objects(level).Find(co => co.myType.myType == ObjectFactory.TypeEnum.MedBuilding
            && co.collisionMin.X < level.Hand.position.X && co.collisionMax.X > level.Hand.position.X);
        Driver.hold(Keys.Space, 190);
        Driver.frames(70);
        Assert.False(building.isDestroyed);
        Driver.hold(Keys.Space, 190);
        Driver.frames(5);
        Assert.True(building.isDestroyed);
        Assert.True(level.Score.getScore() >= BuildingObject.MED_BUILDING_VALUE);
    }

    [Fact]
    public void theEndOfALevelShowsTheScoreBoardAndInTrialTheUnlockScreen()
    {
        finish(level1());
        // Trial mode stays on unless a test changes it, so finishing sets Unlock and the menu
        // opens its unlock screen. Unlock is cleared afterwards.
        Assert.True(Driver.game().Unlock);
        MenuBase menu = (MenuBase)current();
        Assert.True(Driver.get<bool>(menu, "isUnlockScreen"));
        Driver.game().Unlock = false;
    }

    [Fact]
    public void finishingLevelOneOverEightyPercentSavesTheNextLevelWithTrialOff()
    {
        // A fresh temp folder becomes the storage root read by StorageDevice.BeginShowSelector,
        // and trial is switched off. Finally restores trial and deletes the folder.
        string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
        System.Environment.SetEnvironmentVariable("GAME_STORAGE_ROOT", root);
        bool trial = Guide.IsTrialMode;
        Guide.IsTrialMode = false;
        try
        {
            Levels.unlockedLevel = 0;
            Guide.ShowSignIn(1, false);
            MenuBase menu = mainMenu();
            Driver.press(Keys.Enter);
            Driver.frames(1);
            Assert.True(Driver.get<bool>(menu, "isLevelScreen"));
            // One frame after Enter on the main screen, the game holds a connected SaveDevice.
            Assert.True(Driver.game().SaveDevice.IsConnected);
            Driver.press(Keys.Enter);
            Driver.frames(2100 / 16);
            LevelBase level = (LevelBase)current();
            // This is the least destruction that RuleTests shows to unlock the next stage.
            level.Score.destructionCaused((level.Score.possibleDestruction * 8 + 9) / 10);
            finish(level);
            Assert.Equal(1, Levels.unlockedLevel);
            Assert.Equal(1, EnvBase.LoadUnlockedLevel(Driver.game().SaveDevice));

            // A new menu reads the saved level back from a newly chosen device.
            Levels.unlockedLevel = 0;
            Driver.game().SaveDevice = null;
            mainMenu();
            Driver.press(Keys.Enter);
            Assert.Equal(1, Levels.unlockedLevel);
        }
        finally
        {
            Guide.IsTrialMode = trial;
            Levels.unlockedLevel = 0;
            Driver.game().SaveDevice = null;
            System.IO.Directory.Delete(root, true);
        }
    }

    [Fact]
    public void theTutorialStartsFromTheMainMenuWithStillObjects()
    {
        mainMenu();
        Driver.press(Keys.S);
        Driver.press(Keys.Enter);
        Driver.frames(2100 / 16);
        LevelBase level = (LevelBase)current();
        // The second main-menu entry starts the tutorial, a freeplay level that holds TutSign1.
        // Its person stays put while D is held.
        Assert.True(level.tutorial && level.freeplay);
        Assert.Contains(objects(level), co => co.myType.myType == ObjectFactory.TypeEnum.TutSign1);
        CollidableObject person = objects(level).Find(co => co is PersonObject);
        Vector3 before = person.position;
        Driver.hold(Keys.D, 30);
        Assert.Equal(before, person.position);
    }

    [Fact]
    public void thePauseMenuResumesRestartsAndQuits()
    {
        LevelBase level = level1();
        // Enter opens the pause menu. Its first entry resumes the same level, S then Enter
        // restarts into a new LevelBase after a fade, and W then Enter returns to the menu.
        Driver.press(Keys.Enter);
        Assert.IsType<PauseEnv>(current());
        Driver.press(Keys.Enter);
        Assert.Same(level, current());

        Driver.press(Keys.Enter);
        Driver.press(Keys.S);
        Driver.press(Keys.Enter);
        Assert.IsType<FadeOutEnv>(current());
        Driver.frames(2100 / 16);
        Assert.IsType<LevelBase>(current());
        Assert.NotSame(level, current());

        Driver.press(Keys.Enter);
        Driver.press(Keys.W);
        Driver.press(Keys.Enter);
        Assert.IsType<MenuBase>(current());
    }
}
