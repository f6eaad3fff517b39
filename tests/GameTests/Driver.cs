using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the one real Game frame by frame and feeds it keys the way SDL would.
/// </summary>
public static class Driver
{
    /// <summary>
    /// The keys held down, as the window's events leave them.
    /// </summary>
    public static List<Keys> s_keys;

    private static object platformOf(Game game)
    {
        return typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
    }

    public static Game game()
    {
        Game game = Game.getGame();
        if (s_keys == null)
        {
            game.RunOneFrame();
            // No window manager hands the window focus under Xvfb, and Game.Update only runs the
            // screens while the window is active.
            object platform = platformOf(game);
            platform.GetType().GetProperty("IsActive").SetValue(platform, true);
            s_keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }
        return game;
    }

    /// <summary>
    /// Drawing under software GL is slow enough to make the fixed-step loop run several updates a
    /// frame, so frames are drawn only for screens whose logic runs in render.
    /// </summary>
    public static void frames(int count, bool draw = false)
    {
        for (int i = 0; i < count; i++)
        {
            if (!draw)
            {
                game().SuppressDraw();
            }
            game().RunOneFrame();
        }
    }

    public static void hold(Keys key, int count)
    {
        game();
        s_keys.Add(key);
        frames(count);
        s_keys.Remove(key);
        frames(1);
    }

    /// <summary>
    /// Clicks a mouse button at a point of the display, which the game reads from the X server.
    /// </summary>
    public static void click(int x, int y, int button)
    {
        game();
        foreach (string action in new string[] { "mousemove " + x + " " + y + " mousedown " + button, "mouseup " + button })
        {
            System.Diagnostics.Process.Start("xdotool", action).WaitForExit();
            // SDL sees the mouse change only once it has read the X server's events, which the
            // platform's own loop does between frames.
            object platform = platformOf(game());
            platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(platform, null);
            frames(2);
        }
    }

    public static void press(Keys key)
    {
        hold(key, 1);
    }

    /// <summary>
    /// Replaces every screen with env, as the game's own popAll does.
    /// </summary>
    public static EnvBase show(System.Func<EnvBase> env)
    {
        game().getEnvStack().popAll(env());
        frames(1);
        return game().getEnvStack().currentEnv();
    }

    public static T get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }

    public static void set(object owner, string field, object value)
    {
        owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(owner, value);
    }
}
