/*
 * Runs the game's scripts in the scene BuildGameScene wires, with each test acting as engine and
 * player. Play switches to the game screen and starts the level, Frame sets one frame's length and
 * drag and sends FixedUpdate then Update to the HUD object, and Crash sends the collision message
 * to the aircraft. xUnit builds a new GameTests for each test, so the constructor gives every test
 * its own scene. Time, the input axes, the loaded scene name and each singleton's Instance are
 * static and shared, however, which is why parallel runs are turned off and the constructor resets
 * the time scale and the Vertical axis.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scene the start builds as the engine and the player would
/// </summary>
public class GameTests
{
    private readonly GameHud hud;
    private readonly Settings settings;

    public GameTests()
    {
        // Tests leave timeScale at 0 or 0.2 and the Vertical axis at -1; resetting both keeps one
        // test's leftovers out of the next, and the new scene replaces every Instance.
        Time.timeScale = 1f;
        CrossPlatformInputManager.SetAxis("Vertical", 0f);
        (hud, settings) = Host.BuildGameScene();
    }

    private void Play()
    {
        // changeScreen with an empty callback activates the HUD first; startGame has to come
        // after, as in Main.
        UserInterface.Instance.changeScreen(ScreenName.Game, null, () => { });
        hud.startGame();
    }

    private void Frame(float deltaTime, float drag = 0f)
    {
        // Drag is set rather than added, so each frame's value stands alone; the default 0 means
        // no drag.
        hud.Aircraft.GetComponent<Rigidbody>().drag = drag;
        Time.deltaTime = deltaTime;
        hud.gameObject.SendMessage("FixedUpdate");
        hud.gameObject.SendMessage("Update");
    }

    private void Crash()
    {
        // The Collision is passed as the single argument because OnCollisionEnter takes one
        // parameter.
        hud.Aircraft.SendMessage("OnCollisionEnter", new Collision());
    }

    private bool Shown(ScreenName screen)
    {
        // Screens can be indexed by the enum because they are built in ScreenName order.
        return UserInterface.Instance.screens[(int)screen].activeSelf;
    }

    [Fact]
    public void BootLoadsTheGameScene()
    {
        new GameObject("TransitionManager").AddComponent<TransitionManager>();
        new GameObject("Preloader").AddComponent<Preloader>().EndAnim();
        // Application only records names, so this checks which scene the preloader requested.
        Assert.Equal("WebGameScene", Application.loadedLevelName);
    }

    [Fact]
    public void LevelStartShowsTheLevelAndTheTutorialOnce()
    {
        LevelClass[] levels = LevelContainer.Instance.levels;
        UserInterface.Instance.changeScreen(ScreenName.Game, null, () => { });
        // Without startGame, the screen change alone opens the HUD panel, shows level 0 and its
        // map, puts the aircraft on the start point at -30 and fills health from maxHealth.
        Assert.True(UserInterface.Instance.isPanelActive(hud.hudPanel));
        Assert.True(levels[0].mapObject.activeSelf && levels[0].gameObject.activeSelf);
        Assert.False(levels[1].mapObject.activeSelf || levels[1].gameObject.activeSelf);
        Assert.Equal(-30f, hud.Aircraft.transform.position.x);
        Assert.Equal(3, hud.health);
        Assert.True(hud.tutorialPanel.activeSelf);
        hud.restartClick();
        Assert.False(hud.tutorialPanel.activeSelf);

        // A second scene replaces every singleton's Instance, DataManager included, so the index 1
        // set next lands on the new one, and the new HUD opens level index 1 without the tutorial.
        GameHud secondHud = Host.BuildGameScene().hud;
        DataManager.Instance.currentLevelNormal = 1;
        UserInterface.Instance.changeScreen(ScreenName.Game, null, () => { });
        Assert.False(secondHud.tutorialPanel.activeSelf);
    }

    [Fact]
    public void PlayCountsDownDropsStarsAndFollowsTheDrag()
    {
        Play();
        Frame(4.5f);
        // The frames of 4.5 s and 1 s use up 5.5 s of the 20 s limit; drag 0.08 gives the right
        // joystick an X speed of 100 and leaves the front wheel still.
        Frame(1f, 0.08f);
        Assert.Equal("0:15", hud.timeLabel.text);
        Assert.Equal(100f, hud.joysticks[1].GetComponent<ETCJoystick>().axisX.speed);
        Assert.False(hud.FWheel.GetComponent<Animation>().isPlaying);
        // At drag 0.2 the wheel animation starts; 10.5 s in, the third star is gone and the second
        // still shows.
        Frame(5f, 0.2f);
        Assert.True(hud.FWheel.GetComponent<Animation>().isPlaying);
        Assert.False(hud.starsObjects[2].activeSelf || !hud.starsObjects[1].activeSelf);
        // A zero-second frame adds no time; at drag 0.01 the right joystick's Y speed reads 0, and
        // the label and stars step down to 0:09 and one star.
        Frame(0f, 0.01f);
        Assert.Equal("0:09", hud.timeLabel.text);
        Assert.False(hud.starsObjects[1].activeSelf || !hud.starsObjects[0].activeSelf);
        Assert.Equal(0f, hud.joysticks[1].GetComponent<ETCJoystick>().axisY.speed);
    }

    [Fact]
    public void SettingsPanelPausesPlayUntilItCloses()
    {
        Play();
        DataManager.Instance.persistentObject.steerType = 1;
        SoundManager.Instance.musicEnabled = false;
        // goToPanel activates the settings object, and the frame run while it is open is the one
        // that pauses.
        UserInterface.Instance.goToPanel(settings.gameObject);
        Frame(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameHud.ParkingState.Pause, hud.currentState);
        Assert.False(hud.MobileAircraftControler.activeSelf);
        // The toggles mirror the state set above: music off, sound left on, steering type 1.
        Assert.False(settings.musicToggle.value || !settings.soundToggle.value);
        Assert.True(settings.controlToggles[1].value && !settings.controlToggles[0].value);
        // Opening the HUD panel deactivates the settings panel as the open one; only the second
        // frame counts, so levelTime is 1 after two 1 s frames.
        UserInterface.Instance.goToPanel(hud.hudPanel);
        Frame(1f);
        Assert.True(Time.timeScale == 1f && hud.MobileAircraftControler.activeSelf);
        Assert.Equal(1f, hud.levelTime);
    }

    [Fact]
    public void TimeoutFailsTheLevel()
    {
        Play();
        // A single frame as long as the 20 s limit fails the level.
        Frame(20f);
        Assert.True(hud.failPanel.activeSelf);
        Assert.Equal(1.5f, hud.Aircraft.GetComponent<AeroplaneController>().m_DragIncreaseFactor);
        Assert.False(hud.MobileAircraftControler.activeSelf);
    }

    [Fact]
    public void CrashSlowsTimeAndFailsTheLevel()
    {
        Play();
        // No frame is needed here: the collision message alone fails the level.
        Crash();
        Assert.Equal(0.2f, Time.timeScale);
        Assert.False(hud.engineOff[0].GetComponent<Image>().enabled);
        Assert.False(hud.MobileAircraftControler.activeSelf);
        Assert.True(hud.failPanel.activeSelf);
    }

    [Fact]
    public void ContinueOfferStopsPlay()
    {
        Play();
        // The frame after the continue offer adds no time, so levelTime stays 0 while the offer is
        // open.
        hud.setContinueFailPanel(0);
        Frame(1f);
        Assert.True(UserInterface.Instance.isPanelActive(hud.hitContinuePanel));
        Assert.Equal(0f, hud.levelTime);
    }

    [Fact]
    public void ContinueForADiamondResetsTheClockOrGivesBonusTime()
    {
        Play();
        Frame(20f);
        // The one diamond from BuildGameScene pays for this continue, which sets the clock back to
        // 0.
        hud.clickContinueFor1();
        Assert.Equal(0, DataManager.Instance.persistentObject.diamonds);
        Assert.Equal(0f, hud.levelTime);
        Frame(12f);
        Crash();
        // With no diamonds left, the same button opens the store and the fail panel stays up.
        hud.clickContinueFor1();
        Assert.True(UserInterface.Instance.storePanel.activeSelf && hud.failPanel.activeSelf);
        DataManager.Instance.persistentObject.diamonds = 1;
        // Paid again, the continue takes levelTime from 12 down to 2 and brings back the
        // controller and the HUD panel.
        hud.clickContinueFor1();
        Assert.Equal(2f, hud.levelTime);
        Assert.True(hud.MobileAircraftControler.activeSelf && UserInterface.Instance.isPanelActive(hud.hudPanel));
    }

    [Fact]
    public void ContinueForFreeAfterTheAd()
    {
        Play();
        Frame(4f);
        Crash();
        // GlobalAdManager calls onWatched straight away, so the free continue completes inside
        // this call: the 4 s clock goes back to 0 and play resumes.
        hud.clickContinueForFree();
        Assert.Equal(0f, hud.levelTime);
        Assert.Equal(GameHud.ParkingState.Game, hud.currentState);
    }

    [Fact]
    public void AbandonEndsTheLevel()
    {
        Play();
        hud.setContinueFailPanel(0);
        // timeScale is lowered first so the check below shows that abandoning restores it to 1.
        Time.timeScale = 0.2f;
        hud.clickAbandonLevel();
        Assert.True(hud.failPanel.activeSelf && !hud.hitContinuePanel.activeSelf);
        Assert.Equal(GameHud.ParkingState.End, hud.currentState);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ParkingCountsDownOnTheSpotAndWins()
    {
        Play();
        Transform aircraft = hud.Aircraft.transform;
        // x = -10 is 10 units from the spot at the origin; 10 / barDistance 20 gives the bar 0.5,
        // and being outside parkRadius 2 keeps the countdown hidden.
        aircraft.position.x = -10f;
        Frame(0.5f);
        Assert.Equal(0.5f, hud.parkingBar.progressBar.value);
        Assert.True(hud.parkingBar.gameObject.activeSelf && !hud.parkingBar.countDownObject.activeSelf);
        aircraft.position.x = 0f;
        // One second on the spot brings winTime from parkingTime 3 down to 2.
        Frame(1f);
        Assert.True(hud.parkingBar.countDownObject.activeSelf);
        Assert.Equal("Wait for 2 seconds", hud.parkingBar.timerLabel.text);
        aircraft.position.x = -10f;
        // Leaving the spot resets winTime to 3.
        Frame(1f);
        Assert.Equal("Wait for 3 seconds", hud.parkingBar.timerLabel.text);
        aircraft.position.x = 0f;
        // Back on the spot, 1 s then 2 s bring winTime to 0, which wins, and the stars are stored
        // under level index 0.
        Frame(1f);
        Frame(2f);
        Assert.True(hud.completePanel.activeSelf);
        Assert.Equal(3, DataManager.Instance.persistentObject.levelStars[0]);
    }

    [Fact]
    public void ContinueFromWinOpensTheNextLevelInTheGarage()
    {
        Play();
        hud.winGame();
        // Continuing from the win advances to index 1 and shows the garage with the HUD hidden.
        hud.clickContinueFromWin();
        Assert.Equal(1, DataManager.Instance.currentLevelNormal);
        Assert.True(Shown(ScreenName.Garage) && !hud.gameObject.activeSelf);
        // With two levels, index 1 is the last, so setNextLevel leaves it there.
        DataManager.Instance.setNextLevel();
        Assert.Equal(1, DataManager.Instance.currentLevelNormal);
    }

    [Fact]
    public void RestartStartsTheLevelAgain()
    {
        Play();
        // A 5 s frame at drag 0.2 starts the wheels, and the aircraft is then moved off its start
        // before the restart.
        Frame(5f, 0.2f);
        hud.Aircraft.transform.position.x = -5f;
        hud.restartClick();
        Assert.Equal(0f, hud.levelTime);
        Assert.Equal(-30f, hud.Aircraft.transform.position.x);
        // The constructor set the axis to 0, and -1 is the value InputAxisScrollbar.EngineOff
        // writes.
        Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Vertical"));
        Assert.False(hud.FWheel.GetComponent<Animation>().isPlaying);
        Rigidbody body = hud.Aircraft.GetComponent<Rigidbody>();
        // Restart freezes the body on all three axes until startGame clears every constraint.
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ, body.constraints);
        hud.startGame();
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
    }

    [Fact]
    public void NavigationButtonsChangeScreenAndResetTimeScale()
    {
        Play();
        // timeScale 0 stands for a pause, so the checks show that each button restores 1.
        Time.timeScale = 0f;
        hud.levelClick();
        // Level select is a child of the title screen, so both show while the HUD object is
        // hidden.
        Assert.True(Shown(ScreenName.Titlescreen) && hud.levelSelect.activeSelf && !hud.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        hud.garageClick();
        Assert.True(Shown(ScreenName.Garage));
        Time.timeScale = 0f;
        hud.menuClick();
        Assert.True(Shown(ScreenName.Titlescreen));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SettingsStoreSoundSteeringAndProgress()
    {
        // No level is played here; the settings work from stored state alone.
        settings.musicToggle.value = false;
        settings.updateMusic();
        // soundToggle was never set, and a new UIToggle's value is false, so sound is muted too.
        settings.updateSound();
        Assert.True(SoundManager.Instance.music.mute && SoundManager.Instance.sound.mute);
        settings.controlToggles[1].value = true;
        settings.updateControlToggles(settings.controlToggles[1]);
        settings.positionToggles[1].value = true;
        settings.updatePositionToggles(settings.positionToggles[1]);
        // Passing the unchecked joystick toggle leaves steerType at 1, as the check below shows.
        settings.updateControlToggles(settings.controlToggles[0]);
        GameController controller = GameController.Instance;
        Assert.Equal(1, DataManager.Instance.persistentObject.steerType);
        Assert.True(controller.steerControls[1].activeSelf && !controller.steerControls[0].activeSelf);
        // steerPositions[1] sits at x = 1, so the chosen control moved to the right position.
        Assert.Equal(1f, controller.steerControls[1].transform.position.x);
        settings.sensitivityControl.value = 0.7f;
        settings.updateSensitivity();
        Assert.Equal(0.7f, DataManager.Instance.persistentObject.steerSensitivity);

        DataManager data = DataManager.Instance;
        data.currentLevelNormal = 1;
        // levelComplete keeps the higher count, so 2 followed by 1 leaves 2.
        data.levelComplete(2);
        data.levelComplete(1);
        Assert.Equal(2, data.persistentObject.levelStars[1]);
        settings.resetProgress();
        settings.resetTransactions();
        Assert.Empty(data.persistentObject.levelStars);
        Assert.Equal(0, data.currentLevelNormal);
        // resetProgress clears the stars and the index, while the diamond count stays at 1.
        Assert.Equal(1, data.persistentObject.diamonds);
    }

    [Fact]
    public void HudControlsTurnOffTheEngineAndResetTheCamera()
    {
        // These HUD buttons work without a level running.
        hud.turnEngineOff();
        Assert.False(hud.engineOff[0].GetComponent<Image>().enabled);
        hud.EngineDragOff();
        // The constructor set the axis to 0, so the -1 comes from this call.
        Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Vertical"));
        hud.Aircraft.transform.position.x = 7f;
        // ResetCamera moves the camera onto its target, the aircraft at x = 7.
        hud.ResetCamera();
        Assert.Equal(7f, hud.AircraftCamera.transform.position.x);
    }
}
