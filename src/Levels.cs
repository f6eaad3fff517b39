/// <summary>
/// Holds the level name table and an enum whose first six values index it in order. kTutorial
/// equals TUTORIAL_POS, and kConsole lies beyond the table.
/// </summary>
public class Levels
{
    public static int unlockedLevel = 0; // players can only play unlocked levels
	public static int TUTORIAL_POS = 5;

    public static string[] s_names = new string[] 
    {
        // Stage Files
        "HandOfThor",
        "HandOfThor2",
        "HandOfThor3",
        "HandOfThor4",
		"CountFiller",
		"Tutorial"
    };

    public enum List
    {
        kHandOfThor,
        kHandOfThor2,
        kHandOfThor3,
        kHandOfThor4,
		kCount,
		kTutorial,
        kConsole = 10
    };
}
