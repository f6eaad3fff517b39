using Microsoft.Xna.Framework.Graphics;

/**
 * A class for storing visual asset data in the contentpipeline
 */
public class Asset
{
    public string fileName;              //Where to find the texture
    /// <summary>
    /// Null until the texture is loaded; only the file name is set here.
    /// </summary>
    public Texture2D spriteSheet;        //The texture we want to hold on to

    public Asset(string fileName)
    {
        this.fileName = fileName;
    }
}
