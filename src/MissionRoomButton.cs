/*
 * Holds one room's mission slots; GameView fills them from the plan and reads linkedRoom and
 * playerSlots when the plan is confirmed.
 */
using UnityEngine;
using UnityEngine.UI;


public class MissionRoomButton : MonoBehaviour {
	public GameView gameView;
	public Text roomNameText;
	public Room linkedRoom;
	public PlayerSlot[] playerSlots;

	public void SetupRoom(Room newRoom, GameView newGameView) {
		gameView = newGameView;
		linkedRoom = newRoom;
		roomNameText.text = linkedRoom.Name;
		roomNameText.color = linkedRoom.Color;
	}
}
