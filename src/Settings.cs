/*
 * Settings panel that pauses play while shown, fills its controls from the sound and steering
 * preferences, and writes each control change back to the sound manager or the persisted data.
 * Opening stops time and the game's MAC, and closing brings both back.
 */
using UnityEngine;
using System;
using Soomla;

public class Settings : MonoBehaviour {

	public UIToggle musicToggle;
	public UIToggle soundToggle;
	public UIToggle[] controlToggles;
	public UIToggle[] positionToggles;
	public UISlider sensitivityControl;
	public GameHud game { get { return GameHud.Instance; } }

	void OnEnable(){
		game.DisableMAC ();
		// A time scale of zero freezes time-based gameplay until OnDisable sets it back to 1.
		Time.timeScale = 0;

		musicToggle.value = SoundManager.Instance.musicEnabled;
		soundToggle.value = SoundManager.Instance.soundEnabled;
		for (int i = 0; i < controlToggles.Length; i++) {
			// Only the toggle whose index matches the stored steer type is on. An out-of-range
			// value leaves them all off.
			controlToggles[i].value = (i == DataManager.Instance.persistentObject.steerType);
		
		}
		for (int i = 0; i < positionToggles.Length; i++) {
			positionToggles[i].value = (i == DataManager.Instance.persistentObject.steerPosition);
		}
		if(sensitivityControl != null)
			sensitivityControl.value = DataManager.Instance.persistentObject.steerSensitivity;
	}

	void OnDisable(){
		Time.timeScale = 1;
		game.EnableMAC ();
		Debug.Log ("asd");
	}

	public void updateMusic(){
		SoundManager.Instance.musicEnabled = musicToggle.value;
	}
	public void updateSound(){
		SoundManager.Instance.soundEnabled = soundToggle.value;
	}
	public void resetProgress(){
		DataManager.Instance.resetProgress ();
	}
	public void resetTransactions(){
		Unibiller.restoreTransactions ();
	}
	public void updateControlToggles(UIToggle uiToggle){
		// Only the toggle being switched on records its index. The one being switched off is
		// ignored.
		if (uiToggle.value) {
			DataManager.Instance.persistentObject.steerType =
				Array.IndexOf (controlToggles, uiToggle);
			GameController.Instance.mUpdate();
		}
	}
	public void updatePositionToggles(UIToggle uiToggle){
		if (uiToggle.value) {
			DataManager.Instance.persistentObject.steerPosition =
				Array.IndexOf (positionToggles, uiToggle);
			GameController.Instance.mUpdate();
		}
	}
	public void updateSensitivity() {
		DataManager.Instance.persistentObject.steerSensitivity = sensitivityControl.value;
	}
}
