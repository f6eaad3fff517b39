static class Program
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    static void Main(string[] args)
    {
        // Hands control to the game loop; Run returns only when the game exits.
        Game.getGame().StartEnv = args.Length > 0 ? args[0] : null;
        Game.getGame().Run();
        
    }
}
