/*
 * Drives the level editor through the Driver. In the loader, W and S move the choice and Enter
 * opens it. In the editor, clicks place objects, and Enter saves the level and starts a play test.
 * Saving uses the slot at index kCount, past the listed levels, and finally deletes its file and
 * its log.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class EditorTests
{
    [Fact]
    public void theLoaderChoiceStaysWithinTheFourLevels()
    {
        EditorLoader loader = (EditorLoader)Driver.show(() => new EditorLoader());
        // W from the first choice stays on kHandOfThor and five S presses stop on kHandOfThor4, so
        // the choice clamps at both ends instead of wrapping.
        Driver.press(Keys.W);
        Assert.Equal(Levels.List.kHandOfThor, Driver.get<Levels.List>(loader, "m_currChoice"));
        for (int i = 0; i < 5; i++)
        {
            Driver.press(Keys.S);
        }
        Assert.Equal(Levels.List.kHandOfThor4, Driver.get<Levels.List>(loader, "m_currChoice"));
        Driver.press(Keys.Enter);
        Assert.Equal(Levels.List.kHandOfThor4, Driver.get<Levels.List>(Driver.game().getEnvStack().currentEnv(), "m_name"));
    }

    [Fact]
    public void placedObjectsAreSavedLoggedAndPlayTested()
    {
        string file = Path.Combine("Content", "levels", Levels.s_names[(int)Levels.List.kCount]);
        try
        {
            EditorEnv editor = (EditorEnv)Driver.show(() => new EditorEnv(Levels.List.kCount));
            List<CollidableObject> placed = Driver.get<List<CollidableObject>>(editor, "m_objectList");
            // The two left clicks are 400 pixels apart, and Left between them changes the type
            // placed, so they give a HandOfThor and a Human 400 apart in the world. Two objects
            // are asserted after a third left click and a right click at the same point.
            Driver.click(300, 400, 1);
            Driver.press(Keys.Left);
            Driver.click(700, 400, 1);
            Driver.click(900, 700, 1);
            Driver.click(900, 700, 3);
            Assert.Equal(2, placed.Count);
            Assert.Equal(400, placed[1].position.X - placed[0].position.X);

            Driver.press(Keys.Enter);
            List<SpawnPoint> saved = EnvBase.LoadSpawnList(Levels.List.kCount);
            Assert.Equal(2, saved.Count);
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(placed[i].position, saved[i].getPosition());
                Assert.Equal(placed[i].myType.myType, saved[i].getType());
            }
            Assert.Equal(ObjectFactory.TypeEnum.HandOfThor, saved[0].getType());
            Assert.Equal(ObjectFactory.TypeEnum.Human, saved[1].getType());
            string log = File.ReadAllText(file + "Log.txt");
            Assert.Contains("typeName: HandOfThor", log);
            Assert.Contains("typeName: Human", log);

            // One frame lets the play test replace the editor, and its hand starts where the first
            // object was placed.
            Driver.frames(1);
            LevelBase level = (LevelBase)Driver.game().getEnvStack().currentEnv();
            Assert.Equal(placed[0].position, level.Hand.position);
        }
        finally
        {
            File.Delete(file);
            File.Delete(file + "Log.txt");
        }
    }
}
