/*
 * Runs one level of the aircraft parking game, holding its clock, state, health and fail reason
 * and moving between the HUD, fail, continue and complete panels through the UserInterface
 * singleton. OnEnable hides the HUD children, resets time and health to a fresh Init state,
 * activates the current level's map and level, and shows the tutorial once on level index 0.
 * startGame moves the state to Game, where Update counts time while the level is not parking,
 * refreshes the countdown and star indicators, and toggles Game and Pause depending on whether the
 * HUD panel is active. A collision or a time out records failReasonIndex and opens the fail panel,
 * and continueLevelFromFail later reads that index to decide how much time to give back.
 * Time.timeScale is dropped to 0.2 on collision and set back to 1 by the continue, abandon,
 * restart, level, menu and garage handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// The Game Class
/// </summary>
public class GameHud : CustomUnitySingleton<GameHud>
{
    //Related to the state of the game
    public enum ParkingState
    {
        /// <summary>
        /// Update only acts on Game and Pause, so End freezes the clock and the pause switching,
        /// and Init waits until startGame sets Game.
        /// </summary>
        Pause,
        Init,
        Game,
        End,
    }

    //Bonus time given to user
    private const int BONUS_TIME = 10;

    /// <summary>
    /// Whether the tutorial has already been shown
    /// </summary>
    private bool tutorialShown = false;

    //Panel objects
    public GameObject hudPanel;
    public GameObject gameContainer;
    public GameObject tutorialPanel;
    public GameObject hitContinuePanel;
    public GameObject failPanel;
    public GameObject completePanel;

    //GameObjects for the parkingBar
    public ParkingBar parkingBar;

    //Arrays for the indicators and hearts
    public GameObject[] starsObjects;
    public GameObject[] heartObjects;

    /// <summary>
    /// Shows the time left, timeLevel[2] minus levelTime, so it counts down to zero at the time-out
    /// limit.
    /// </summary>
    public UILabel timeLabel;

    public GameObject levelSelect;

    public GameObject MobileAircraftControler;
    public GameObject alertColiders;
    public GameObject Aircraft;

    public GameObject AircraftCamera;

    /// <summary>
    /// FixedUpdate rewrites the axis speeds of every entry each physics step, so values set on
    /// these joysticks elsewhere do not last.
    /// </summary>
    public GameObject[] joysticks;
    public GameObject[] engineOn;
    public GameObject[] engineOff;

    public GameObject[] engineParticles;

    //Variables required to manage time
    internal int failReasonIndex;
    /// <summary>
    /// Its timeLevel array is read at indices 0, 1 and 2 as the three-star limit, the two-star
    /// limit and the time-out limit.
    /// </summary>
    internal LevelClass currentLevel;
    internal PlayerCar playerCar;    
    /// <summary>
    /// Seconds counted only in Game state while the level is not parking; finalStars and the
    /// time-out check both read it.
    /// </summary>
    internal float levelTime;
    internal ParkingState currentState;
    internal int health;
    internal TiltInput tilt;
    /// <summary>
    /// Set by any continue and cleared only in OnEnable; while true the level cannot earn three
    /// stars.
    /// </summary>
    private bool hasGameContinued = false;

    //Defining the wheels using GameObjects
    public GameObject FWheel;
    public GameObject BLWheel;
    public GameObject BRWheel;
    protected Animator FAnimator;
    protected Animator BLAnimator;
    protected Animator BRAnimator;

    /// <summary>
    /// Makes Update start the wheel animations only once per run; restartClick clears it so they
    /// can play again.
    /// </summary>
    public bool animBool;

    private void OnEnable()
    {
        //Disable all panels on the HUD
        for (int i = 0; i < transform.childCount; i++)
        {
            // Hides every direct child of the HUD, and later steps turn back on only the parts
            // this level needs.
            transform.GetChild(i).gameObject.SetActive(false);
        }

        //Set the parking bar to inactive
        parkingBar.gameObject.SetActive(false);
        CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled();
        CustomUnitySingleton<UserInterface>.Instance.setBasePanel(hudPanel);
        gameContainer.SetActive(true);

        hasGameContinued = false;
        health = CustomUnitySingletonPersistent<DataManager>.Instance.maxHealth;
        levelTime = 0f;
        // Stays Init until startGame runs, so the clock and currentLevel.mUpdate do not run during
        // the tutorial.
        currentState = ParkingState.Init; 
        currentLevel = CustomUnitySingleton<LevelContainer>.Instance.currentLevel;
        
        print(currentLevel);
        print(CustomUnitySingletonPersistent<DataManager>.Instance.currentLevelNormal);
        // The map is activated before the level number is chosen and before
        // currentLevel.initialize runs.
        CustomUnitySingleton<LevelContainer>.Instance.setActiveMap(currentLevel.mapObject);
        CustomUnitySingleton<LevelContainer>.Instance.setActiveLevel(CustomUnitySingletonPersistent<DataManager>.Instance.currentLevelNormal);
        currentLevel.initialize();

        foreach (GameObject starsObject in starsObjects)
        {
            starsObject.SetActive(false);
        }

        foreach (var heartObject in heartObjects)
        {
            // Resets every heart indicator, matching health being refilled to maxHealth above.
            heartObject.playTween(false);
        }

        // The tutorial only shows for level index 0. tutorialShown is not reset in OnEnable, so it
        // shows once for this component's lifetime.
        if (!tutorialShown && CustomUnitySingletonPersistent<DataManager>.Instance.currentLevelNormal < 1)
        {
            // tutorialShown is not reset in OnEnable, so a second run of level 0 on the same
            // component skips the tutorial.
            tutorialPanel.SetActive(true);
            tutorialShown = true;
        }
    }

    /// <summary>
    /// The aircraft's drag decides whether the joysticks respond; for example, drag 0.03 sets both
    /// axis speeds to 0, and drag 0.05 or more sets 100 on X and 65 on Y.
    /// </summary>
    void FixedUpdate()
    {
        if (Aircraft.GetComponent<Rigidbody>().drag < 0.05 && joysticks != null)
        {
            foreach (GameObject joystickObject in joysticks)
            {
                joystickObject.GetComponent<ETCJoystick>().axisX.speed = 0;
                joystickObject.GetComponent<ETCJoystick>().axisY.speed = 0;
            }
        }
        else
        {
            foreach (GameObject joystickObject in joysticks)
            {
                joystickObject.GetComponent<ETCJoystick>().axisX.speed = 100;
                joystickObject.GetComponent<ETCJoystick>().axisY.speed = 65;
            }
        }
    }

     
    /// <summary>
    /// Emitters are not stopped, only shrunk to size 0, so anything they emit is invisible.
    /// </summary>
    public void engineParticlesOff()
    {
        foreach (GameObject engine in engineParticles)
        {
            engine.GetComponent<EllipsoidParticleEmitter>().minSize = 0;
            engine.GetComponent<EllipsoidParticleEmitter>().maxSize = 0;
        }
    }

    private void OnDisable()
    {
        if (gameContainer != null)
        {
            gameContainer.SetActive(false);
        }
        // Stops any coroutine this component started, such as a pending ChangeDragFactor, so it
        // cannot change the drag after the HUD is gone.
        StopAllCoroutines();
    }

    /// <summary>
    /// Ends the tutorial
    /// </summary>
    public void endTutorial()
    {
    }

    /// <summary>
    /// Starts the game
    /// </summary>
    public void startGame()
    {
        currentState = ParkingState.Game;
        //The aircraft frozen by a restart flies again
        Aircraft.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        alertColiders.SetActive(true);
    }

    /// <summary>
    /// Rewinds each wheel animation, plays it, samples it to pose the wheel, then stops it, which
    /// leaves the wheels set to the first frame.
    /// </summary>
    public void animRewind()
    {
        FWheel.GetComponent<Animation>().Rewind("FAnim");
        BLWheel.GetComponent<Animation>().Rewind("BLAnim");
        BRWheel.GetComponent<Animation>().Rewind("BRAnim");

        FWheel.GetComponent<Animation>().Play("FAnim");
        BLWheel.GetComponent<Animation>().Play("BLAnim");
        BRWheel.GetComponent<Animation>().Play("BRAnim");

        FWheel.GetComponent<Animation>().Sample();
        BLWheel.GetComponent<Animation>().Sample();
        BRWheel.GetComponent<Animation>().Sample();

        FWheel.GetComponent<Animation>().Stop("FAnim");
        BLWheel.GetComponent<Animation>().Stop("BLAnim");
        BRWheel.GetComponent<Animation>().Stop("BRAnim");

        Debug.Log("anim rewind");
    }

    private void Update()
    {

        // Wheel animations start the first time drag rises above 0.1, and animBool stops them from
        // being restarted on every frame.
        if ((!animBool) && (Aircraft.GetComponent<Rigidbody>().drag > .1f))
        {
            FWheel.GetComponent<Animation>().Play("FAnim");
            BLWheel.GetComponent<Animation>().Play("BLAnim");
            BRWheel.GetComponent<Animation>().Play("BRAnim");
            animBool = true;
        }

        //For stopwatch
        timeLabel.text = UtilParking.FormatSeconds(currentLevel.timeLevel[2] - levelTime);

        //Set the stars so for the correct star
        for (int starIndex = 0; starIndex < starsObjects.Length; starIndex++)
        {
            // Star i is shown when i is less than finalStars; with finalStars 2, stars 0 and 1
            // show and any later stars hide.
            starsObjects[starIndex].setVisibleTween(starIndex < finalStars);
        }

        //Pause and Resume Logic
        if (currentState == ParkingState.Game && !CustomUnitySingleton<UserInterface>.Instance.isPanelActive(hudPanel))
        {
            // Any other panel becoming active pauses play and turns off the mobile flight controls
            // until the HUD is active again.
            currentState = ParkingState.Pause;
            //This is the code for disabling carcontroller
            DisableMAC();
        }

        if (currentState == ParkingState.Pause && CustomUnitySingleton<UserInterface>.Instance.isPanelActive(hudPanel))
        {
            currentState = ParkingState.Game;
            //This is the code for enableing carcontroller 
            EnableMAC();
        }


        //If the game is being played and the user is not parking
        if (currentState == ParkingState.Game && !currentLevel.isParking)
        {
            // Time only drains while flying; once currentLevel.isParking is true the clock holds.
            levelTime += Time.deltaTime;

            //If the user aint parking, drains his time
            if (levelTime >= currentLevel.timeLevel[2])
            {
                // Reason 1 marks a time out, so a later continue resets levelTime to 0 rather than
                // taking off BONUS_TIME.
                failReasonIndex = 1;
                currentState = ParkingState.End;
                CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, () =>
                {
                    failPanel.playTween(true, panel => { });
                });
                playerCar.GetComponent<AeroplaneController>().m_DragIncreaseFactor = 1.5f;
                DisableMAC();
            }
        }

        if (currentState == ParkingState.Game)
        {
            // The level's own per-frame logic runs only in Game, so it also stops while paused or
            // ended.
            currentLevel.mUpdate();
        }
    }

    /// <summary>
    /// value 0.9 or more hides the bar; for example, value 0.25 shows it with progress 0.75, and
    /// winTime 2.6 rounds to "Wait for 3 seconds".
    /// </summary>
    public void closeToPark(float value, bool isParking, float winTime)
    {
        parkingBar.gameObject.setVisibleTween(value < 0.9f);
        parkingBar.progressBar.value = (1f - value);
        parkingBar.countDownObject.setVisibleTween(isParking);
        parkingBar.timerLabel.text = "Wait for " + Mathf.RoundToInt(winTime) + " seconds";
    }

    /// <summary>
    /// Set the continue button on the screeen and the reason for failure
    /// </summary>
    /// <param name="reason"></param>
    public void setContinueFailPanel(int reason)
    {
        // Moving to End stops the clock and the pause switching while the continue panel is shown.
        failReasonIndex = reason;
        currentState = ParkingState.End;
        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(hitContinuePanel);
    }

    /// <summary>
    /// Abandon the level - Decline the option to continue
    /// </summary>
    public void clickAbandonLevel()
    {
        Time.timeScale = 1f;
        currentState = ParkingState.End;
        // Setting End stops Update from resuming the game, whatever panel is active.
        CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("Abandon", "HitContinueForFree", "HitContinueForFree");
        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, () =>
        {
            failPanel.playTween(true, panel => { });
        });
    }


    /// <summary>
    /// Click to continue for 1 diamond
    /// </summary>
    public void clickContinueFor1()
    {
        CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("HitContinueForDiamond", "HitContinueForDiamond", "HitContinueForDiamond");
        // A continue spends one diamond; with none left the player is sent to the store and the
        // level stays ended.
        if (CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.diamonds > 0)
        {
            //  Reduce number of diamonds
            //  Continues the level from the fail
            CustomUnitySingletonPersistent<DataManager>.Instance.persistentObject.diamonds--;
            CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("ContinueForDiamond", "ContinueForDiamond", "ContinueForDiamond");
            // continueLevelFromFail runs first to restore time, health and Game state, then flight
            // controls and normal time scale come back.
            continueLevelFromFail();
            playerCar.GetComponent<AeroplaneController>().m_DragIncreaseFactor = 0.0008f;
            EnableMAC();
            Time.timeScale = 1f;
        }
        else
        {
            CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.storePanel);
        }
     }

    /// <summary>
    /// Click to continue for free - Watch Ad
    /// </summary>
    public void clickContinueForFree()
    {
        CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("HitContinueForFree", "HitContinueForFree", "HitContinueForFree");
        // The continue steps run inside the callback handed to showVideoAds, so nothing changes
        // here until the ad manager invokes it.
        CustomUnitySingletonPersistent<GlobalAdManager>.Instance.showVideoAds(() =>
        {
            CustomUnitySingletonPersistent<AnalyticsManager>.Instance.SendEventHit("ContinueForFree", "ContinueForFree", "ContinueForFree");
            continueLevelFromFail();
            playerCar.GetComponent<AeroplaneController>().m_DragIncreaseFactor = 0.0008f;
            EnableMAC();
            Time.timeScale = 1f;
        });
    }    


    

    /// <summary>
    /// Called when the user chooses to continue from fail
    /// </summary>
    public void continueLevelFromFail()
    {
        // After a time out (reason 1) the clock restarts from zero, giving back the full
        // timeLevel[2].
        if (failReasonIndex == 1)
        {
            levelTime = 0f;
        }
        else
        {
            // Other failures get BONUS_TIME seconds back, clamped at zero; levelTime 25 becomes
            // 15, and 7 becomes 0.
            levelTime = levelTime >= BONUS_TIME ? levelTime - BONUS_TIME : 0f;
        }

        health = CustomUnitySingletonPersistent<DataManager>.Instance.maxHealth;

        foreach (var heart in heartObjects)
        {
            heart.playTween(false);
        }

        // Caps finalStars at 2 for the rest of this run.
        hasGameContinued = true;
        currentState = ParkingState.Game;
        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(hudPanel);
    }

    /// <summary>
    /// Called when the user has won his game
    /// </summary>
    public void winGame()
    {
        engineParticlesOff();
        //Change the state
        currentState = ParkingState.End;
        
        //Calculate stars
        CustomUnitySingletonPersistent<DataManager>.Instance.levelComplete(finalStars);
        // finalStars is read once here, while levelTime still holds the winning time, and passed
        // to levelComplete.
        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, () =>
        {
            completePanel.playTween(true, panel => { });
        });
    }

    public void freezePosition()
    {
         // Plain assignment first replaces all earlier constraints, then Y and Z are added,
         // leaving position frozen and rotation free.
         Aircraft.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
         Aircraft.GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionY;
         Aircraft.GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionZ;
    }

    /// <summary>
    /// Restarting the level
    /// </summary>
    public void restartClick()
    {
        animBool = false;
        engineParticlesOff();
        playerCar.GetComponent<AeroplaneController>().m_DragIncreaseFactor = 0.0008f;
        Time.timeScale = 1f;
        // Holds the Vertical input axis at -1 before the screen is reloaded, the same value
        // EngineDragOff sets.
        CrossPlatformInputManager.SetAxis("Vertical", -1f);
        freezePosition();
        turnEngineOff();
        animRewind();
        // The Game screen is reloaded, and the interstitial ad is requested from the callback with
        // argument 1, unlike the other handlers.
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Game, null, () =>
        {
            CustomUnitySingletonPersistent<GlobalAdManager>.Instance.showInterstitialAds(1);
        });
    }


    /// <summary>
    /// Will show an ad duing victory
    /// </summary>
    public void clickContinueFromWin()
    {
        // The next level is chosen before the Garage screen opens, so the saved progress already
        // points past the finished level.
        CustomUnitySingletonPersistent<DataManager>.Instance.setNextLevel();
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Garage, null, () =>
        {
            CustomUnitySingletonPersistent<GlobalAdManager>.Instance.showInterstitialAds();
        });
    }

    /// <summary>
    /// Called when the level panel button is clicked
    /// </summary>
    public void levelClick()
    {
        Time.timeScale = 1f;
        // levelSelect is passed to changeScreen along with the title screen, unlike menuClick,
        // which passes null.
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Titlescreen, levelSelect, () =>
        {
            CustomUnitySingletonPersistent<GlobalAdManager>.Instance.showInterstitialAds();
        });
    }



    /// <summary>
    /// Called when the menu button is called
    /// </summary>
    public void menuClick()
    {
        Time.timeScale = 1f;
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Titlescreen, null, () =>
        {
            CustomUnitySingletonPersistent<GlobalAdManager>.Instance.showInterstitialAds();
        });        
    }

    /// <summary>
    /// Called when the garage button is clicked
    /// </summary>
    public void garageClick()
    {
        Time.timeScale = 1f;
        CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Garage, null, () =>
        {
            CustomUnitySingletonPersistent<GlobalAdManager>.Instance.showInterstitialAds();
        });
        // The mobile flight controls are turned off after the screen change is requested.
        DisableMAC();
    }

    /// <summary>
    /// Called when the user hits a checkpoint
    /// </summary>
    public void hitCheckPoint()
    {
    }

    /// <summary>
    /// Called when the user hits a parking spot
    /// </summary>
    public void hitParkSpot()
    {
    }

    /// <summary>
    /// Get the final score
    /// </summary>
    public int finalStars
    {
        get
        {
            // For example, with limits 30, 60 and 90, levelTime 25 gives 3 stars, or 2 if the
            // level was continued; 45 gives 2 and 70 gives 1, so the result is never below 1.
            return levelTime < currentLevel.timeLevel[0] && !hasGameContinued ? 3 : (levelTime < currentLevel.timeLevel[1] ? 2 : 1);
        }
    }

    public void onPlayerCollision()
    {
        engineParticlesOff();
        // Slows the game to a fifth of normal speed rather than stopping it; a continue or a
        // navigation handler sets it back to 1.
        Time.timeScale = .2f;
        turnEngineOff();
        DisableMAC();
        alertColiders.SetActive(false);
        MobileAircraftControler.GetComponent<InputAxisScrollbar>().EngineOff();
        // currentState is not changed here; if the HUD panel is no longer active, Update switches
        // Game to Pause.
        failReasonIndex = 0;
        CustomUnitySingleton<UserInterface>.Instance.setNewBasePanel(null, () =>
        {
            failPanel.playTween(true, panel => { });
        });
    }

    public void DisableMAC()
    {
        // Turns off the whole mobile aircraft control object, not single inputs; EnableMAC
        // reverses it.
        MobileAircraftControler.SetActive(false);
    }

    public void EnableMAC()
    {
        MobileAircraftControler.SetActive(true);
    }

    IEnumerator ChangeDragFactor(float waitTime)
    {
        // WaitForSeconds uses scaled time, so after a collision sets timeScale to 0.2 the wait
        // lasts five times longer in real time.
        yield return new WaitForSeconds(waitTime);
        playerCar.GetComponent<AeroplaneController>().m_DragIncreaseFactor = 50f;
    }

    public void turnEngineOff()
    {
        // Hides every image in engineOff and shows every image in engineOn, which is the same
        // state restartClick and onPlayerCollision rely on.
        foreach (GameObject engineOffs in engineOff)
        {
            engineOffs.GetComponent<UnityEngine.UI.Image>().enabled = false;
        }

        foreach (GameObject engineOns in engineOn)
        {
            engineOns.GetComponent<UnityEngine.UI.Image>().enabled = true;
        }
    }

    public void EngineDragOff()
    {
        // Holds the Vertical input axis at -1 through CrossPlatformInputManager; it stays set
        // until something else sets the axis.
        CrossPlatformInputManager.SetAxis("Vertical", -1f);
    }


    public void ResetCamera()
    {
        // resetCamera runs first, then moveInstantCamera moves the AutoCam straight to its
        // position.
        AircraftCamera.GetComponent<AutoCam>().resetCamera();
        AircraftCamera.GetComponent<AutoCam>().moveInstantCamera();
    }
}
