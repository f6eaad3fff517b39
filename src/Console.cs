/*
 * On-screen message log that keeps at most kMaxEntries lines, fades each out over kEntryLifetime
 * milliseconds and drops it when its time runs out. print adds entries, update ages them by the
 * elapsed time, and render draws them top-down over tinted background strips when Game.kConsoleOn
 * is set. render draws through the game's shared SpriteBatch, so it must run between that batch's
 * Begin and End.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;


public class Console
{
    private class Entry
    {
        public string  m_text;
        public Color   m_bgColor;
        public Color   m_color;
        public double  m_lifetime;

        public Entry(string text, Color color, Color bgColor)
        {
            m_text      = text;
            m_bgColor   = bgColor;
            m_color     = color;
            m_lifetime  = kEntryLifetime;
        }

        /// <summary>
        /// Returns false once lifetime drops below zero. Alpha falls linearly: with 2500 of 5000 ms
        /// left, 255 × 0.5 = 127.5 truncates to 127.
        /// </summary>
        public bool update(double dt)
        {
            m_lifetime -= dt;
            m_color.A = (byte)(255 * (m_lifetime / kEntryLifetime));
            if(m_lifetime < 0) return false;

            return true;
        }

        public static double kEntryLifetime = 5000; // ms
    }
    public const int kMaxEntries = 10;
    /// <summary>
    /// Horizontal scale applied to the background texture, not a character count.
    /// </summary>
    private static int kConsoleWidth = 50;

    private SpriteFont          m_font;
    private List<Entry>         m_entryList;

    public Console(ContentManager content)
    {
         m_entryList = new List<Entry>();
         m_font = content.Load<SpriteFont>("fonts/Console");
    }

    public void print(string text, Color color, Color bgColor)
    {
        // Drops the oldest lines first, so the list never exceeds kMaxEntries.
        while(m_entryList.Count >= kMaxEntries)
            m_entryList.RemoveAt(0);

        m_entryList.Add(new Entry(text, color, bgColor));
    }

    public void print(string text, Color color)
    {
        print(text, color, Color.Black);
    }

    public void print(string text)
    {
        print(text, Color.White, Color.Black);
    }

    public void update(double dt)
    {
        // Expired entries are gathered first because removing from m_entryList inside its own
        // foreach would throw.
        List<Entry> removalList = new List<Entry>();

        foreach(Entry entry in m_entryList)
        {
            bool valid = entry.update(dt);

            if(!valid)
                removalList.Add(entry);
        }

        foreach(Entry entry in removalList)
            m_entryList.Remove(entry);
    }

    public void render()
    {
        // A hidden console still ages entries in update, so messages can expire unseen.
        if(!Game.kConsoleOn)
            return;

        Texture2D consoleBg = Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.OUTLINE).get("outline").spriteSheet;
        int yOffset = 0;
        foreach(Entry entry in m_entryList)
        {
            // Each line sits 16 pixels below the last; the background is the outline texture
            // scaled 50 by 2 and tinted with the entry's background colour.
            Game.getGame().getSpriteBatch().Draw(consoleBg,
                new Vector2(0, 16*yOffset),
                null,
                entry.m_bgColor,
                0, new Vector2(0, 0),
                new Vector2(kConsoleWidth, 2),
                SpriteEffects.None,
                Priority.kConsoleFar);

            // Text uses kConsoleNear, a separate depth from its background at kConsoleFar.
            Game.getGame().getSpriteBatch().DrawString(m_font,
                entry.m_text,
                new Vector2(0, 16*yOffset),
                entry.m_color,
                0, new Vector2(0, 0), 1,
                SpriteEffects.None,
                Priority.kConsoleNear);
            yOffset++;
        }
    }
}
