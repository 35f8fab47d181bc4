/*
 * Checks the game's rules against the scene that SceneTest builds: how a room and the set of rooms
 * reach a verdict, the turn order, starting points, identity pools, the sound queue and slot
 * dragging. Most tests first run "start" so that Game holds rooms and players. The room and pool
 * tests build or reset their own objects instead. Points set through Rooms reach the manager's
 * verdict because it hands back the manager's own list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, where a fault in them would show.
/// </summary>
public class RuleTests : SceneTest {
	private List<Room> Rooms { get { return Game.roomManager.rooms; } }

	[Fact]
	public void ARoomDecidesOnlyOnceRepairedAndCorruptionThenWinsIt() {
		// Reaching 4 black points marks the room corrupted but decides nothing; only 8 white
		// points decide it, and then corruption gives black the room, while dropping back to 3
		// black points gives it to white.
		Room room = new Room("Lab", 8, 4, Color.white);
		room.BlackPoints = 4;
		Assert.True(room.IsCorrupted());
		Assert.Equal(VictoryCondition.NoVictory, room.checkVictoryConditions());
		room.WhitePoints = 8;
		Assert.Equal(VictoryCondition.VictoryBlack, room.checkVictoryConditions());
		room.BlackPoints = 3;
		Assert.Equal(VictoryCondition.VictoryWhite, room.checkVictoryConditions());
	}

	[Fact]
	public void RoomsThatDisagreeMakeADraw() {
		// One room won by white is a white victory; a second room that corruption gives to black
		// turns the overall verdict into a draw.
		Do("start");
		Rooms[1].WhitePoints = 8;
		Assert.Equal(VictoryCondition.VictoryWhite, Game.roomManager.checkVictoryConditions());
		Rooms[2].WhitePoints = 8;
		Rooms[2].BlackPoints = 4;
		Assert.Equal(VictoryCondition.Draw, Game.roomManager.checkVictoryConditions());
	}

	[Fact]
	public void TheCommanderRotatesAndWorkersFollowInSeatOrder() {
		Do("start");
		Player[] players = Game.currentPlayers;
		TurnGenerator turns = new TurnGenerator(Game);
		foreach (Player player in players) {
			AssertTurn(TurnType.RegisterPlayer, player, turns.getTurn());
		}
		// With five players, cycle 0 runs player 0 planning, players 1 to 4 on missions, then
		// player 0 posting; cycle 1 starts at player 1 and wraps through 2, 3, 4 and 0.
		for (int cycle = 0; cycle < 2; cycle++) {
			AssertTurn(TurnType.CommanderPlanMission, players[cycle], turns.getTurn());
			for (int i = 1; i < players.Length; i++) {
				AssertTurn(TurnType.Mission, players[(cycle + i) % players.Length], turns.getTurn());
			}
			AssertTurn(TurnType.CommanderPostMission, players[cycle], turns.getTurn());
		}
	}

	private static void AssertTurn(TurnType type, Player player, Turn turn) {
		Assert.Equal(type, turn.Type);
		Assert.Same(player, turn.Player);
	}

	[Fact]
	public void ARoomWonOnTheLastCycleOutranksRunningOutOfAir() {
		Do("start");
		TurnGenerator turns = new TurnGenerator(Game);
		// Uses up the registration turns, one for each player.
		for (int i = 0; i < Game.currentPlayers.Length; i++) {
			turns.getTurn();
		}
		// Plays whole cycles until the oxygen is gone.
		while (turns.getOxygenLeft() > 0) {
			turns.getTurn();
			turns.endCycle();
		}
		Rooms[0].WhitePoints = 8;
		Assert.Equal(TurnType.VictoryWhite, turns.getTurn().Type);
		// With no room won, running out of air gives black the game.
		Rooms[0].WhitePoints = 0;
		Assert.Equal(TurnType.VictoryBlack, turns.getTurn().Type);
	}

	[Fact]
	public void StartingPointsNeverExceedTheCapOfARoom() {
		Do("start");
		// Each new RoomManager rolls fresh starting points, so fifty of them sample many layouts.
		for (int game = 0; game < 50; game++) {
			foreach (Room room in new RoomManager(Game).rooms) {
				Assert.InRange(room.WhitePoints + room.BlackPoints, 0, Config.maxRandomPerRoom);
			}
		}
	}

	[Fact]
	public void ColoursAndSignsDoNotRepeatUntilThePoolIsEmpty() {
		PlayerIdFactory factory = PlayerIdFactory.instance;
		factory.Reset();
		// Drawing once for each entry of a pool yields no repeats; the draws after that still come
		// from the same pools.
		Assert.Equal(factory.playerColors.Length, factory.playerColors.Select(_ => factory.GetRandomColor()).Distinct().Count());
		Assert.Equal(factory.playerSigns.Length, factory.playerSigns.Select(_ => factory.GetRandomSign()).Distinct().Count());
		Assert.Contains(factory.GetRandomColor(), factory.playerColors);
		Assert.Contains(factory.GetRandomSign(), factory.playerSigns);
	}

	[Fact]
	public void ASinglePlayCancelsTheQueuedSecondClip() {
		SoundManager.instance.Play(new AudioClip("first", 1f), new AudioClip("second", 1f));
		SoundManager.instance.Play(new AudioClip("single", 1f));
		// Two seconds cover both one-second clips, yet only the first and the single clip reach
		// the speaker.
		Engine.Run(2f);
		Assert.Equal("(sound: first)\n(sound: single)\n", speaker.ToString());
	}

	[Fact]
	public void DraggingAnEmptySlotLightsNothingAndTakesTheTargetsPlayer() {
		StartAndRegister();
		Do("confirm");
		PlayerSlot[] slots = scene.gameView.roomMissionButtonList.transform.GetChild(0).GetComponent<MissionRoomButton>().playerSlots;
		Player moved = slots[0].player;
		DropMe target = slots[0].GetComponent<DropMe>();
		// The dragged slot holds no player, so the target keeps its plain white colour.
		target.OnPointerEnter(new PointerEventData { pointerDrag = slots[4].gameObject });
		Assert.Equal(Color.white, target.containerImage.color);
		// Once dropped, the target's player sits in the dragged slot and the target is left empty.
		Do("drag 1 5 1 1");
		Assert.Null(slots[0].player);
		Assert.Same(moved, slots[4].player);
	}
}
