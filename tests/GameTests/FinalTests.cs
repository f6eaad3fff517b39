/*
 * Checks which first screen the start argument picks. Then it plays the final stage through the
 * robot's rise, the fight, and Escape back to the menu.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

public class FinalTests
{
    private static EnvBase startWith(string argument)
    {
        Game game = Driver.game();
        // LoadContent is run again through reflection because it reads StartEnv, and one frame
        // applies the screen it asks for.
        game.StartEnv = argument;
        typeof(Game).GetMethod("LoadContent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(game, null);
        Driver.frames(1);
        return game.getEnvStack().currentEnv();
    }

    [Fact]
    public void theStartArgumentPicksTheFirstScreen()
    {
        try
        {
            Assert.IsType<FinalLevelBase>(startWith("final"));
            Assert.IsType<EditorLoader>(startWith("editor"));
            Assert.True(Game.debug && Game.kConsoleOn);
        }
        finally
        {
            // The editor argument leaves static debug flags on, so they are cleared before the
            // null case and before later tests run.
            Game.debug = Game.kConsoleOn = false;
        }
        Assert.IsType<MenuBase>(startWith(null));
    }

    [Fact]
    public void theRobotRisesFightsWinsAndBackLeavesForTheMenu()
    {
        FinalLevelBase stage = (FinalLevelBase)Driver.show(() => new FinalLevelBase());
        Assert.True(Driver.get<bool>(stage, "isRaisingRobot"));
        // Per the Driver, this stage's logic runs in drawn frames, so frames are drawn until the
        // fight starts, up to 400 of them.
        for (int i = 0; i < 400 && !Driver.get<bool>(stage, "isFighting"); i++)
        {
            Driver.frames(1, true);
        }
        Assert.True(Driver.get<bool>(stage, "isFighting"));
        Assert.False(Driver.get<bool>(stage, "isRaisingRobot"));
        // A slow drawn frame leaves the fixed-step clock behind, and the next frame would catch up
        // with enough updates for Steve to land a fair punch; this one is to be a single update.
        Driver.game().ResetElapsedTime();
        Driver.frames(1);
        Assert.Equal(100f, Driver.get<float>(stage, "robotCurrentHealth"));

        // Rounds of S for 5 frames then W for 10 repeat until the fight stops, at most 40 rounds.
        for (int punch = 0; punch < 40 && Driver.get<bool>(stage, "isFighting"); punch++)
        {
            Driver.hold(Keys.S, 5);
            Driver.hold(Keys.W, 10);
        }
        Assert.True(Driver.get<float>(stage, "steveCurrentHealth") <= 0);
        Assert.True(Driver.get<bool>(stage, "isVictorious"));
        Assert.True(Driver.get<float>(stage, "robotCurrentHealth") < 100);

        // Escape is held through a drawn frame so the stage can see it before it is released.
        Driver.s_keys.Add(Keys.Escape);
        Driver.frames(1, true);
        Driver.s_keys.Remove(Keys.Escape);
        Driver.frames(1);
        Assert.IsType<MenuBase>(Driver.game().getEnvStack().currentEnv());
    }
}
