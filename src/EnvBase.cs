/*
 * Forms the base for screens on the game's environment stack and holds the file routines they
 * share. Spawn point lists for a level are written to and read from a binary file under
 * Content/levels, named from Levels.s_names, and there is a text variant meant for reading by eye.
 * The unlocked level number goes to a file in a storage container on the chosen save device. The
 * spawn point save and load use the same field order, so the two must change together. update and
 * render are empty here for subclasses to override.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

public class EnvBase
{
    /// <summary>
    /// Taken once at construction, so Game must have created its EnvStack before any screen is
    /// built; LoadContent assigns it before it constructs the first screen.
    /// </summary>
    protected EnvStack m_parentStack;

    public EnvBase()
    {
        m_parentStack = Game.getGame().getEnvStack();
    }

    /// <summary>
    /// File layout: a 4-byte count, then for each point seven 4-byte floats (position X, Y, Z,
    /// topLeft X, Y, bottomRight X, Y), a 1-byte bool and a 2-byte type, 31 bytes each; three
    /// points make 4 + 93 = 97 bytes.
    /// </summary>
    public static void SaveSpawnList(List<SpawnPoint> list, Levels.List level)
    {
        //saves a gather list of spawn points to Content folder
        try
        {
            // Create truncates any existing file for this level. The file is closed on leaving
            // this block, also when an error cuts the writing short.
            using System.IO.FileStream file = new System.IO.FileStream(System.IO.Path.Combine("Content", "levels", Levels.s_names[(int)level]), System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Write);

            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(file);

            //first write length of list
            writer.Write(list.Count);

            //contents of list
            for (int i = 0; i < list.Count; i++)
            {
                Vector3 position = list[i].getPosition();
                Vector2 topLeft = list[i].getTopLeft();
                Vector2 bottomRight = list[i].getBottomRight();
                bool isActive = list[i].isActive();
                // The type is stored as a 16-bit number, so the enum value must fit in a short;
                // LoadSpawnList casts it back.
                short type = (short)list[i].getType();
                writer.Write(position.X);
                writer.Write(position.Y);
                writer.Write(position.Z);
                writer.Write(topLeft.X);
                writer.Write(topLeft.Y);
                writer.Write(bottomRight.X);
                writer.Write(bottomRight.Y);
                writer.Write(isActive);
                writer.Write(type);
            }
            writer.Close();
        }
        catch (System.IO.IOException e)
        {
            // A failed save is reported in red on the console instead of being thrown; any part
            // already written stays in the truncated file.
            Game.getGame().getConsole().print("Level not saved: " + e.Message, Color.Red);
        }
    }

    /// <summary>
    /// Returns an empty list when the file is missing. End of stream also counts as an IOException,
    /// so a file cut short yields the points read before the cut instead of an error.
    /// </summary>
    public static List<SpawnPoint> LoadSpawnList(Levels.List level)
    {
        //loads a gather list of spawn points to Content folder
        List<SpawnPoint> resultList = new List<SpawnPoint>();
        try
        {
            using System.IO.FileStream file = new System.IO.FileStream(System.IO.Path.Combine("Content", "levels", Levels.s_names[(int)level]), System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);

            System.IO.BinaryReader reader = new System.IO.BinaryReader(file);
            reader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

            int listCount = reader.ReadInt32();

            // The vectors are reused for every record; they are structs, so each SpawnPoint is
            // given its own copy of the values.
            Vector3 position = new Vector3();
            Vector2 topLeft = new Vector2();
            Vector2 bottomRight = new Vector2();

            for (int i = 0; i < listCount; i++)
            {
                position.X = reader.ReadSingle();
                position.Y = reader.ReadSingle();
                position.Z = reader.ReadSingle();
                topLeft.X = reader.ReadSingle();
                topLeft.Y = reader.ReadSingle();
                bottomRight.X = reader.ReadSingle();
                bottomRight.Y = reader.ReadSingle();
                bool isActive = reader.ReadBoolean();
                short type = reader.ReadInt16();

                resultList.Add(new SpawnPoint(position, topLeft, bottomRight, isActive, (ObjectFactory.TypeEnum)type));
            }
            reader.Close();
        }
        catch (System.IO.IOException)
        {
        }

        return resultList;
    }

    /// <summary>
    /// Marks level as unlocked in memory and then writes it to the UnlockedLevel file, but only
    /// when a connected save device and a signed-in gamer for PlayerNum are present. In trial mode
    /// neither step happens.
    /// </summary>
    public static void SaveUnlockedLevel(int level)
    {
        if (!Guide.IsTrialMode)
        Levels.unlockedLevel = level;

        StorageContainer container = null;

        //Open up the container or create new as needed
        if (Game.getGame().SaveDevice != null && Game.getGame().SaveDevice.IsConnected && Gamer.SignedInGamers[Game.getGame().PlayerNum] != null && !Guide.IsTrialMode)
        {
            // Open a storage container.
            IAsyncResult result = Game.getGame().SaveDevice.BeginOpenContainer("The Angry Hand of God", null, null);

            // Wait for the WaitHandle to become signaled.
            result.AsyncWaitHandle.WaitOne();

            container = Game.getGame().SaveDevice.EndOpenContainer(result);
        }
        else
        {
            // With a device that is set but disconnected, AskSaveLoc is raised; with no device, no
            // gamer or in trial mode, nothing is written.
            if (Game.getGame().SaveDevice != null && !Game.getGame().SaveDevice.IsConnected)
            {
                Game.getGame().AskSaveLoc = true;
            }
            return;
        }

        // Create the file.
        string filename = "UnlockedLevel";
        try
        {
            // CreateFile replaces any earlier file; its content is a single 4-byte int.
            using (System.IO.Stream stream = container.CreateFile(filename))
            {
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream))
                {
                    writer.Write(level);
                }
            }
        }
        catch (System.IO.IOException)
        {
            container.Dispose();
            return;
        }

        container.Dispose();
    }

    /// <summary>
    /// Opens the same container name and file that SaveUnlockedLevel writes, blocking until the
    /// container is open.
    /// </summary>
    public static int LoadUnlockedLevel(StorageDevice savedevice)
    {
        IAsyncResult result = savedevice.BeginOpenContainer("The Angry Hand of God", null, null);
 
        // Wait for the WaitHandle to become signaled.
        result.AsyncWaitHandle.WaitOne();

        StorageContainer container = savedevice.EndOpenContainer(result);

        int level;
        try
        {
            using System.IO.Stream file = container.OpenFile("UnlockedLevel", System.IO.FileMode.Open);
            System.IO.BinaryReader reader = new System.IO.BinaryReader(file);
            reader.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

            level = reader.ReadInt32();

            reader.Close();
        }
        catch (System.IO.FileNotFoundException)
        {
            // A missing file is created holding 0 through SaveUnlockedLevel, which opens a
            // container of its own, so this one is disposed first. Outside trial mode that call
            // also sets Levels.unlockedLevel to 0. This catch must stay above the IOException one,
            // since FileNotFoundException derives from it.
            container.Dispose();
            SaveUnlockedLevel(0);
            level = 0;
        }
        catch (System.IO.IOException)
        {
            // Other read errors, such as a file too short for an int, return 0 without rewriting
            // the file.
            level = 0;
        }
        container.Dispose();
        return level;
    }

    //Debug text log of spawn points, readable on PC
    public static void SaveSpawnLog(List<SpawnPoint> list, Levels.List level)
    {
        //saves a gather list of spawn points to Content folder
        try
        {
            using System.IO.FileStream file = new System.IO.FileStream(System.IO.Path.Combine("Content", "levels", Levels.s_names[(int)level] + "Log.txt"), System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Write);

            // Writes the same records as SaveSpawnList, one field per line with a dashed separator
            // and the enum name next to its number, to the level's name plus Log.txt; I/O errors
            // are ignored.
            System.IO.StreamWriter writer = new System.IO.StreamWriter(file);

            //first write length of list
            writer.WriteLine("Count: " + list.Count);

            //contents of list
            for (int i = 0; i < list.Count; i++)
            {
                writer.WriteLine("------------------------------");
                Vector3 position = list[i].getPosition();
                Vector2 topLeft = list[i].getTopLeft();
                Vector2 bottomRight = list[i].getBottomRight();
                bool isActive = list[i].isActive();
                short type = (short)list[i].getType();
                string typeName = list[i].getType().ToString();
                writer.WriteLine("position.X: " + position.X);
                writer.WriteLine("position.Y: " + position.Y);
                writer.WriteLine("position.Z: " + position.Z);
                writer.WriteLine("topLeft.X: " + topLeft.X);
                writer.WriteLine("topLeft.Y: " + topLeft.Y);
                writer.WriteLine("bottomRight.X: " + bottomRight.X);
                writer.WriteLine("bottomRight.Y: " + bottomRight.Y);
                writer.WriteLine("isActive: " + isActive);
                writer.WriteLine("type: " + type);
                writer.WriteLine("typeName: " + typeName);
            }
            writer.Close();
        }
        catch (System.IO.IOException)
        {
        }
    }

    /// <summary>
    /// Empty defaults; screens override the ones they need.
    /// </summary>
    public virtual void update(double dt)
    {
    }

    public virtual void render()
    {

    }
}
