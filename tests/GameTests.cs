using System;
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
        Time.timeScale = 1f;
        CrossPlatformInputManager.SetAxis("Vertical", 0f);
        (hud, settings) = Host.BuildGameScene();
    }

    private void Play()
    {
        UserInterface.Instance.changeScreen(ScreenName.Game, null, () => { });
        hud.startGame();
    }

    private void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        hud.gameObject.SendMessage("FixedUpdate");
        hud.gameObject.SendMessage("Update");
    }

    private void Crash()
    {
        hud.Aircraft.SendMessage("OnCollisionEnter", new Collision());
    }

    private int StarsShown()
    {
        return Array.FindAll(hud.starsObjects, star => star.activeSelf).Length;
    }

    [Fact]
    public void BootLoadsTheGameScene()
    {
        new GameObject("TransitionManager").AddComponent<TransitionManager>();
        new GameObject("Preloader").AddComponent<Preloader>().EndAnim();
        Assert.Equal("WebGameScene", Application.loadedLevelName);
    }

    [Fact]
    public void LevelStartOpensTheHudOnTheLevelWithTheTutorialOnce()
    {
        LevelClass[] levels = LevelContainer.Instance.levels;
        hud.health = 0;
        UserInterface.Instance.changeScreen(ScreenName.Game, null, () => { });
        Assert.True(UserInterface.Instance.isPanelActive(hud.hudPanel));
        Assert.False(hud.failPanel.activeSelf);
        Assert.True(levels[0].mapObject.activeSelf && levels[0].gameObject.activeSelf);
        Assert.False(levels[1].mapObject.activeSelf || levels[1].gameObject.activeSelf);
        Assert.Equal(-30f, hud.Aircraft.transform.position.x);
        Assert.Equal(3, hud.health);
        Assert.True(hud.tutorialPanel.activeSelf);

        hud.restartClick();
        Assert.False(hud.tutorialPanel.activeSelf);
        (GameHud secondHud, _) = Host.BuildGameScene();
        DataManager.Instance.currentLevelNormal = 1;
        UserInterface.Instance.changeScreen(ScreenName.Game, null, () => { });
        Assert.True(LevelContainer.Instance.levels[1].mapObject.activeSelf);
        Assert.False(secondHud.tutorialPanel.activeSelf);
    }

    [Fact]
    public void ClockCountsDownAndStarsDropWithTheTimes()
    {
        Play();
        Frame(4.5f);
        Frame(1f);
        Assert.Equal("0:15", hud.timeLabel.text);
        Assert.Equal(3, StarsShown());
        Frame(5f);
        Assert.Equal("0:14", hud.timeLabel.text);
        Assert.Equal(2, StarsShown());
        Frame(0f);
        Assert.Equal(1, StarsShown());
    }

    [Fact]
    public void JoysticksFollowTheDragAndWheelsStartAboveATenth()
    {
        Play();
        ETCJoystick joystick = hud.joysticks[1].GetComponent<ETCJoystick>();
        Animation wheel = hud.FWheel.GetComponent<Animation>();
        hud.Aircraft.GetComponent<Rigidbody>().drag = 0.08f;
        Frame(0f);
        Assert.Equal(100f, joystick.axisX.speed);
        Assert.Equal(65f, joystick.axisY.speed);
        Assert.False(wheel.isPlaying);
        hud.Aircraft.GetComponent<Rigidbody>().drag = 0.2f;
        Frame(0f);
        Assert.True(wheel.isPlaying);
        hud.Aircraft.GetComponent<Rigidbody>().drag = 0.01f;
        Frame(0f);
        Assert.Equal(0f, joystick.axisX.speed);
        Assert.Equal(0f, joystick.axisY.speed);
    }

    [Fact]
    public void SettingsPanelPausesPlayUntilItCloses()
    {
        Play();
        DataManager.Instance.persistentObject.steerType = 1;
        SoundManager.Instance.musicEnabled = false;
        UserInterface.Instance.goToPanel(settings.gameObject);
        Frame(1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(GameHud.ParkingState.Pause, hud.currentState);
        Assert.Equal(0f, hud.levelTime);
        Assert.False(hud.MobileAircraftControler.activeSelf);
        Assert.False(settings.musicToggle.value);
        Assert.True(settings.soundToggle.value);
        Assert.True(settings.controlToggles[1].value && !settings.controlToggles[0].value);

        UserInterface.Instance.goToPanel(hud.hudPanel);
        Frame(1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameHud.ParkingState.Game, hud.currentState);
        Assert.True(hud.MobileAircraftControler.activeSelf);
        Assert.Equal(1f, hud.levelTime);
    }

    [Fact]
    public void TimeoutFailsTheLevel()
    {
        Play();
        Frame(20f);
        Assert.True(hud.failPanel.activeSelf);
        Assert.Equal(GameHud.ParkingState.End, hud.currentState);
        Assert.Equal(1.5f, hud.Aircraft.GetComponent<AeroplaneController>().m_DragIncreaseFactor);
        Assert.False(hud.MobileAircraftControler.activeSelf);
    }

    [Fact]
    public void CrashSlowsTimeAndFailsTheLevel()
    {
        Play();
        Crash();
        Assert.Equal(0.2f, Time.timeScale);
        Assert.False(hud.engineOff[0].GetComponent<Image>().enabled);
        Assert.False(hud.MobileAircraftControler.activeSelf);
        Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Vertical"));
        Assert.True(hud.failPanel.activeSelf);
    }

    [Fact]
    public void ContinueOfferStopsPlay()
    {
        Play();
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
        hud.clickContinueFor1();
        Assert.Equal(0, DataManager.Instance.persistentObject.diamonds);
        Assert.Equal(0f, hud.levelTime);
        Assert.Equal(GameHud.ParkingState.Game, hud.currentState);

        Frame(12f);
        Crash();
        hud.clickContinueFor1();
        Assert.True(UserInterface.Instance.storePanel.activeSelf);
        Assert.True(hud.failPanel.activeSelf);
        Assert.Equal(12f, hud.levelTime);

        DataManager.Instance.persistentObject.diamonds = 1;
        hud.clickContinueFor1();
        Assert.Equal(2f, hud.levelTime);
        Assert.True(UserInterface.Instance.isPanelActive(hud.hudPanel));
        Assert.True(hud.MobileAircraftControler.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ContinueForFreeAfterTheAd()
    {
        Play();
        Frame(4f);
        Crash();
        hud.clickContinueForFree();
        Assert.Equal(0f, hud.levelTime);
        Assert.Equal(1, DataManager.Instance.persistentObject.diamonds);
        Assert.Equal(GameHud.ParkingState.Game, hud.currentState);
        Assert.Equal(0.0008f, hud.Aircraft.GetComponent<AeroplaneController>().m_DragIncreaseFactor);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AbandonEndsTheLevel()
    {
        Play();
        Crash();
        hud.setContinueFailPanel(0);
        hud.clickAbandonLevel();
        Assert.True(hud.failPanel.activeSelf);
        Assert.False(hud.hitContinuePanel.activeSelf);
        Assert.Equal(GameHud.ParkingState.End, hud.currentState);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ParkingCountsDownOnTheSpotAndWins()
    {
        Play();
        Transform aircraft = hud.Aircraft.transform;
        aircraft.position.x = -10f;
        Frame(0.5f);
        Assert.True(hud.parkingBar.gameObject.activeSelf);
        Assert.Equal(0.5f, hud.parkingBar.progressBar.value);
        Assert.False(hud.parkingBar.countDownObject.activeSelf);
        aircraft.position.x = 0f;
        Frame(1f);
        Assert.True(hud.parkingBar.countDownObject.activeSelf);
        Assert.Equal("Wait for 2 seconds", hud.parkingBar.timerLabel.text);
        aircraft.position.x = -10f;
        Frame(1f);
        Assert.Equal("Wait for 3 seconds", hud.parkingBar.timerLabel.text);
        aircraft.position.x = 0f;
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
        hud.clickContinueFromWin();
        Assert.Equal(1, DataManager.Instance.currentLevelNormal);
        Assert.True(UserInterface.Instance.screens[(int)ScreenName.Garage].activeSelf);
        Assert.False(hud.gameObject.activeSelf);
        DataManager.Instance.setNextLevel();
        Assert.Equal(1, DataManager.Instance.currentLevelNormal);
    }

    [Fact]
    public void RestartStartsTheLevelAgain()
    {
        Play();
        hud.Aircraft.GetComponent<Rigidbody>().drag = 0.2f;
        Frame(5f);
        hud.Aircraft.transform.position.x = -5f;
        hud.restartClick();
        Assert.Equal(0f, hud.levelTime);
        Assert.Equal(GameHud.ParkingState.Init, hud.currentState);
        Assert.Equal(-30f, hud.Aircraft.transform.position.x);
        Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Vertical"));
        Assert.False(hud.FWheel.GetComponent<Animation>().isPlaying);
        Assert.False(hud.animBool);
    }

    [Fact]
    public void NavigationButtonsChangeScreenAndResetTimeScale()
    {
        Play();
        Time.timeScale = 0f;
        hud.levelClick();
        Assert.True(UserInterface.Instance.screens[(int)ScreenName.Titlescreen].activeSelf);
        Assert.True(hud.levelSelect.activeSelf);
        Assert.False(hud.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        hud.garageClick();
        Assert.True(UserInterface.Instance.screens[(int)ScreenName.Garage].activeSelf);
        Assert.False(UserInterface.Instance.screens[(int)ScreenName.Titlescreen].activeSelf);
        Time.timeScale = 0f;
        hud.menuClick();
        Assert.True(UserInterface.Instance.screens[(int)ScreenName.Titlescreen].activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SettingsStoreSoundAndSteering()
    {
        settings.musicToggle.value = false;
        settings.updateMusic();
        settings.soundToggle.value = false;
        settings.updateSound();
        Assert.True(SoundManager.Instance.music.mute && SoundManager.Instance.sound.mute);
        settings.musicToggle.value = true;
        settings.updateMusic();
        Assert.False(SoundManager.Instance.music.mute);

        settings.controlToggles[1].value = true;
        settings.updateControlToggles(settings.controlToggles[1]);
        settings.positionToggles[1].value = true;
        settings.updatePositionToggles(settings.positionToggles[1]);
        settings.controlToggles[0].value = false;
        settings.updateControlToggles(settings.controlToggles[0]);
        GameController controller = GameController.Instance;
        Assert.Equal(1, DataManager.Instance.persistentObject.steerType);
        Assert.Equal(1, DataManager.Instance.persistentObject.steerPosition);
        Assert.True(controller.steerControls[1].activeSelf && !controller.steerControls[0].activeSelf);
        Assert.Equal(1f, controller.steerControls[1].transform.position.x);

        settings.sensitivityControl.value = 0.7f;
        settings.updateSensitivity();
        Assert.Equal(0.7f, DataManager.Instance.persistentObject.steerSensitivity);
    }

    [Fact]
    public void ResetProgressKeepsDiamondsAndRestoreGrantsNothing()
    {
        DataManager data = DataManager.Instance;
        data.currentLevelNormal = 1;
        data.levelComplete(2);
        data.levelComplete(1);
        Assert.Equal(2, data.persistentObject.levelStars[1]);
        settings.resetProgress();
        settings.resetTransactions();
        Assert.Empty(data.persistentObject.levelStars);
        Assert.Equal(0, data.currentLevelNormal);
        Assert.Equal(1, data.persistentObject.diamonds);
    }

    [Fact]
    public void HudControlsTurnOffTheEngineAndResetTheCamera()
    {
        Play();
        hud.turnEngineOff();
        Assert.False(hud.engineOff[0].GetComponent<Image>().enabled);
        hud.EngineDragOff();
        Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Vertical"));
        hud.Aircraft.transform.position.x = 7f;
        hud.ResetCamera();
        Assert.Equal(7f, hud.AircraftCamera.transform.position.x);
    }
}
