/*
 * Shows one room's corruption and repair progress on the status-check panel and ends the
 * operator's turn when confirmed; GameView creates one per room and refreshes it on each
 * post-mission turn.
 */
using UnityEngine;
using UnityEngine.UI;


public class CheckRoomButton : MonoBehaviour {
	public GameView gameView;
	public Text roomNameText;
	public Text totalActionText;
	public Text corruptedText;
	public Text repairedText;
	private Room linkedRoom;

	public void SetupRoom(Room newRoom, GameView newGameView) {
		gameView = newGameView;
		linkedRoom = newRoom;
		roomNameText.text = linkedRoom.Name;
		roomNameText.color = linkedRoom.Color;
		UpdateData();
	}

	/// <summary>
	/// SetupRoom must run first; for example, 3 of 8 black points shows Corrupted and 3/8 on two
	/// lines, in red only while IsCorrupted holds.
	/// </summary>
	public void UpdateData() {
		corruptedText.text = "Corrupted:\n" +
							linkedRoom.BlackPoints + "/" + linkedRoom.BlackPointsRequired;
		repairedText.text = "Repaired:\n" +
							linkedRoom.WhitePoints + "/" + linkedRoom.WhitePointsRequired;
		if (linkedRoom.IsCorrupted()) {
			corruptedText.color = Color.red;
		}
		else {
			corruptedText.color = Color.white;
		}
	}

	public void Confirm() {
		gameView.EndTurn();
	}
}
