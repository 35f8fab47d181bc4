/*
 * Lets the user pick a player count within the Config bounds and starts the game with that count.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCountView : MonoBehaviour {
	public GameController gameController;
	public RegisterView registerViewController;

	public Text number;
	public int playerNum = 5;

	private void OnEnable()
	{
		UpdateNumber();
	}

	public void ChangePlayerNum(int diff) {
		playerNum += diff;
		// Wraps around: 12 + 1 becomes 5, and 5 - 1 becomes 12.
		if (playerNum > Config.maxPlayerNum) {
			playerNum = Config.minPlayerNum;
		}
		else if (playerNum < Config.minPlayerNum) {
			playerNum = Config.maxPlayerNum;
		}
		UpdateNumber();
	}

	private void UpdateNumber() {
		number.text = playerNum.ToString();
	}

	public void StartGame() {
		// Must come before the register view is enabled, because its OnEnable takes a turn from
		// the new turn generator at once.
		gameController.StartGame(playerNum);
		registerViewController.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
