static class Program
{
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    static void Main(string[] args)
    {
        // Hands control to the game loop; Run returns only when the game exits.
        Game.getGame().Run();
        
    }
}
