/*
 * Runs the front-end menu as an environment that shows one screen at a time: start, main, level
 * select, instructions, credits or unlock. A set of boolean flags picks the screen. update reads
 * just-pressed buttons and a throttled analog stick, then moves the highlight or calls
 * executeButton or cancelButton. Those methods switch flags, push a faded-out level onto the
 * parent stack, or pop every environment. When play is chosen by a signed-in full-version player,
 * Game.AskSaveLoc is raised. update then opens the storage selector asynchronously, polls it until
 * it completes, reconciles the unlocked level with the save device, and only then shows level
 * select. render draws the current screen's background, then locked banners, the selection arm and
 * overlay pages.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

class MenuBase:EnvBase
{
    private Rectangle startScreenRectangle = new Rectangle(0, 0, Game.kScreenWidth, Game.kScreenHeight);

	/// <summary>
	/// The main menu highlight wraps over indices 0 to 3, while the level screen wraps over 0 to 4.
	/// </summary>
	private int mainMenuOptionCount = 4;
	private Rectangle mainMenuScreenRectangle = new Rectangle(0,0,Game.kScreenWidth,Game.kScreenHeight);
	private Rectangle levelMenuScreenRectangle = new Rectangle(0,0,Game.kScreenWidth,Game.kScreenHeight);
    private Rectangle levelLockedRectangle = new Rectangle(0, 0, 319, 49);
    /// <summary>
    /// Level i's locked banner is drawn at entry i, each 80 px lower and 9 px further right than
    /// the one before.
    /// </summary>
    private Vector2[] levelLockedPosition = new Vector2[]{
        new Vector2(100,200),
        new Vector2(109,280),
        new Vector2(118,360),
        new Vector2(127,440)
    };
    private Animation[] levelLockedAnimation = new Animation[4];
	

		
	/// <summary>
	/// The selection arm sprites are indexed by the current button on both the main and level
	/// screens. Entry 4 is reached only on the level screen, where it marks the back option.
	/// </summary>
	private Rectangle[] mainMenuSelectionRectangle = new Rectangle[]{
		new Rectangle(0,0,409,369),
		new Rectangle(0,0,501,296),
		new Rectangle(0,0,501,264),
		new Rectangle(0,0,501,264),
		new Rectangle(0,0,497,283)
	};
	private Vector2[] mainMenuSelectionPosition = new Vector2[]{
		new Vector2(377,205),
		new Vector2(326,282),
		new Vector2(292,352),
		new Vector2(274,381),
		new Vector2(284,442)
	};

	private Animation[] mainMenuSelectionAnimation = new Animation[5];
	
	/// <summary>
	/// Pages are shown in order, and the last page returns to the main menu.
	/// </summary>
	private int instructionScreenCount = 3;
	private Rectangle instructionsScreenRectangle = new Rectangle(0,0,537,682);
	private Vector2 instructionsScreenPosition = new Vector2(372,19);
	private Animation[] instructionsScreenAnimation = new Animation[3];
	
	
	private Rectangle creditsScreenRectangle = new Rectangle(0,0,537,682);
	private Vector2 creditsScreenPosition = new Vector2(372,19);
	
	private Rectangle unlockScreenRectangle = new Rectangle(0, 0, Game.kScreenWidth, Game.kScreenHeight);
	
	
	/// <summary>
	/// At most one of these flags is true at a time. Every transition clears the current flag
	/// before or while setting the next, and quitting from main clears all of them.
	/// </summary>
	private bool isStartScreen;
	private bool isMainScreen;
	private bool isLevelScreen;
	private bool isInstructionsScreen;
	private int instructionScreenNo;
	private bool isCreditsScreen;
    private bool isUnlockScreen;
    /// <summary>
    /// This is set when a different signed-in gamer replaces an earlier one. It makes the next
    /// storage selection load progress from the save instead of merging with what is in memory.
    /// </summary>
    private bool playerswitched;

	
	/// <summary>
	/// Counts down by dt each update. When it reaches zero or less, the analog stick is read once
	/// and the counter resets to scrollTime (200, in dt's units), so holding the stick moves the
	/// highlight at most once per period.
	/// </summary>
	private double timeBetweenScrolling = 200;
	private double scrollTime = 200;
	
	private int currentMainMenuButtonIndex;
	private int currentLevelMenuButtonIndex;
    private int unlockedLevel;
	
	private Animation startScreenAnimation;
	private Animation mainMenuScreenAnimation;
	private Animation levelMenuScreenAnimation;
	private Animation creditsScreenAnimation;
    private Animation unlockScreenAnimation;
	
	
	/// <summary>
	/// Assets are loaded first because render relies on them. StartUp takes priority over Unlock,
	/// and if neither is set the menu opens on the main screen. Any playing sound is stopped before
	/// the menu music starts at volume 0.8.
	/// </summary>
	public MenuBase()
	{
		loadAssets();
		if(Game.getGame().StartUp)
		{
			isStartScreen = true;
		}
        else if (Game.getGame().Unlock)
        {
            isUnlockScreen = true;
        }
		else
		{
			isMainScreen = true;
		}
        Game.getGame().getSoundManager().stopSound();
        Game.getGame().getSoundManager().playSound(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.MENU_MUSIC)["mainMenuMusic"].sound, 0.8f);
	}
	
	/// <summary>
	/// Each screen is a one-frame, non-looping Animation built from a MENU asset. Its rectangle
	/// sets the source size, and its origin is the top-left corner.
	/// </summary>
	private void loadAssets()
	{
		startScreenAnimation = new Animation("startScreen",0,false);
		startScreenAnimation.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["startScreenGUI"],mainMenuScreenRectangle,0,new Vector2(0,0)));
			
		mainMenuScreenAnimation = new Animation("mainScreen",0,false);
		mainMenuScreenAnimation.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["mainMenuGUI"],mainMenuScreenRectangle,0,new Vector2(0,0)));
		
		levelMenuScreenAnimation = new Animation("levelScreen",0,false);
		levelMenuScreenAnimation.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["levelMenuGUI"],levelMenuScreenRectangle,0,new Vector2(0,0)));


        // The four locked banners share one texture but get separate Animation instances, one for
        // each level slot.
        for (int i = 0; i < 4; i++)
        {
            levelLockedAnimation[i] = new Animation("levelLocked" + i, 0, false);
            levelLockedAnimation[i].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["levelMenuGUILocked"], levelLockedRectangle, 0, new Vector2(0, 0)));
        }
		
		 instructionsScreenAnimation[0] = new Animation("instructionsScreen1",0,false);
        instructionsScreenAnimation[0].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["instructionsMenu1"],instructionsScreenRectangle,0,new Vector2(0,0)));
		
		 instructionsScreenAnimation[1] = new Animation("instructionsScreen2",0,false);
        instructionsScreenAnimation[1].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["instructionsMenu2"],instructionsScreenRectangle,0,new Vector2(0,0)));
		
		 instructionsScreenAnimation[2] = new Animation("instructionsScreen3",0,false);
        instructionsScreenAnimation[2].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["instructionsMenu3"],instructionsScreenRectangle,0,new Vector2(0,0)));
		
		
		creditsScreenAnimation = new Animation("creditsScreen",0,false);
		creditsScreenAnimation.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["creditsMenu"],creditsScreenRectangle,0,new Vector2(0,0)));
		
		
		
		
		 mainMenuSelectionAnimation[0] = new Animation("mainScreenSel1",0,false);
        mainMenuSelectionAnimation[0].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["mainMenuGUIArm1"],mainMenuSelectionRectangle[0],0,new Vector2(0,0)));
		
		 mainMenuSelectionAnimation[1] = new Animation("mainScreenSel2",0,false);
        mainMenuSelectionAnimation[1].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["mainMenuGUIArm2"],mainMenuSelectionRectangle[1],0,new Vector2(0,0)));
		
		 mainMenuSelectionAnimation[2] = new Animation("mainScreenSel3",0,false);
        mainMenuSelectionAnimation[2].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["mainMenuGUIArm3"],mainMenuSelectionRectangle[2],0,new Vector2(0,0)));
		
		 mainMenuSelectionAnimation[3] = new Animation("mainScreenSel4",0,false);
        mainMenuSelectionAnimation[3].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["mainMenuGUIArm4"],mainMenuSelectionRectangle[3],0,new Vector2(0,0)));
		
		 mainMenuSelectionAnimation[4] = new Animation("mainScreenSel5",0,false);
        mainMenuSelectionAnimation[4].addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["mainMenuGUIArm5"],mainMenuSelectionRectangle[4],0,new Vector2(0,0)));
        
        unlockScreenAnimation = new Animation("unlockScreen", 0, false);
        unlockScreenAnimation.addFrame(new Frame(Game.getGame().getAssetLibrary().get(AssetLibrary.assetType.MENU)["unlockScreenGUI"], mainMenuScreenRectangle, 0, new Vector2(0, 0)));
		
	}
	/// <summary>
	/// 'u' decrements and 'd' increments the index of whichever list is active, wrapping at the
	/// ends. For example, on the level screen 'u' at 0 gives 4 and 'd' at 4 gives 0. The select
	/// sound plays for every call.
	/// </summary>
	private void updateArrowPosition(char direction)
	{
		
		if(direction == 'u')
		{
			if(isMainScreen)
			{
				currentMainMenuButtonIndex--;
				if(currentMainMenuButtonIndex < 0)
				{
					currentMainMenuButtonIndex = mainMenuOptionCount-1;
				}
			}
			else if(isLevelScreen)
			{
				currentLevelMenuButtonIndex--;
				if(currentLevelMenuButtonIndex < 0)
				{
					currentLevelMenuButtonIndex = 4;
				}
			}
		}
		if(direction == 'd')
		{
			if(isMainScreen)
			{
			    currentMainMenuButtonIndex++;
				if(currentMainMenuButtonIndex > mainMenuOptionCount-1)
				{
					currentMainMenuButtonIndex = 0;
				}
			}
			else if(isLevelScreen)
			{
			    currentLevelMenuButtonIndex++;
				if(currentLevelMenuButtonIndex > 4)
				{
					currentLevelMenuButtonIndex = 0;
				}
			}
		}
        Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["menu_select"].sound, 1);
	}
	/// <summary>
	/// Acts on the first screen flag that is set, checked in a fixed order, then plays the select
	/// sound unless a locked level was chosen.
	/// </summary>
	private void executeButton()
	{
		bool playsound = true;
		if(isStartScreen)
		{
            // If no gamer is signed in for PlayerNum, the sign-in guide opens. The menu moves to
            // the main screen either way, and clearing StartUp means a later menu will not open on
            // the start screen again.
            SignedInGamer gamer = Gamer.SignedInGamers[Game.getGame().PlayerNum];
                   if (gamer == null)
                   {
                          Guide.ShowSignIn(1,false);
                   }
                   isStartScreen = false;
                   isMainScreen = true;
                   Game.getGame().StartUp = false;
		}
       else if (isMainScreen)
		{
            // Play switches to level select for now, then may switch back. In the full version
            // with a signed-in gamer, it returns to main and sets AskSaveLoc when there is no
            // connected save device, or when the signed-in gamer differs from the stored one.
            // update then opens the selector and shows level select once it finishes.
            if (currentMainMenuButtonIndex == 0)
			{
				isMainScreen = false;
				isLevelScreen  = true;
                if (Guide.IsTrialMode == false &&
					(Game.getGame().SaveDevice == null || !Game.getGame().SaveDevice.IsConnected) &&
					Gamer.SignedInGamers[Game.getGame().PlayerNum] != null)
				{
					isMainScreen = true;
					isLevelScreen = false;
                    Game.getGame().Gamer = Gamer.SignedInGamers[Game.getGame().PlayerNum];
                    Game.getGame().AskSaveLoc = true;
                }
                else if (Guide.IsTrialMode == false &&
                         Gamer.SignedInGamers[Game.getGame().PlayerNum] != null &&
                         Gamer.SignedInGamers[Game.getGame().PlayerNum] != Game.getGame().Gamer)
				{
                    isMainScreen = true;
                    isLevelScreen = false;
					// playerswitched is raised only when a previous gamer existed. A first sign-in
					// merges progress instead of overwriting it.
					if(Game.getGame().Gamer != null)
					{
						playerswitched = true;
					}
                    Game.getGame().Gamer = Gamer.SignedInGamers[Game.getGame().PlayerNum];
                    Game.getGame().AskSaveLoc = true;
				}
				currentLevelMenuButtonIndex = 0;
			
			}
            else if (currentMainMenuButtonIndex == 1)
			{
			    // The tutorial is pushed as a level wrapped in a 2000-long fade-out.
			    m_parentStack.push(new FadeOutEnv(new LevelBase((Levels.List)Levels.TUTORIAL_POS,true),2000));
			}
			else if(currentMainMenuButtonIndex == 2)
			{
				isMainScreen = false;
				isCreditsScreen = true;
				
			}
			else if(currentMainMenuButtonIndex == 3)
			{
                // Quitting pops the whole parent stack and leaves no screen flag set.
                m_parentStack.popAll();
				isMainScreen = false;
			}
		}
		else if(isLevelScreen)
		{
            // Index 4 is back. Lower indices start a level only if they are at or below
            // Levels.unlockedLevel. For example, with unlockedLevel 1, indices 0 and 1 start
            // levels, while 2 and 3 play the bad-select sound and suppress the normal one.
            if (currentLevelMenuButtonIndex != 4 && currentLevelMenuButtonIndex <= Levels.unlockedLevel)
			{
			    m_parentStack.push(new FadeOutEnv(new LevelBase((Levels.List)currentLevelMenuButtonIndex),2000));

				
			}
			else if(currentLevelMenuButtonIndex == 4)
			{
				isMainScreen = true;
				isLevelScreen = false;
			}
            else
            {
                playsound = false;
                Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["bad_menu_select"].sound, 1);
            }
		}
		else if(isInstructionsScreen)
		{
			if(instructionScreenNo < instructionScreenCount-1)
			{
				instructionScreenNo++;
			}
			else
			{
				isMainScreen = true;
				isInstructionsScreen = false;
			}
		}
		else if(isCreditsScreen)
		{
			isMainScreen = true;
			isCreditsScreen = false;
		}
        else if(isUnlockScreen)
        {
            isMainScreen = true;
            isUnlockScreen = false;
        }
		if (playsound == true)
		{
            Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["menu_select"].sound, 1);
		}
	}
	/// <summary>
	/// B returns to the main screen from every screen except main, where it does nothing. On the
	/// start screen it behaves the same as confirm.
	/// </summary>
	private void cancelButton()
	{
		bool playsound = true;
		if (isStartScreen)
		{
			SignedInGamer gamer = Gamer.SignedInGamers[Game.getGame().PlayerNum];
			if (gamer == null)
			{
				Guide.ShowSignIn(1, false);
			}
			isStartScreen = false;
			isMainScreen = true;
			Game.getGame().StartUp = false;
		}
		else if(isMainScreen)
		{
		}
		else if(isLevelScreen)
		{
		    isMainScreen = true;
			isLevelScreen = false;
		}
		else if(isInstructionsScreen)
		{
			isMainScreen = true;
			isInstructionsScreen = false;
		}
		else if(isCreditsScreen)
		{
			isMainScreen = true;
			isCreditsScreen = false;
		}
        else if(isUnlockScreen)
        {
            isMainScreen = true;
            isUnlockScreen = false;
        }
		if (playsound == true)
		{
            Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["menu_select"].sound, 1);
		}
	}
	
	/// <summary>
	/// Each render call passes a layer value: 0.06 for backgrounds, 0.055 for locked banners, 0.05
	/// for the selection arm and 0.04 for overlay pages. Instructions and credits are drawn over
	/// the main menu background and arm.
	/// </summary>
	public override void render()
	{
		base.render();
		
        if (isStartScreen)
        {
            startScreenAnimation.render(new Vector2(0, 0), 0.06f);
        }
		if(isMainScreen || isInstructionsScreen || isCreditsScreen )
		{
			mainMenuScreenAnimation.render(new Vector2(0,0), 0.06f);		
			mainMenuSelectionAnimation[currentMainMenuButtonIndex].render(mainMenuSelectionPosition[currentMainMenuButtonIndex],0.05f);
		}
		
		else if(isLevelScreen)
		{
		    levelMenuScreenAnimation.render(new Vector2(0,0), 0.06f);

            // Banners are drawn for every level above the unlocked one. With unlockedLevel 1,
            // slots 2 and 3 are covered, and from 3 upward none are drawn.
            for (int i = Levels.unlockedLevel+1; i < 4; i++)
            {
                levelLockedAnimation[i].render(levelLockedPosition[i],0.055f);
            }
            
			mainMenuSelectionAnimation[currentLevelMenuButtonIndex].render(mainMenuSelectionPosition[currentLevelMenuButtonIndex],0.05f);
			
			
		}
		
		if(isInstructionsScreen)
		{
			instructionsScreenAnimation[instructionScreenNo].render(instructionsScreenPosition,0.04f);
		}
		else if(isCreditsScreen)
		{
			creditsScreenAnimation.render(creditsScreenPosition,0.04f);
		}
		else if (isUnlockScreen)
		{
		    unlockScreenAnimation.render(creditsScreenPosition, 0.04f);
		}
		
	}
	
	private bool GameSaveRequested;
	/// <summary>
	/// This handle from BeginShowSelector is read only while GameSaveRequested is true.
	/// </summary>
	private IAsyncResult result;
	
	public override void update(double dt)
	{
		if(Game.getGame().AskSaveLoc)
		{
           // With no gamer signed in, AskSaveLoc stays set, so the selector request is retried
           // every update until someone signs in.
           if (Gamer.SignedInGamers[Game.getGame().PlayerNum] == null)
		    {
                GameSaveRequested = false;
            }
            else
            {
                result = StorageDevice.BeginShowSelector(Game.getGame().PlayerNum, null, null);
                GameSaveRequested = true;
                Game.getGame().AskSaveLoc = false;
            }
        }
            
		
		// The async selector is polled each update, and EndShowSelector is called once after it
		// completes.
		if(GameSaveRequested && result.IsCompleted)
        {
            int unlockedLevel;
            StorageDevice device = StorageDevice.EndShowSelector(result);
            // A null device still opens level select, with no save device stored. A device that is
            // not connected leaves the menu on the main screen.
            if(device == null)
            {
				isMainScreen = false;
				isLevelScreen = true;
	 
            }
			else if(device.IsConnected)
            {
                Game.getGame().SaveDevice = device;
                unlockedLevel = LoadUnlockedLevel(Game.getGame().SaveDevice);
				// If the save holds a higher level, or the player changed, the saved value is
				// adopted. If memory is higher for the same player, memory is written to the save.
				// For example, memory 2 and saved 1 for the same player writes 2, and equal values
				// change nothing.
				if(Levels.unlockedLevel < unlockedLevel || playerswitched)
				{
		           Levels.unlockedLevel = LoadUnlockedLevel(Game.getGame().SaveDevice);

				}
				else if(Levels.unlockedLevel > unlockedLevel && !playerswitched)
				{
				     SaveUnlockedLevel(Levels.unlockedLevel);
				}
				playerswitched = false;
				isMainScreen = false;
				isLevelScreen = true;
            }
            GameSaveRequested = false;
        }
		InputManager iManager = InputManager.getSingleton();
		
		// The input manager must update before the just-pressed states are read this frame.
		iManager.update();
		
		timeBetweenScrolling-=dt;
		
		if (isMainScreen || isLevelScreen)
		{
			if (iManager.getJustPressedControlState(InputManager.DOWN_BUTTON))
			{
				updateArrowPosition('d');
			}
			else if (iManager.getJustPressedControlState(InputManager.UP_BUTTON))
			{
				updateArrowPosition('u');
			}
		}
			
		// Pause and A both confirm. If B is also pressed in the same frame, cancel runs right
		// after confirm on the screen confirm left.
		if (iManager.getJustPressedControlState(InputManager.PAUSE_BUTTON) || iManager.getJustPressedControlState(InputManager.A_BUTTON))
		{
			
			executeButton();
		}

        if (iManager.getJustPressedControlState(InputManager.B_BUTTON))
        {
			cancelButton();
        }

        if (timeBetweenScrolling <= 0)
        {
            if (isMainScreen || isLevelScreen)
            {
                if (InputManager.LEFT_ANALOG_DOWN)
                {
                    updateArrowPosition('d');
                }
                else if (InputManager.LEFT_ANALOG_UP)
                {
                    updateArrowPosition('u');
                }
            }

            timeBetweenScrolling = scrollTime;
        }
		
		// The base update runs after all menu input has been handled.
		base.update(dt);
	}
}
