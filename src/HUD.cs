/*
 * Draws the heads-up layer: the power and score bars, a static sky, and two cloud layers that
 * scroll in opposite directions. The bars live in static fields, so each HUD construction replaces
 * the bars that all instances share, and PowerMeter and ScoreMeter return the latest ones. update
 * advances the cloud offset, and render draws each cloud layer twice, one screen width apart, so
 * the copies tile across the screen. Tutorial HUDs skip the front layer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

public class HUD
{
	//---------------Position and Dimension Constants for HUD Elements------------
    private static Vector2 kFrameOffset = new Vector2(Game.kScreenWidth - 258, 7);
    private static Vector2 kMapOffset = new Vector2(Game.kScreenWidth - 256, 9);
    private static Vector2 kMapStringOffset = new Vector2(Game.kScreenWidth - 249, Game.kScreenHeight/4);
    /// <summary>
    /// Built from kMapOffset, which is declared earlier and so initialized first, giving a 247x132
    /// rectangle at (screen width - 256, 9).
    /// </summary>
    private static Rectangle kMapBounds = new Rectangle((int)kMapOffset.X, (int)kMapOffset.Y, 247, 132);
    //This value is used so that words appear above the region
    private static int kObjectiveGraphicHeight = 12;

    //------------Other Variables-------------
    //World dimensions are specified in level enums, this is not referential data
    private static int kWorldWidth = 10500;
    //Static value to determine contruct height
    private static int kGroundLevel = 5000;

    private bool tutorial;

    //Constructors
    public HUD()
    {
        
        loadAssets();

        tutorial = false;
    }

    public HUD(bool tutorial)
    {
        loadAssets();
        this.tutorial = tutorial;
    }
        


    private static PowerBar powerBar = null;
    private static ScoreBar scoreBar = null;

    private Animation background;
    private Animation frontCloud;
    private Animation backCloud;
    private Vector2 cloudOffset = new Vector2(0, 0);
    private float backCloudWidth = 500;
    private float frontCloudWidth = 430;

    private void loadAssets()
    {
        //Create and Load our bars
        powerBar  = new PowerBar();
        powerBar.loadAssets();
        scoreBar = new ScoreBar();
        scoreBar.loadAssets();

        //Create Background
        background = new Animation("sky", 0, false);
        background.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("sky"), 
            new Rectangle(0, 0, Game.kScreenWidth, Game.kScreenHeight), 0, new Vector2(0, 0)));

        frontCloud = new Animation("frontcloud", 0, false);
        frontCloud.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("frontcloud"),
           new Rectangle(12, 57, (int)frontCloudWidth, 148), 0, new Vector2(0, 0)));

        backCloud = new Animation("backcloud", 0, false);
        backCloud.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.STATIC_WORLD_OBJECTS).get("backcloud"),
            new Rectangle(0, 20, (int)backCloudWidth, 204), 0, new Vector2(0, 0)));



	}

	public PowerBar PowerMeter
	{
		get { return powerBar; }
	}

	public ScoreBar ScoreMeter
	{
		get { return scoreBar; }
	}

    public static int GroundLevel
    {
        get { return HUD.kGroundLevel; }
    }

    public void update(double dt)
    {

        //Also update our bars
        powerBar.update(dt);
        scoreBar.update(dt);

        // Clouds move 1 pixel per 100 ms and wrap by one screen width; an offset of width - 0.1
        // with dt 16 becomes 0.06.
        if (cloudOffset.X + dt / 100 < Game.kScreenWidth)
        {
                cloudOffset.X += (float)dt / 100;
        }
        else
        {
                cloudOffset.X += ((float)dt / 100 - (float)Game.kScreenWidth);
        }
    }
    public void render()
    {

        powerBar.draw();
        scoreBar.draw();

        background.render(Vector2.Zero, 1f);

        if (!tutorial)
        {
            // The front copies are stretched horizontally by screen width / 430 to fill a screen,
            // raised 40 pixels, and placed at the offset and one screen width to its left.
            frontCloud.render(cloudOffset - new Vector2(0, 40), .001f, new Vector2(Game.kScreenWidth / frontCloudWidth,1));
            frontCloud.render(cloudOffset - new Vector2(Game.kScreenWidth, 40), .001f, new Vector2(Game.kScreenWidth / frontCloudWidth, 1));
        }

        // The back layer moves the other way, drawn at width - offset and at -offset, each
        // stretched by screen width / 500.
        backCloud.render(new Vector2(Game.kScreenWidth, 0) - cloudOffset, .999f, new Vector2(Game.kScreenWidth / backCloudWidth, 1));
        backCloud.render(-cloudOffset, .999f, new Vector2(Game.kScreenWidth / backCloudWidth, 1));
    }

    /// <summary>
    /// Hands the content manager to the static font loading of both bar types.
    /// </summary>
    public static void loadFonts(ContentManager content)
    {
        PowerBar.loadFonts(content);
        ScoreBar.loadFonts(content);
    }
}
