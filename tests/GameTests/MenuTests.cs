/*
 * Walks the menu through the Driver from its start screen: loaded assets, sign-in on Enter,
 * wrapping over the four main entries, credits, and the exit entry ending the game.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class MenuTests
{
    private MenuBase startMenu()
    {
        // Setting StartUp to true makes the new menu open on its start screen rather than its main
        // screen.
        Driver.game().StartUp = true;
        return (MenuBase)Driver.show(() => new MenuBase());
    }

    [Fact]
    public void startsOnTheStartScreenWithEveryAssetLoaded()
    {
        Game game = Driver.game();
        foreach (AssetCollection collection in game.getAssetLibrary().assetCollections.Values)
            foreach (Asset asset in collection.assets.Values)
                Assert.NotNull(asset.spriteSheet);
        foreach (AudioAssetCollection collection in game.getAssetLibrary().audioAssetCollections.Values)
            foreach (AudioAsset asset in collection.assets.Values)
                Assert.NotNull(asset.sound);
        Assert.True(Driver.get<bool>(startMenu(), "isStartScreen"));
    }

    [Fact]
    public void enterOnTheStartScreenSignsInAndShowsTheMainMenu()
    {
        MenuBase menu = startMenu();
        Driver.press(Keys.Enter);
        // Enter signs in the game's PlayerNum, clears StartUp and moves to the main screen.
        Assert.NotNull(Gamer.SignedInGamers[Driver.game().PlayerNum]);
        Assert.False(Driver.game().StartUp);
        Assert.True(Driver.get<bool>(menu, "isMainScreen"));
    }

    [Fact]
    public void upAndDownWrapOverTheFourMainEntries()
    {
        MenuBase menu = startMenu();
        Driver.press(Keys.Enter);
        // Up from entry 0 wraps to 3, and down from 3 wraps back to 0.
        Driver.press(Keys.W);
        Assert.Equal(3, Driver.get<int>(menu, "currentMainMenuButtonIndex"));
        Driver.press(Keys.S);
        Assert.Equal(0, Driver.get<int>(menu, "currentMainMenuButtonIndex"));
    }

    [Fact]
    public void creditsOpensAndBackReturns()
    {
        MenuBase menu = startMenu();
        Driver.press(Keys.Enter);
        // Two S presses reach credits, and Escape returns from credits to the main screen.
        Driver.press(Keys.S);
        Driver.press(Keys.S);
        Driver.press(Keys.Enter);
        Assert.True(Driver.get<bool>(menu, "isCreditsScreen"));
        Driver.press(Keys.Escape);
        Assert.True(Driver.get<bool>(menu, "isMainScreen"));
        Assert.False(Driver.get<bool>(menu, "isCreditsScreen"));
    }

    [Fact]
    public void exitEmptiesTheStackSoTheGameEnds()
    {
        startMenu();
        Driver.press(Keys.Enter);
        // W from the first entry reaches exit, which empties the screen stack, so the next update
        // returns false.
        Driver.press(Keys.W);
        Driver.press(Keys.Enter);
        Assert.False(Driver.game().getEnvStack().update(0));
    }
}
