using Microsoft.Xna.Framework.Audio;

/**
 * A class for storing audio asset data in the content pipeline
 */
public class AudioAsset
{
    public string fileName;
    /// <summary>
    /// Null until loaded; callers reading sound before loading get null.
    /// </summary>
    public SoundEffect sound;

    public AudioAsset(string fileName)
    {
        this.fileName = fileName;
    }
}
