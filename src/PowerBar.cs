/*
 * Manages the player's bolt charges and the shoot-button hold that decides each bolt's strength,
 * drawing a HUD meter and driving pad vibration from the same state. update, called with elapsed
 * milliseconds, waits out any cooldown, times how long shoot is held in seconds, and on release
 * picks a strength of 1, 2 or 3 limited by the remaining charge. fireBolt spends that charge,
 * informs the current LevelBase's score and hand, plays a sound and sets the cooldown. update also
 * compares the score gained between updates to trigger a victory pose, and raises the level's end
 * flags when charge reaches zero.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


public class PowerBar
{
    //Consts
    private int victoryPoseMinimum = 50;

    /// <summary>
    /// Hold-time bounds in seconds: under 1.5 is weak, 1.5 up to 3 is medium, and exactly 3, where
    /// charging is capped, is strong.
    /// </summary>
    private double weakBoltUpperBound = 1.5;
    private double mediumBoltUpperBound = 3;

    private double strongBoltLowerBound = 3;
    private double maxTimeCharging = 3;

    /// <summary>
    /// Charge spent per bolt; the same numbers are passed to fireBolt as the strength.
    /// </summary>
    private int chargeOfWeak = 1;
    private int chargeOfMedium = 2;
    private int chargeOfStrong = 3;

    // Member Variables
    private int maxCharge = 15;
    /// <summary>
    /// Starts at maxCharge (15); addToCharge clamps it at the top only.
    /// </summary>
    private int currentCharge;

    /// <summary>
    /// Seconds the shoot button has been held in the current charge, capped at maxTimeCharging;
    /// zero when no hold is in progress.
    /// </summary>
    private double timeSpentCharging;

    /// <summary>
    /// Holds the score seen at the end of the last full update, and briefly the score gained since
    /// then.
    /// </summary>
    private int currentDestruction;
    /// <summary>
    /// True while a hold that began in an earlier update is still in progress.
    /// </summary>
    private bool shootPressed;
    private Animation[] m_meter = new Animation[4];
    private Animation m_meterBG;
    private static Rectangle meterSize = new Rectangle(0, 0, 238, 112);
    /// <summary>
    /// Places the meter 45 pixels plus its width from the screen's right edge and 10 pixels from
    /// the top.
    /// </summary>
    private Vector2 offset = new Vector2(Game.kScreenWidth - (meterSize.Width + 45), 10);

    /// <summary>
    /// Milliseconds left before update reads input again.
    /// </summary>
    private double cooldownTime;

    public PowerBar()
    {
        currentCharge = maxCharge;
        currentDestruction = 0;
    }
    public void addToCharge(int charge)
    {
        currentCharge += charge;

        if (currentCharge > maxCharge)
        {
            currentCharge = maxCharge;
        }
    }

    /// <summary>
    /// Must run before draw, since the meter animations are null until created here. Each has a
    /// single frame whose source rectangle meterDraw later narrows.
    /// </summary>
    public void loadAssets()
    {
        m_meter[0] = new Animation("powerBarMeter1", 0, false);
        m_meter[0].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.GUI)["powerBarMeter1"], meterSize, 0, Vector2.Zero));

        m_meter[1] = new Animation("powerBarMeter2", 0, false);
        m_meter[1].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.GUI)["powerBarMeter2"], meterSize, 0, Vector2.Zero));

        m_meter[2] = new Animation("powerBarMeter3", 0, false);
        m_meter[2].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.GUI)["powerBarMeter3"], meterSize, 0, Vector2.Zero));

        m_meter[3] = new Animation("powerBarMeter4", 0, false);
        m_meter[3].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.GUI)["powerBarMeter4"], meterSize, 0, Vector2.Zero));

        m_meterBG = new Animation("powerBarMeterBG", 0, false);
        m_meterBG.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.GUI)["powerBarMeterBG"], meterSize, 0, Vector2.Zero));
    }
    public static void loadFonts(ContentManager content)
    {
    
    }

    

    /// <summary>
    /// Draws the background, a bar for the charge left after the current hold, and a tier overlay,
    /// and sets vibration to match that tier.
    /// </summary>
    public void meterDraw()
    {
        m_meterBG.render(offset, Priority.kHUDFar);

        // Hold seconds are subtracted straight from charge: with 15 charge and 1.5 s held the
        // ratio is 0.9, giving 214 of 238 pixels; the Max keeps long holds at low charge from
        // giving a negative width.
        double ratio = (currentCharge - timeSpentCharging) / maxCharge;
        Rectangle meterRect = meterSize;
        meterRect.Width = (int)Math.Max((meterSize.Width * ratio),0);
        m_meter[0].frames[0].sourceRectangle = meterRect;
        m_meter[0].render(offset, Priority.kHUDNear);

        ratio = (double)currentCharge / (double)maxCharge;
        meterRect.Width = (int)(meterSize.Width * ratio);
        
       
        // With no hold in progress the overlay is skipped and both vibration motors are stopped.
        if(timeSpentCharging <= 0) {
            GamePad.SetVibration(Game.getGame().PlayerNum, 0.0f, 0.0f);
            return;
        }
        
        // Strong needs 3 s and at least 3 charge; medium needs 1.5 to under 3 s and at least 2;
        // weak is any hold under 1.5 s. The last two cases fall back when charge is too low for
        // the held tier, e.g. 2.0 s held with 1 charge shows the weak overlay.
        if(timeSpentCharging >= strongBoltLowerBound && currentCharge >= chargeOfStrong) {
            m_meter[3].frames[0].sourceRectangle = meterRect;
            m_meter[3].render(offset, Priority.kHUDMid);
            GamePad.SetVibration(Game.getGame().PlayerNum, 1.0f, 1.0f);
        } 
        else if(timeSpentCharging >= weakBoltUpperBound && timeSpentCharging < mediumBoltUpperBound && currentCharge >= chargeOfMedium && timeSpentCharging <= strongBoltLowerBound) {
            m_meter[2].frames[0].sourceRectangle = meterRect;
            m_meter[2].render(offset, Priority.kHUDMid);
            GamePad.SetVibration(Game.getGame().PlayerNum, 0.0f, 0.7f);
        } 
        else if(timeSpentCharging > 0 && timeSpentCharging < weakBoltUpperBound) {
            m_meter[1].frames[0].sourceRectangle = meterRect;
            m_meter[1].render(offset, Priority.kHUDMid);
            GamePad.SetVibration(Game.getGame().PlayerNum, 0.5f, 0.0f);
        } else if(currentCharge == chargeOfMedium) {
            m_meter[2].frames[0].sourceRectangle = meterRect;
            m_meter[2].render(offset, Priority.kHUDMid);
            GamePad.SetVibration(Game.getGame().PlayerNum, 0.0f, 0.7f);
        } else if(currentCharge == chargeOfWeak) {
            m_meter[1].frames[0].sourceRectangle = meterRect;
            m_meter[1].render(offset, Priority.kHUDMid);
            GamePad.SetVibration(Game.getGame().PlayerNum, 0.5f, 0.0f);
        }
    }

    public void draw()
    {        
        meterDraw();        
      }

    /// <summary>
    /// timeElapsed is in milliseconds: it is subtracted from cooldownTime directly and divided by
    /// 1000 for the hold timer. With no charge left the whole update is skipped.
    /// </summary>
    public void update(double timeElapsed)
    {
        if (currentCharge <= 0)
        {
            return;
        }
        // During cooldown input is not read, so a press or release in that time is seen only after
        // the cooldown has run out.
        if (cooldownTime > 0)
        {
            cooldownTime -= timeElapsed;
            return;
        }

        // Accumulation is checked before the start-of-hold branch, so the update in which the
        // press begins adds no time; at 16.7 ms per update a strong bolt needs about 180 more
        // updates.
        double timeInSec = timeElapsed / 1000.0;

        //check to see if need to start charging state
        if (InputManager.getSingleton().getControlState(InputManager.SHOOT_BUTTON) && shootPressed)
        {//time to increment the charge state
            // Clamping to exactly maxTimeCharging lets the release check below detect the strong
            // tier with ==.
            if (timeSpentCharging + timeInSec < maxTimeCharging)
            {
                timeSpentCharging += timeInSec;
            }
            else
            {
                timeSpentCharging = maxTimeCharging;
            }
        }

        //make sure state is still being pressed otherwise it will fire
        if (InputManager.getSingleton().getControlState(InputManager.SHOOT_BUTTON) && !shootPressed)
        {
            shootPressed = true;
            timeSpentCharging = 0;
        }

        // currentDestruction held the score stored at the end of the last full update, so this
        // gives the gain since then: 200 stored and 260 now gives 60, which reaches
        // victoryPoseMinimum.
        currentDestruction = ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Score.getScore() - currentDestruction;
        // Release ends the hold and fires once. The three time ranges do not overlap, and each
        // keeps the cost within the charge left: a 3 s hold with 2 charge fires medium, and with 1
        // charge fires weak.
        if (!InputManager.getSingleton().getControlState(InputManager.SHOOT_BUTTON) && shootPressed)
        {
            shootPressed = false;
            //else if button is release check to see how long the key was down to determine which state 
            if (timeSpentCharging < weakBoltUpperBound)
            {
                fireBolt(chargeOfWeak);
            }
            if (timeSpentCharging >= weakBoltUpperBound && timeSpentCharging < mediumBoltUpperBound)
            {
                if (currentCharge < chargeOfMedium)
                {
                    fireBolt(chargeOfWeak);
                }
                else
                {
                    fireBolt(chargeOfMedium);
                }
            }
            if (timeSpentCharging == strongBoltLowerBound)//out of time
            {
                if (currentCharge < chargeOfStrong && currentCharge > chargeOfWeak)
                {
                    fireBolt(chargeOfMedium);
                }
                else if (currentCharge < chargeOfStrong && currentCharge < chargeOfMedium)
                {
                    fireBolt(chargeOfWeak);
                }
                else
                {
                    fireBolt(chargeOfStrong);
                }
            }
        }

        if (currentDestruction >= this.victoryPoseMinimum)
        {
            ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Hand.setVictoryAnimation();
        }

        ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Hand.setAnimations();

        // Stored after the bolt, so score from this update's shot counts toward the next
        // comparison.
        currentDestruction = ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Score.getScore();

        // Zero charge is seen here only in the update whose bolt spent the last charge, since
        // later updates return at the top.
        if (currentCharge == 0)
        {
            ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Hand.setVictoryAnimation();
            ((LevelBase)Game.getGame().getEnvStack().currentEnv()).gameEnded = true;
            ((LevelBase)Game.getGame().getEnvStack().currentEnv()).restartEndWait = true;
        } 
        else if (((LevelBase)Game.getGame().getEnvStack().currentEnv()).gameEnded && currentCharge != 0)
        {
            ((LevelBase)Game.getGame().getEnvStack().currentEnv()).gameEnded = false;
            ((LevelBase)Game.getGame().getEnvStack().currentEnv()).restartEndWait = false;
        }
    }


    /// <summary>
    /// Outside freeplay the strength is taken from the charge; in freeplay the charge never drops.
    /// Resetting the hold time removes the meter overlay.
    /// </summary>
    public void fireBolt(int strength) 
    {    
        if(!((LevelBase)Game.getGame().getEnvStack().currentEnv()).freeplay)
        {
            currentCharge -= strength;
        }

        timeSpentCharging = 0;

        ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Score.boltShot(strength);
        ((LevelBase)Game.getGame().getEnvStack().currentEnv()).Hand.shootLightning(strength);

        //change type
        switch(strength) {
            // Cooldown in milliseconds grows with strength; a strength other than 1 to 3 sets no
            // cooldown and plays no sound.
            case 1:
                cooldownTime = 300;
                Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["weak_charge"].sound);
                break;
            case 2:
                cooldownTime = 600;
                Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["medium_charge"].sound);
                break;
            case 3:
                cooldownTime = 1000;
                Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["strong_charge"].sound);
   
                break;
        }
    }
}
