/*
 * The final boxing level, in which the player's robot fights the computer-controlled Steve. The
 * robot rises into place during the intro, a fight banner is shown, and then update reads the
 * controls that swing the robot's arms while Steve's arms swing back and forth on their own. A
 * punch lands when an arm reaches the end of its swing, and each punch takes punchPower off the
 * other fighter's health. The intro timing and the win and lose screens are driven from render,
 * while the fight is driven from update. The flags isIntro, isFighting, isVictorious and isFailure
 * decide which of these runs.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;

class FinalLevelBase : EnvBase
{
	/// <summary>
	/// The phase flags: init sets isIntro and isRaisingRobot, then render clears them in order, and
	/// a knockout in hitRobot or hitSteve ends isFighting.
	/// </summary>
	bool isIntro;
	bool isRaisingRobot;
	bool isStartingFight;
	bool isFighting;
	bool isVictorious;
	bool isFailure;
	
	/// <summary>
	/// Both fighters start at maxHealth, so at punchPower 5 it takes 20 punches to knock one out.
	/// </summary>
	float maxHealth = 100;
	float punchPower = 5;
	
	/// <summary>
	/// The robot's intro Y positions; render raises the robot from these toward the fight positions
	/// declared below.
	/// </summary>
	float robotBodyYPositionStart = 1100;
	float robotLeftArmYPositionStart = 806;
	float robotRightArmYPositionStart = 809;
	float raiseSpeed = 0.05f;
	
	float robotBodyXPosition = 349;
	float robotBodyYPosition = 589;
	float robotLeftArmXPosition = 351;
	float robotLeftArmYPosition = 295;
	float robotRightArmXPosition = 293;
	float robotRightArmYPosition = 298;
	
	bool rightArmActive = true;
	bool leftArmActive = true;
	
	/// <summary>
	/// Arm angles are in radians, so the robot's arms swing between -π/4 (about -0.785) and 2π/3
	/// (about 2.094), at 0.2 per update while a control is held.
	/// </summary>
	float robotShakeDirection = 1;
	float robotSwingSpeed = 0.2f;
	float robotMaxRotation = (float)(Math.PI * 2)/3;
	float robotMinRotation = -(float)(Math.PI)/4;
	
	int shakeCountMax = 100;
	int shakeDistance = 4;
	
	/// <summary>
	/// Steve's per-update swing step, which update raises as his health falls: 0.02 at first, 0.12
	/// below 75 health and 0.14 below 50.
	/// </summary>
	float steveSwingSpeed1 = 0.02f;
	float steveSwingSpeed2 = 0.12f;
	float steveSwingSpeed3 = 0.14f;
	/// <summary>
	/// Steve's range is the mirror of the robot's, from -2π/3 up to π/4, and he lands a punch each
	/// time an arm reaches the upper end.
	/// </summary>
	float steveMaxRotation = (float)(Math.PI)/4;
	float steveMinRotation = -(float)(Math.PI * 2)/3;
	
	/// <summary>
	/// The arms start moving in opposite directions from ±37 degrees, so their punches do not land
	/// together.
	/// </summary>
	float steveLeftArmDirection = 1;
	float steveRightArmDirection = -1;
	
	float steveBodyXPosition = 758;
	float steveBodyYPosition = 589;
	float steveLeftArmXPosition = 817;
	float steveLeftArmYPosition = 254;
	float steveRightArmXPosition = 780;
	float steveRightArmYPosition = 258;
	
	float steveLeftArmRotation = MathHelper.ToRadians(37);
	float steveRightArmRotation = MathHelper.ToRadians(-37);
	
	float steveShakeDirection = 1;
	
	/// <summary>
	/// The robot's current Y positions, which move only during the raise; the X positions stay
	/// fixed.
	/// </summary>
	float currentRobotBodyYPosition;
	float currentRobotLeftArmYPosition;
	float currentRobotRightArmYPosition;
	float robotLeftArmRotation;
	float robotRightArmRotation;
	
	Animation robotBodyAnim;
	Animation robotRightArmAnim;
	Animation robotLeftArmAnim;
	
	Animation robotPowerBarAnim;
	Animation robotPowerBarFrameAnim;
	Animation robotPowerBarBGAnim;
	
	bool robotIsShaking;
	int robotCurrentShakeCount;
	
	float robotCurrentHealth;
	
	float steveSwingSpeed;
	
	Animation steveBodyAnim;
	Animation steveRightArmAnim;
	Animation steveLeftArmAnim;
	
	Animation stevePowerBarAnim;
	Animation stevePowerBarFrameAnim;
	Animation stevePowerBarBGAnim;
	
	bool steveIsShaking;
	int steveCurrentShakeCount;
	
	float steveCurrentHealth;
	
	Animation backgroundAnim;
	Animation foregroundAnim;
	
	Animation fightTextAnim;
	Animation youWinTextAnim;
	Animation youLoseTextAnim;
	
	Random random = new Random();
	
	/// <summary>
	/// Counted in render calls, so the fight banner shows for 100 frames before the fight begins.
	/// </summary>
	int startFightWaitTime = 100;
	int currentStartTimer;
	
	public FinalLevelBase() : 
		base()
	{
		init();
	}
	
	/// <summary>
	/// Resets every phase flag and both health values, so the level always begins with the robot
	/// raise and starts the level's sound and music.
	/// </summary>
	void init()
	{
		isIntro = true;
		isRaisingRobot = true;
		isStartingFight = false;
		
		isFighting = false;
		
		isVictorious = false;
		isFailure = false;
		
		loadAnims();
		
		steveCurrentHealth = maxHealth;
		robotCurrentHealth = maxHealth;
		
		steveSwingSpeed = steveSwingSpeed1;
		
		currentRobotLeftArmYPosition = robotLeftArmYPositionStart;
		currentRobotBodyYPosition = robotBodyYPositionStart;
		currentRobotRightArmYPosition = robotRightArmYPositionStart;
		
		Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["robot_start"].sound, 1);
		Game.getGame().getSoundManager().playSound(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.MENU_MUSIC)["mainMenuMusic"].sound, 0.8f);
	}
	
	/// <summary>
	/// Each Animation holds a single still frame taken from the final-level assets. The Vector2 in
	/// each frame is its pivot: bottom centre for the bodies and text, and near the shoulder for
	/// the arms, so the rotations in render swing them about that point.
	/// </summary>
	void loadAnims()
	{
		robotBodyAnim = new Animation(
			"robotBodyAnim",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["robotBody"], new Rectangle(0, 0, 278, 555), 0, new Vector2(139, 555))}
		);
		
		robotLeftArmAnim = new Animation(
			"robotLeftArmAnim",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["robotLeftArm"], new Rectangle(0, 0, 430, 355), 0, new Vector2(58, 63))}
		);
			
		robotRightArmAnim = new Animation(
			"robotRightArmAnim",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["robotRightArm"], new Rectangle(0, 0, 438, 369), 0, new Vector2(60, 65))}
		);
			
		robotPowerBarFrameAnim = new Animation(
			"finalLevelPowerBarFrame",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["finalLevelPowerBarFrame"], new Rectangle(0, 0, 424, 74), 0, new Vector2(0, 0))}
		);
		
		robotPowerBarAnim = new Animation(
			"finalLevelPowerBar1",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["finalLevelPowerBar1"], new Rectangle(0, 0, 422, 73), 0, new Vector2(0, 0))}
		);
		
		robotPowerBarBGAnim = new Animation(
			"finalLevelPowerBarBG",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["finalLevelPowerBarBG"], new Rectangle(0, 0, 424, 74), 0, new Vector2(0, 0))}
		);
		
		steveBodyAnim = new Animation(
			"steveAnim",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["steveBody"], new Rectangle(0, 0, 435, 555), 0, new Vector2(217, 555))}
		);
		
		steveRightArmAnim = new Animation(
			"steveRightArmAnim",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["steveInnerArm"], new Rectangle(0, 0, 344, 261), 0, new Vector2(317, 19))}
		);
		
		steveLeftArmAnim = new Animation(
			"steveLeftArmAnim",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["steveOuterArm"], new Rectangle(0, 0, 358, 298), 0, new Vector2(332, 17))}
		);
		
		stevePowerBarFrameAnim = new Animation(
			"finalLevelPowerBarFrame",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["finalLevelPowerBarFrame"], new Rectangle(0, 0, 424, 73), 0, new Vector2(0, 0))}
		);
		
		stevePowerBarAnim = new Animation(
			"finalLevelPowerBar2",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["finalLevelPowerBar2"], new Rectangle(0, 0, 422, 71), 0, new Vector2(0, 0))}
		);
		
		stevePowerBarBGAnim = new Animation(
			"finalLevelPowerBarBG",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["finalLevelPowerBarBG"], new Rectangle(0, 0, 424, 74), 0, new Vector2(0, 0))}
		);
		
		backgroundAnim = new Animation(
			"finalLevelBackground",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["finalLevelBackground"], new Rectangle(0, 0, 1024, 576), 0, new Vector2(0, 0))}
		);
		
		foregroundAnim = new Animation(
			"foregroundAnim",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["finalLevelForeground"], new Rectangle(0, 0, 1024, 163), 0, new Vector2(0, 0))}
		);
		
		fightTextAnim = new Animation(
			"fightTextAnim",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["finalLevelFightText"], new Rectangle(0, 0, 333, 150), 0, new Vector2(166, 150))}
		);
		
		youWinTextAnim = new Animation(
			"youWinTextAnim",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["finalLevelWinText"], new Rectangle(0, 0, 534, 164), 0, new Vector2(267, 164))}
		);
		
		youLoseTextAnim = new Animation(
			"youLoseTextAnim",
			0,
			false,
			new List<Frame>(){new Frame(Game.getGame().getAssetLibrary()[AssetLibrary.assetType.FINAL_LEVEL]["finalLevelLoseText"], new Rectangle(0, 0, 534, 164), 0, new Vector2(267, 164))}
		);
	}

	/// <summary>
	/// Draws the scene and also advances the intro and handles the end screens, because update does
	/// nothing until isFighting is set.
	/// </summary>
	public override void render()
	{
		if(isIntro)
		{
			if(isRaisingRobot)
			{
				// Each part rises 4 per frame. Every part has 511 to travel (1100 to 589, 806 to
				// 295, 809 to 298), so all three arrive together after 128 frames.
				currentRobotRightArmYPosition -= 4;
				currentRobotBodyYPosition -= 4;
				currentRobotLeftArmYPosition -= 4;
				
				// Only the right arm is tested. All three are then snapped to their targets,
				// because the last 4-pixel step overshoots by 1.
				if(currentRobotRightArmYPosition <= robotRightArmYPosition)
				{
					currentRobotRightArmYPosition = robotRightArmYPosition;
					currentRobotBodyYPosition = robotBodyYPosition;
					currentRobotLeftArmYPosition = robotLeftArmYPosition;
					
					isRaisingRobot = false;
					isStartingFight = true;
					
					Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["final_game_bell"].sound, 1);
				}
			}
			else if(isStartingFight)
			{
				currentStartTimer++;
				fightTextAnim.render(new Vector2(512, 288), 0.13f);
				
				if(currentStartTimer >= startFightWaitTime)
				{
					isStartingFight = false;
					isIntro = false;
					isFighting = true;
				}
			}
		}
		
		// Once a fighter is down, the end text is drawn each frame and the back button returns to
		// a new MenuBase through popAll. Input is polled here because update stops at the end of
		// the fight.
		if(isVictorious == true)
		{
			this.youWinTextAnim.render(new Vector2(512, 288), 0.13f);
			InputManager inputManager = InputManager.getSingleton();
			inputManager.update();
			if(inputManager.getJustPressedControlState(InputManager.BACK_BUTTON))
			{
				Game.getGame().getEnvStack().popAll(new MenuBase());
			}
		}
		else if(isFailure == true)
		{
			this.youLoseTextAnim.render(new Vector2(512, 288), 0.13f);
			InputManager inputManager = InputManager.getSingleton();
			inputManager.update();
			if(inputManager.getJustPressedControlState(InputManager.BACK_BUTTON))
			{
				Game.getGame().getEnvStack().popAll(new MenuBase());
			}
		}
		
		// Each sprite gets its own second argument, stepping down from 0.24 for the background to
		// 0.14 for the last power-bar frame, which sets how the arms, bodies and bars overlap.
		backgroundAnim.render(new Vector2(0, 0), 0.24f);
		
		steveRightArmAnim.render(new Vector2(steveRightArmXPosition, steveRightArmYPosition), 0.231f, steveRightArmRotation);
		robotLeftArmAnim.render(new Vector2(robotLeftArmXPosition, currentRobotLeftArmYPosition), 0.23f, robotLeftArmRotation);
		steveBodyAnim.render(new Vector2(steveBodyXPosition, steveBodyYPosition),  0.221f);
		robotBodyAnim.render(new Vector2(robotBodyXPosition, currentRobotBodyYPosition), 0.22f);
		steveLeftArmAnim.render(new Vector2(steveLeftArmXPosition, steveLeftArmYPosition), 0.21f, steveLeftArmRotation);
		robotRightArmAnim.render(new Vector2(robotRightArmXPosition, currentRobotRightArmYPosition), 0.201f, robotRightArmRotation);
		
		foregroundAnim.render(new Vector2(0, 413), 0.2f);
		
		robotPowerBarBGAnim.render(new Vector2(39, 472), 0.19f);
		// The fill is scaled across by health over maxHealth, so 75 health draws the bar at 0.75
		// of its width. The background and frame are drawn at full size around it.
		robotPowerBarAnim.render(new Vector2(40, 473), 0.18f, new Vector2(robotCurrentHealth/maxHealth, 1));
		robotPowerBarFrameAnim.render(new Vector2(39, 472), 0.17f);
		
		stevePowerBarBGAnim.render(new Vector2(560, 472), 0.16f);
		stevePowerBarAnim.render(new Vector2(561, 473), 0.15f, new Vector2(steveCurrentHealth/maxHealth, 1));
		stevePowerBarFrameAnim.render(new Vector2(560, 472), 0.14f);
	}
	
	/// <summary>
	/// Runs only while isFighting, so the controls and Steve's swings are frozen during the intro
	/// and after a knockout.
	/// </summary>
	public override void update(double dt)
	{
		if(isFighting)
		{
			InputManager.getSingleton().update();
			
			// Swinging down winds the arm back. Once the angle passes 0 the arm is armed again, so
			// the player must pull it back before each new punch.
			if(InputManager.getSingleton().getControlState(InputManager.DOWN_BUTTON) || InputManager.RIGHT_ANALOG_DOWN)
			{
				robotRightArmRotation += robotSwingSpeed;
				if(robotRightArmRotation > robotMaxRotation)
				{
					robotRightArmRotation = robotMaxRotation;
				}
				
				if(robotRightArmRotation > 0)
				{
					rightArmActive = true;
				}
			}
			// Swinging up throws the punch. It lands only when the angle passes -π/4 and the arm
			// is armed; the arm then stays clamped and disarmed, so holding up does not keep
			// hitting. If up and down are both held, the two steps cancel out.
			if(InputManager.getSingleton().getControlState(InputManager.UP_BUTTON) || InputManager.RIGHT_ANALOG_UP)
			{	
				robotRightArmRotation -= robotSwingSpeed;
				if(robotRightArmRotation < robotMinRotation)
				{
					robotRightArmRotation = robotMinRotation;
					
					if(rightArmActive)
					{
						hitSteve();
						rightArmActive = false;
					}
				}
			}
			// The left arm works the same way, but is driven only by the left analog stick.
			if(InputManager.LEFT_ANALOG_DOWN)
			{
				robotLeftArmRotation += robotSwingSpeed;
				if(robotLeftArmRotation > robotMaxRotation)
				{
					robotLeftArmRotation = robotMaxRotation;
				}
				
				if(robotLeftArmRotation > 0)
				{
					leftArmActive = true;
				}
			}
			
			if(InputManager.LEFT_ANALOG_UP)
			{
				robotLeftArmRotation -= robotSwingSpeed;
				if(robotLeftArmRotation < robotMinRotation)
				{
					robotLeftArmRotation = robotMinRotation;
					
					if(leftArmActive)
					{
						hitSteve();
						leftArmActive = false;
					}
				
				}
			}
			
			//steve attack pattern
			steveLeftArmRotation += steveSwingSpeed*steveLeftArmDirection;
			
			// Reaching either limit reverses the arm, but only the upper limit (π/4) lands a hit.
			// At 0.02 per update, a sweep across the full range of about 2.88 radians takes
			// roughly 144 updates.
			if(steveLeftArmRotation < steveMinRotation)
			{
				steveLeftArmRotation = steveMinRotation;
				steveLeftArmDirection *= -1;
			}
			else if(steveLeftArmRotation > steveMaxRotation)
			{
				steveLeftArmRotation = steveMaxRotation;
				steveLeftArmDirection *= -1;
				hitRobot();
			}
			
			steveRightArmRotation += steveSwingSpeed*steveRightArmDirection;
			
			if(steveRightArmRotation < steveMinRotation)
			{
				steveRightArmRotation = steveMinRotation;
				steveRightArmDirection *= -1;
			}
			else if(steveRightArmRotation > steveMaxRotation)
			{
				steveRightArmRotation = steveMaxRotation;
				steveRightArmDirection *= -1;
				hitRobot();
			}
			
			// The thresholds are 50 and 75. At 5 per punch, Steve speeds up to 0.12 after his 6th
			// hit (70 health) and to 0.14 after his 11th hit (45 health); at exactly 75 or 50 the
			// speed does not change yet.
			if(steveCurrentHealth < maxHealth/2)
			{
				steveSwingSpeed = steveSwingSpeed3;
			}
			else if(steveCurrentHealth < maxHealth/4*3)
			{
				steveSwingSpeed = steveSwingSpeed2;
			}
		}
	}
	
	/// <summary>
	/// A punch from Steve. Health may go below zero, and the test uses &lt;= 0, so the punch that
	/// reaches zero ends the fight as a loss.
	/// </summary>
	void hitRobot()
	{
		robotCurrentHealth -= punchPower;
		playPunch();
		
		if(robotCurrentHealth <= 0)
		{
			isFighting = false;
			isFailure = true;
			Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["game_lose"].sound, 1);
		}
	}
	
	/// <summary>
	/// The player's punch, which mirrors hitRobot and ends the fight as a win when Steve's health
	/// reaches zero.
	/// </summary>
	void hitSteve()
	{
		steveCurrentHealth -= punchPower;
		playPunch();
		
		if(steveCurrentHealth <= 0)
		{
			isFighting = false;
			isVictorious = true;
			Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["game_victory"].sound, 1);
		}
	}
	
	/// <summary>
	/// Picks one of the punch sounds at random; Next(3) returns 0, 1 or 2, each equally likely.
	/// </summary>
	void playPunch()
	{
		int choice = random.Next(3);
		if(choice == 0)
		{
			Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["punch1"].sound, 1);
		}
		else if(choice == 1)
		{
			Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["punch2"].sound, 1);
		}
		else if(choice == 2)
		{
			Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["punch3"].sound, 1);
		}
		else if(choice == 3)
		{
			Game.getGame().getSoundManager().playOneSoundEffect(Game.getGame().getAssetLibrary().getAudio(AssetLibrary.audioType.SOUND_EFFECT)["punch4"].sound, 1);
		}
	}
}
