/*
 * When the preload animation ends, moves on to the web game scene.
 */
using UnityEngine;

public class Preloader : MonoBehaviour {

	public GameObject animationObject;

	public void EndAnim () {
		TransitionManager.Instance.navigateToScene ("WebGameScene", null);
	}
}
