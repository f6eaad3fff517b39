/*
 * Counts what happens in a level and draws the totals as a full-screen tally. Gameplay code calls
 * the counting methods as things are destroyed and bolts are fired. The public total and possible
 * fields are only zeroed here. getScore returns just the destruction total. loadFonts must run
 * before any draw, and destructionCaused needs the current environment to be a LevelBase.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

public class ScoreBoard
{
    /// <summary>
    /// Sum of every destructionCaused amount, printed by draw as millions of dollars.
    /// </summary>
    int totalDestructionCaused;
    /// <summary>
    /// Added to by lightningRegained but never drawn or returned by this class.
    /// </summary>
    int lightningRegened;

    int peopleKilled;
    int buildingsDestroyed;
    int vehiclesDestroyed;
    int elephantsDestroyed;

    //Strike type
    int weakBoltsShot;
    int mediumBoltsShot;
    int strongBoltsShot;

    public int possibleDestruction;
    public int possibleLightRegen;

    public int totalBuildings;
    public int totalVehicles;
    public int totalElephants;
    public int totalPeople;

    /// <summary>
    /// Shared by every ScoreBoard, and null until loadFonts runs.
    /// </summary>
    static SpriteFont s_font;
    Animation m_bg;

    public static void loadFonts (ContentManager content)
    {
        s_font = content.Load<SpriteFont>("fonts/NoticeFont");
    }

    /// <summary>
    /// Anchor for every line: each DrawString origin is subtracted from it to place that line.
    /// </summary>
    Vector2 offset = new Vector2(200f, 200f);

    public ScoreBoard ()
    {
        // A chained assignment sets every counter and total to 0.
        totalDestructionCaused = 
        lightningRegened =
        
        peopleKilled = 
        buildingsDestroyed = 
        vehiclesDestroyed =
        elephantsDestroyed = 

        weakBoltsShot =
        mediumBoltsShot =
        strongBoltsShot = 

        possibleDestruction =
        possibleLightRegen =

        totalBuildings =
        totalVehicles =
        totalElephants =
        totalPeople = 0;

        loadAssets();
    }

    /// <summary>
    /// Notifies the current level's score meter first, even when the amount is 0, then adds the
    /// amount. The current environment must be a LevelBase, or the cast throws
    /// InvalidCastException.
    /// </summary>
    public void destructionCaused (int amountCaused)
    {
        ((LevelBase)Game.getGame().getEnvStack().currentEnv()).mHUD.ScoreMeter.scoreChanged();
        totalDestructionCaused += amountCaused;

        // Only positive amounts count down destCount, so an amount of 0 or less changes the total
        // without touching it.
        if (amountCaused > 0)
        {
            ((LevelBase)Game.getGame().getEnvStack().currentEnv()).destCount--;
        }
    }

    /// <summary>
    /// Accepts any amount, negative included.
    /// </summary>
    public void lightningRegained (int amountRegained)
    {
        lightningRegened += amountRegained;
    }

    //kills
    public void personKilled ()
    {
        ++peopleKilled;
    }

    /// <summary>
    /// Adds any count, including 0 or negative values, with no check.
    /// </summary>
    public void multiplePeopleKilled(int numberKilled)
    {
        peopleKilled += numberKilled;
    }

    public void buildingDestroyed()
    {
        ++buildingsDestroyed;
    }

    public void vehicleDestroyed()
    {
        ++vehiclesDestroyed;
    }

    public void elephantDestroyed()
    {
        ++elephantsDestroyed;
    }

    public void weakBoltShot()
    {
        ++weakBoltsShot;
    }
    public void mediumBoltShot()
    {
        ++mediumBoltsShot;
    }
    public void strongBoltShot()
    {
        ++strongBoltsShot;
    }
    /// <summary>
    /// Maps 1 to weak, 2 to medium and 3 to strong; any other strength is ignored and counted
    /// nowhere.
    /// </summary>
    public void boltShot(int strength)
    {
        switch (strength)
        {
            case 1:
                weakBoltShot();
                break;

            case 2:
                mediumBoltShot();
                break;

            case 3:
                strongBoltShot();
                break;
        }
    }

    /// <summary>
    /// Bolts, kills and regained lightning do not affect this value.
    /// </summary>
    public int getScore()
    {
        return totalDestructionCaused;
    }
    /// <summary>
    /// A 1x1 source rectangle from the GUI semiTransparentPixel asset with wait time 0, so the
    /// animation holds a single frame.
    /// </summary>
    public void loadAssets()
    {
        m_bg = new Animation("scoreBoardBG", 0, false);

        m_bg.addFrame(new Frame(
                                        Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.GUI).get("semiTransparentPixel"),
                                        new Rectangle(0, 0, 1, 1),
                                        0,
                                        new Vector2(0,0)));
    }
    /// <summary>
    /// Lays out two columns at offset minus origin. Destruction, buildings, vehicles and elephants
    /// sit at x 50 on rows y 200, 250, 300 and 350. Mortals and the three bolt counts sit at x 800
    /// on the same rows. Each line first redraws the background, with the screen size as its last
    /// argument, at kHUDFar, then draws its text at kHUDNear.
    /// </summary>
    public void draw()
    {
        m_bg.render(Vector2.Zero, Color.White, SpriteEffects.None, Priority.kHUDFar, 0.0f, new Vector2(Game.kScreenWidth, Game.kScreenHeight));
        // Origin (150, 0) puts this line at (200 - 150, 200 - 0) = (50, 200); the later origins of
        // -50, -100 and -150 in y move lines down 50 pixels each.
        Game.getGame().getSpriteBatch().DrawString(s_font,
            "Destruction Caused: $ " + totalDestructionCaused + "/" + possibleDestruction + " million",
            offset,
            Color.Gold,
            0.0f,
            new Vector2(150f, 0.0f),
            1.0f,
            SpriteEffects.None,
            Priority.kHUDNear);

        m_bg.render(Vector2.Zero, Color.White, SpriteEffects.None, Priority.kHUDFar, 0.0f, new Vector2(Game.kScreenWidth, Game.kScreenHeight));
        Game.getGame().getSpriteBatch().DrawString(s_font,
            "Buildings Destroyed: " + buildingsDestroyed + "/" + totalBuildings,
            offset,
            Color.SandyBrown,
            0.0f,
            new Vector2(150f, -50f),
            1.0f,
            SpriteEffects.None,
            Priority.kHUDNear);

        m_bg.render(Vector2.Zero, Color.White, SpriteEffects.None, Priority.kHUDFar, 0.0f, new Vector2(Game.kScreenWidth, Game.kScreenHeight));
        Game.getGame().getSpriteBatch().DrawString(s_font,
            "Vehicles Destroyed: " + vehiclesDestroyed + "/" + totalVehicles,
            offset,
            Color.SteelBlue,
            0.0f,
            new Vector2(150f, -100f),
            1.0f,
            SpriteEffects.None,
            Priority.kHUDNear);

        m_bg.render(Vector2.Zero, Color.White, SpriteEffects.None, Priority.kHUDFar, 0.0f, new Vector2(Game.kScreenWidth, Game.kScreenHeight));
        Game.getGame().getSpriteBatch().DrawString(s_font,
            "Elephants Destroyed: " + elephantsDestroyed + "/" + totalElephants,
            offset,
            Color.HotPink,
            0.0f,
            new Vector2(150f, -150f),
            1.0f,
            SpriteEffects.None,
            Priority.kHUDNear);

        m_bg.render(Vector2.Zero, Color.White, SpriteEffects.None, Priority.kHUDFar, 0.0f, new Vector2(Game.kScreenWidth, Game.kScreenHeight));
        // A negative origin x moves the line right: 200 - (-600) gives x 800.
        Game.getGame().getSpriteBatch().DrawString(s_font,
            "Mortals Smitten: " + peopleKilled + "/" + totalPeople,
            offset,
            Color.White,
            0.0f,
            new Vector2(-600f, 0f),
            1.0f,
            SpriteEffects.None,
            Priority.kHUDNear);

        m_bg.render(Vector2.Zero, Color.White, SpriteEffects.None, Priority.kHUDFar, 0.0f, new Vector2(Game.kScreenWidth, Game.kScreenHeight));
        Game.getGame().getSpriteBatch().DrawString(s_font,
                                                    "Weak Bolts Shot: " + weakBoltsShot,
                                                    offset,
                                                    Color.Green,
                                                    0.0f,
                                                    new Vector2(-600, -50.0f),
                                                    1.0f,
                                                    SpriteEffects.None,
                                                    Priority.kHUDNear);

        m_bg.render(Vector2.Zero, Color.White, SpriteEffects.None, Priority.kHUDFar, 0.0f, new Vector2(Game.kScreenWidth, Game.kScreenHeight));
        Game.getGame().getSpriteBatch().DrawString(s_font,
                                                    "Medium Bolts Shot: " + mediumBoltsShot,
                                                    offset,
                                                    Color.Orange,
                                                    0.0f,
                                                    new Vector2(-600, -100.0f),
                                                    1.0f,
                                                    SpriteEffects.None,
                                                    Priority.kHUDNear);

        m_bg.render(Vector2.Zero, Color.White, SpriteEffects.None, Priority.kHUDFar, 0.0f, new Vector2(Game.kScreenWidth, Game.kScreenHeight));
        Game.getGame().getSpriteBatch().DrawString(s_font,
                                                    "Strong Bolts Shot: " + strongBoltsShot,
                                                    offset,
                                                    Color.Red,
                                                    0.0f,
                                                    new Vector2(-600, -150.0f),
                                                    1.0f,
                                                    SpriteEffects.None,
                                                    Priority.kHUDNear);
    }
}
