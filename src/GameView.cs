/*
 * Drives the main game screen after registration. Init builds one status button and one mission
 * button per room, seeds a first plan and shows the handover screen. From then on, each turn is
 * shown as a player confirmation whenever the player changes, and PlayerConfirm then opens the
 * panel for the turn type. Button handlers call the room manager or turn generator and then
 * EndTurn, which hides every panel, takes the next turn and handles it. lastPlayer tracks who
 * holds the device, and lastOperator tracks who called the last vote.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class GameView : MonoBehaviour {
	public GameController gameController;
	private Turn currentTurn;
	private Player lastPlayer;

	private Player lastOperator;

	public GameObject playerConfirm;
	public GameObject StatusCheckOverview;
	public GameObject SetupMission;
	public GameObject DoAction;
	public GameObject GameResults;
	public Text titleText;
	public Text nameText;
	public Image signImage;
	
	public VerticalLayoutGroup roomButtonList;
	public CheckRoomButton roomButtonPrefabs;
	public bool hasCheckedRoom = false;

	public VerticalLayoutGroup roomMissionButtonList;
	public MissionRoomButton roomMissionButtonPrefabs;
	/// <summary>
	/// Maps each room to its mission button so the plan code can reach that room's five slots.
	/// </summary>
	private Dictionary<Room, MissionRoomButton> roomButtonListMissionDictionary;

	public Button missionVoteButton;
	public Button missionAcceptButton;
	public Button missionDeniedButton;

	public Text roomActionName;
	public Text roomActionInstructions;
	public Text roomActionStatus;
	public Button buttonSabotage;
	public Button buttonSabotageRepair;
	public Button buttonRepairSingle;

	public Text gameResultText;
	
	public Text oxygenText; 

	/// <summary>
	/// RegisterView passes in the first turn that is not a registration turn, already taken from
	/// the turn generator; setting lastPlayer here means this turn's confirmation comes from the
	/// explicit call below.
	/// </summary>
	public void Init(Turn turn) {
		currentTurn = turn;
		lastPlayer = currentTurn.Player;

		SetupRooms();
		SetupFirstPlan();
		ShowPlayerConfirm();
		UpdateOxygen();
	}

	private void SetupRooms() {
		//reset all active Room Buttons
		if (roomButtonList.transform.childCount > 0) {
			foreach (Transform child in roomButtonList.transform)
			{
				// Destroy takes effect at the end of the frame, so old buttons are still children
				// while the new ones are added.
				GameObject.Destroy(child.gameObject);
			}
		}
		
		//reset all active Room Buttons
		if (roomMissionButtonList.transform.childCount > 0) {
			foreach (Transform child in roomMissionButtonList.transform)
			{
				GameObject.Destroy(child.gameObject);
			}
		}
		
		roomButtonListMissionDictionary = new Dictionary<Room, MissionRoomButton>();
		
		foreach (Room room in gameController.roomManager.rooms) {
			//create new room buttons for new rooms
			CheckRoomButton button = Instantiate(roomButtonPrefabs);
			button.transform.SetParent(roomButtonList.transform);
			// SetParent keeps the world transform by default, which can change the scale under a
			// canvas; resetting it keeps the prefab size.
			button.transform.localScale = Vector3.one;

			button.SetupRoom(room, this);
			
			//create new room buttons for new rooms
			var missionButton = Instantiate(roomMissionButtonPrefabs);
			missionButton.transform.SetParent(roomMissionButtonList.transform);
			missionButton.transform.localScale = Vector3.one;

			missionButton.SetupRoom(room, this);
			
			roomButtonListMissionDictionary.Add(room,missionButton);
		}
	}

	private void UpdateOxygen()
	{
		oxygenText.text = "Oxygen: " + gameController.turnGen.getOxygenLeft();
		// Turns orange below 2: 1 left is orange, and 2 left is white.
		if (gameController.turnGen.getOxygenLeft() < 2) {
			oxygenText.color = new Color(1,0.5f,0); //orange
		} else {
			oxygenText.color = Color.white;
		}
	}

	private void HandleTurn() {
		if (currentTurn == null) {
			Debug.LogWarning("No current turn!");
		} else if (currentTurn.Player == null) {
			Debug.LogWarning("No current player!");
		}
		
		UpdateOxygen();

		//coming from registerview there was no player confirmation
		if(currentTurn.Player != lastPlayer || lastPlayer == null) {
			lastPlayer = currentTurn.Player;
			ShowPlayerConfirm();
			return;
		}

		switch(currentTurn.Type) {
			// Pre-mission turns need no input and go straight on to the next turn.
			case TurnType.CommanderPreMission:
				EndTurn();
				break;
			case TurnType.CommanderPostMission:
				// Clears the checked flag and refreshes every check button from the current room
				// points before showing the overview.
				hasCheckedRoom = false;
				foreach (Transform child in roomButtonList.transform)
				{
					child.GetComponent<CheckRoomButton>().UpdateData();
				}
				StatusCheckOverview.SetActive(true);
				break;
			case TurnType.CommanderPlanMission:
				// The accept and deny buttons stay hidden until DoVote shows them.
				UpdatePlan();
				
				missionVoteButton.gameObject.SetActive(true);
				missionAcceptButton.gameObject.SetActive(false);
				missionDeniedButton.gameObject.SetActive(false);
				
				SetupMission.SetActive(true);
				break;
			case TurnType.Mission:
				DoAction.SetActive(true);

				Room currentRoom = gameController.roomManager.getRoomForPlayer(currentTurn.Player);
				roomActionName.text = currentRoom.Name;
				roomActionName.color = currentRoom.Color;
				// Traitors may sabotage and can see corruption progress; everyone else gets only
				// the repair button.
				if (currentTurn.Player.isTraitor) {
					roomActionInstructions.text = "Repair or Sabotage";
					roomActionStatus.text = "Corrupted: " + currentRoom.BlackPoints + "/" + currentRoom.BlackPointsRequired;
					roomActionStatus.gameObject.SetActive(true);
					buttonSabotage.gameObject.SetActive(true);
					buttonSabotageRepair.gameObject.SetActive(true);
					buttonRepairSingle.gameObject.SetActive(false);
				} else {
					roomActionInstructions.text = "Repair";
					roomActionStatus.gameObject.SetActive(false);
					buttonSabotage.gameObject.SetActive(false);
					buttonSabotageRepair.gameObject.SetActive(false);
					buttonRepairSingle.gameObject.SetActive(true);
				}
				break;
			case TurnType.VictoryWhite:
				gameResultText.text = "Scientists\nWin";
				GameResults.SetActive(true);
				break;
			case TurnType.VictoryBlack:
				gameResultText.text = "Saboteurs\nWin";
				SoundManager.instance.Play(PlayerIdFactory.instance.soundSaboteursWin);
				GameResults.SetActive(true);
				break;
			case TurnType.VictoryDraw:
				gameResultText.text = "Draw!";
				GameResults.SetActive(true);
				break;
		}
		
	}

	private void ShowPlayerConfirm() {
		StatusCheckOverview.SetActive(false);
		SetupMission.SetActive(false);
		DoAction.SetActive(false);
		GameResults.SetActive(false);

		playerConfirm.SetActive(true);
		// The title says whether the player taking the device is the new operator, the operator
		// reviewing results, or a worker.
		if (currentTurn.Type == TurnType.CommanderPlanMission) {
			titleText.text = "New Operator";
			titleText.color = Color.green;
			oxygenText.color = Color.red;
			SoundManager.instance.Play(PlayerIdFactory.instance.soundNextOperator);
		} else if (currentTurn.Type == TurnType.CommanderPostMission) {
			titleText.text = "Operator";
			titleText.color = Color.green;
		} else {
			titleText.text = "Worker";
			titleText.color = Color.white;
		}
		nameText.text = currentTurn.Player.playerName;
		signImage.sprite = currentTurn.Player.Image;
		signImage.color = currentTurn.Player.Color;
	}

	public void PlayerConfirm() {
		playerConfirm.SetActive(false);
		HandleTurn();
	}

	/// <summary>
	/// Passes the current player to the room manager and then moves on to the next turn, as
	/// PlayerCorrupts does.
	/// </summary>
	public void PlayerRepairs() {
		gameController.roomManager.actWhite(currentTurn.Player);
		EndTurn();
	}

	public void PlayerCorrupts() {
		gameController.roomManager.actBlack(currentTurn.Player);
		EndTurn();
	}

	/// <summary>
	/// Hides every panel before taking the next turn, so only the panel that HandleTurn opens is
	/// visible.
	/// </summary>
	public void EndTurn() {
		StatusCheckOverview.SetActive(false);
		SetupMission.SetActive(false);
		DoAction.SetActive(false);
		GameResults.SetActive(false);

		currentTurn = gameController.turnGen.getTurn();
		HandleTurn();
	}

	private void SetupFirstPlan() {
		gameController.roomManager.newPlan();
		// Starts at index 1, so currentPlayers[0] gets no slot; players fill rooms five at a time,
		// so i = 1 to 5 go to room 0 slots 0 to 4 and i = 6 goes to room 1 slot 0.
		for (int i = 1; i < gameController.currentPlayers.Length; i++) {
			print ("SetupFirstPlan ");
			Room room = gameController.roomManager.rooms[Mathf.FloorToInt((i-1.0f)/5.0f)];
			Player player = gameController.currentPlayers[i];

			gameController.roomManager.planAddToRoom(room, player);

			//update roomView
			MissionRoomButton roomButton;
			// The dictionary must already hold the room, so SetupRooms has to run before this.
			roomButtonListMissionDictionary.TryGetValue(room, out roomButton);
			roomButton.playerSlots[(i-1)%5].SetPlayer(player);
		}
	}

	/// <summary>
	/// Any slot holding the new operator is given to lastOperator instead, which stays null until
	/// the first DoVote.
	/// </summary>
	private void UpdatePlan() {
		Player currentPlayer = currentTurn.Player;
		//find player slot and update it
		
		for(int i = 0; i<roomButtonListMissionDictionary.Count; i++) {
			for (int j = 0; j < 5 ; j++) {
				Room room = gameController.roomManager.rooms[i];
				PlayerSlot slot = roomButtonListMissionDictionary[room].playerSlots[j];
				if (slot.player == currentPlayer) {
					slot.SetPlayer(lastOperator);
					print("Found Operator");
				}
			}
		}
	}

	public void ConfirmPlan() {
		// Rebuilds the plan from what the slots show and skips empty slots.
		gameController.roomManager.newPlan();
		if (roomMissionButtonList.transform.childCount > 0) {
			foreach (Transform child in roomMissionButtonList.transform)
			{
				MissionRoomButton roomButton =  child.GetComponent<MissionRoomButton>();
				Room room = roomButton.linkedRoom;
				foreach (PlayerSlot slot in roomButton.playerSlots) {
					if (slot.player != null) {
						gameController.roomManager.planAddToRoom(room, slot.player);
					}
				}
			}
		}

		EndTurn();
	}

	public void DoVote() {
		lastOperator = currentTurn.Player;
		// Invoke finds ShowVoteResultButtons by name after 1 second, so renaming that method stops
		// the buttons from appearing without any compile error.
		missionVoteButton.gameObject.SetActive(false);
		//hack to align results with player confirm event
		Invoke("ShowVoteResultButtons", 1); 
	}

	void ShowVoteResultButtons()
	{
		missionAcceptButton.gameObject.SetActive(true);
		missionDeniedButton.gameObject.SetActive(true);
	}

	public void CancelMission() {
		// Ends the current cycle in the turn generator before the next turn is taken.
		gameController.turnGen.endCycle();
		EndTurn();
	}
}
