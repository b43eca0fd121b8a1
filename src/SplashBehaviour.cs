/*
 * Runs a splash screen as a three-state machine. State 0 waits for the intro animation to finish,
 * and a click speeds it to four times. State 1 waits for a click or for timeOut seconds after
 * load, then starts the outro. State 2 loads nextScene. A coroutine can poll a server until it
 * answers OK before showing a start button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SplashBehaviour : MonoBehaviour {
	const string authorizeURL = "http://solsano.pl/FlappingCandyBirdSaga/index/authorize/";

	public float timeOut = 20f;
	public Animator animatedObject;
	public GameObject finalObject;
	public GameObject btnStartGame;
	public GameObject txtAuthorizing;
	public string nextScene = string.Empty;
	private int animState;

	// Use this for initialization
	void Start () {
		Camera.main.GetComponent<UnityStandardAssets.ImageEffects.MotionBlur>().enabled = false;
		// Without an animator the intro state is skipped.
		animState = animatedObject ? 0 : 1;
		finalObject.SetActive(false);
		btnStartGame.SetActive(false);
		// Clearing the reference means state 0 starts no authorization and state 1 does not wait
		// for the button.
		btnStartGame = null;
	}

	public void OnStartGameClicked() {
		if(animatedObject) animatedObject.Play("mhlogo2");
		animState = 2;
	}

	IEnumerator Authorize() {
		while(true) {
			// Requests again straight away after any reply other than "OK".
			WWW www = new WWW(authorizeURL);
			yield return www;
			print(www.text);
			if(www.text == "OK") {
				btnStartGame.SetActive(true);
				txtAuthorizing.SetActive(false);
				break;
			} else {
				txtAuthorizing.GetComponent<Text>().text = "ERROR, retrying...";
			}
		}
	}

	// Update is called once per frame
	void Update () {
		switch(animState) {
		case 0:
			if(Input.GetMouseButtonDown(0)) animatedObject.speed = 4f;
			if(animatedObject.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f) {
				animState = 1;
				if(btnStartGame) StartCoroutine(Authorize());
			}
			break;
		case 1:
			if(!btnStartGame && (Time.timeSinceLevelLoad > timeOut || Input.GetMouseButtonDown(0))) OnStartGameClicked();
			break;
		case 2:
			// Loads the next scene once the outro has passed its end, or at once with no animator.
			if(!animatedObject || animatedObject.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f) Application.LoadLevel(nextScene);
			break;
		}
	}
}
