/*
 * Runs registration: the player of each RegisterPlayer turn holds a fingerprint scan until
 * Config.scanDuration has passed and then sees their faction, and traitors also see the other
 * traitors. Turns come from the controller's turn generator, and a new turn is taken on enable and
 * after each confirmation. GameView takes over once a turn of another type arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RegisterView : MonoBehaviour {

	public GameController gameController;
	public GameView gameView;
	private Turn currentTurn;
	
	public GameObject preRegister;
	public Text nameText;
	public Image signImage;
	
	public GameObject scanLine;
	public bool isScanning = false;
	public float scanTime = 0;

	public GameObject registerResult;
	public Text factionText;
	public Text factionSubtitle;
	public Image factionImage;
	public Text traitorTeamInfo;

	/// <summary>
	/// PlayerCountView enables this after StartGame, so the turn generator exists when the first
	/// turn is taken.
	/// </summary>
	void OnEnable () {
		GetTurn();
		HandleTurn();
	}

	private void GetTurn() {
		currentTurn = gameController.turnGen.getTurn();
	}

	private void HandleTurn() {
		if (currentTurn == null) {
			Debug.LogWarning("No current turn!");
		} else if (currentTurn.Player == null) {
			Debug.LogWarning("No current player!");
		}
		
		// Clears any unfinished scan left over from the previous player.
		scanLine.gameObject.SetActive(false);
		isScanning = false;
		scanTime = 0;
		
		ShowPlayer();
	}

	private void ShowPlayer() {
		preRegister.SetActive(true);
		registerResult.SetActive(false);
		nameText.text = currentTurn.Player.playerName;
		signImage.sprite = currentTurn.Player.Image;
		signImage.color = currentTurn.Player.Color;
	}

	public void StartFingerprint() {
		scanLine.gameObject.SetActive(true);
		isScanning = true;
	}

	/// <summary>
	/// Resetting scanTime means a scan stopped early starts again from zero.
	/// </summary>
	public void EndFingerprint() {
		scanLine.gameObject.SetActive(false);
		isScanning = false;
		scanTime = 0;
	}

	void Update()
	{
		if (isScanning) {
			scanTime += Time.deltaTime;

			//check if scanning is done.
			if (scanTime > Config.scanDuration) {
				ShowPlayerFaction();
				// Stopping the scan here keeps the reveal from running again on later frames.
				EndFingerprint();
			}
		}
	}

	private void ShowPlayerFaction() {
		preRegister.SetActive(false);
		registerResult.SetActive(true);

		if (currentTurn.Player.isTraitor) {
			factionText.text = "Traitor";
			factionSubtitle.text = "Sabotage the station";
			factionImage.sprite = PlayerIdFactory.instance.factionSaboteuer;
			traitorTeamInfo.gameObject.SetActive(true);

			// getTraitors builds a new list, so removing the current player here leaves the
			// controller's players unchanged.
			List<Player> traitors = gameController.getTraitors();
			traitors.Remove(currentTurn.Player);
			
			string text = "Fellow Traitors:\n";
			
			foreach (Player player in traitors) {
				text += player.playerName + "\n";
			}
			
			traitorTeamInfo.text = text;
		} else {
			factionText.text = "Scientist";
			factionSubtitle.text = "Repair the station";
			factionImage.sprite = PlayerIdFactory.instance.factionScientist;
			traitorTeamInfo.gameObject.SetActive(false);
		}
		
		SoundManager.instance.Play(currentTurn.Player.ColorSound, currentTurn.Player.ImageSound);
	}

	/// <summary>
	/// Registration turns have type RegisterPlayer. Any other type ends registration, and the
	/// turn taken here is passed on to GameView.
	/// </summary>
	public void PlayerFactionConfirm() {
		//recalc currentTurn
		GetTurn();
		
		if (currentTurn.Type != TurnType.RegisterPlayer) {
			EndRegistration();
		} else {
			HandleTurn();
		}
	}

	private void EndRegistration() {
		Debug.Log("Ending registration");
		gameObject.SetActive(false);
		gameView.gameObject.SetActive(true);
		gameView.Init(currentTurn);
	}
}
