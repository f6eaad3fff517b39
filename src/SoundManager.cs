/*
 * Plays sound effects while tracking at most one looping instance, so starting a new loop stops
 * the previous one. Non-looping plays go through SoundEffect.Play and are not tracked, so
 * stopSound cannot stop them.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

public class SoundManager
{
    private SoundEffect currentSound;
    private SoundEffectInstance currentSoundInstance;

    public SoundManager() { }

    /// <summary>
    /// Always loops and replaces the tracked instance, stopping the previous one first.
    /// </summary>
    public void playSound(SoundEffect sound, float volume)
    {
        // currentSound is replaced before the null check, so passing null clears it but leaves any
        // running loop playing.
        currentSound = sound;
        if (currentSound != null)
        {
            // Stops the old loop before replacing the reference. Otherwise it would keep playing
            // with no way left to stop it.
            stopSound();
            SoundEffectInstance i = currentSound.CreateInstance();
            i.IsLooped = true;
            i.Volume = volume;
            i.Play();

            currentSoundInstance = i;
        }
    }

    public void playSound(SoundEffect sound, float volume, bool loop)
    {
        currentSound = sound;
        if (currentSound != null)
        {
            if (loop == true)
            {
                stopSound();
                SoundEffectInstance i = currentSound.CreateInstance();
                i.IsLooped = true;
                i.Volume = volume;
                i.Play();

                currentSoundInstance = i;
            }
            else
            {
                // This play is not stored, and any earlier loop keeps playing.
                currentSound.Play(volume, 0.0f, 0.0f);
            }
        }
    }

    public void playOneSoundEffect(SoundEffect sound, float volume = 1.0f)
    {
        // Leaves currentSound and the tracked instance untouched.
        sound.Play(volume, 0.0f, 0.0f);
    }

    public void stopSound()
    {
        if (currentSoundInstance != null)
        {
            // Passing true stops the instance immediately. The reference is kept afterwards.
            currentSoundInstance.Stop(true);
        }
    }
}
