/*
 * Drives a whole game through typed commands and checks the printed screens, the game's state and
 * the sounds written by the speaker. Each test starts a game with "start" and then moves through
 * registration, turn confirmation, voting, room actions and room checks. A turn advances through
 * the sequence "confirm", "vote", "wait 1", "accept", and the wait is needed because the accept
 * and deny buttons only appear after it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// One test for each job of shared/JOBS.md, in its order.
/// </summary>
public class JobTests : SceneTest {
	/// <summary>
	/// Read live from the game controller, so these shortcuts always reflect the current game.
	/// </summary>
	private Player[] Players { get { return Game.currentPlayers; } }
	private List<Room> Rooms { get { return Game.roomManager.rooms; } }

	[Fact]
	public void ChoosingThePlayerCountWrapsAtBothEnds() {
		// The count starts at the minimum, 5. "less" wraps it to the maximum, 12, and "more" wraps
		// it back to 5.
		Assert.Contains("Players:\n12\n", Do("less"));
		Assert.Contains("Players:\n5\n", Do("more"));
		Assert.Contains("Players:\n6\n", Do("more"));
	}

	[Fact]
	public void StartingAGameMakesThePlayersRoomsAndTurns() {
		// Two presses of "more" from 5 give 7 players.
		string screen = Do("more", "more", "start");
		Assert.Equal(7, Players.Length);
		// The first five take what is left of the pools after the scene's start drew five.
		Assert.Equal(5, Players.Take(5).Select(player => player.playerName).Distinct().Count());
		// The traitor and room counts come from the Config tables indexed by the player count.
		Assert.Equal(Config.traitorsForPlayers[7], Game.getTraitors().Count);
		Assert.Equal(Config.roomsForPlayers[7], Rooms.Distinct().Count());
		// Registration opens on the first player, showing their name and then their sign.
		Assert.StartsWith("----\n" + Players[0].playerName + "\n" + Sign(Players[0]), screen);
	}

	[Fact]
	public void HoldingTheFingerprintLongEnoughShowsTheFactionAndPlaysTheSounds() {
		Do("start");
		Player player = Players[0];
		// The scan line moves down from the top over the scan's duration: 0.3 seconds in, it is at 0.7.
		Assert.Contains("<scan line>", Do("hold", "wait 0.2"));
		Assert.InRange(scene.registerView.scanLine.GetComponent<RectTransform>().anchorMin.y, 0.65f, 0.75f);
		// Releasing before the scan completes removes the scan line and shows no faction.
		string screen = Do("release", "wait 1");
		Assert.DoesNotContain("<scan line>", screen);
		Assert.DoesNotContain("Traitor", screen);
		Assert.DoesNotContain("Scientist", screen);

		// The hold's 0.1 seconds plus "wait 1.2" come to 1.3 seconds, enough for the scan to
		// complete.
		Assert.Contains(player.isTraitor ? "Traitor" : "Scientist", Do("hold", "wait 1.2"));
		Do("wait 1");
		// Exactly two sounds are written: first the player's colour sound, then their sign sound.
		Assert.Equal("(sound: " + player.ColorSound.name + ")\n(sound: " + player.ImageSound.name + ")\n", speaker.ToString());
	}

	[Fact]
	public void EveryPlayerRegistersInTurnThenTheGameOpensOnTheFirstOperator() {
		string screen = Do("start");
		List<Player> traitors = Game.getTraitors();
		foreach (Player player in Players) {
			Assert.Contains(player.playerName, screen);
			screen = Do("hold", "wait 1.2");
			Assert.Contains(player.isTraitor ? "Traitor" : "Scientist", screen);
			foreach (Player traitor in traitors) {
				// A traitor sees every other traitor's name but not their own, and a scientist
				// sees none of them.
				Assert.Equal(player.isTraitor && traitor != player, screen.Contains(traitor.playerName));
			}
			screen = Do("ok");
		}
		// Color.green prints as " #00FF00", the tint of the operator title.
		Assert.Contains("New Operator #00FF00\n" + Players[0].playerName, screen);
	}

	[Fact]
	public void TheConfirmScreenNamesTheNewOperatorAndTheWorkers() {
		string screen = StartAndRegister();
		Assert.Contains("Oxygen: 9\nNew Operator #00FF00\n" + Players[0].playerName + "\n" + Sign(Players[0]), screen);
		// The speaker's text ends in a newline, so [^2] is the last sound actually played.
		Assert.Equal("(sound: Next operator)", speaker.ToString().Split('\n')[^2]);
		screen = Do("confirm", "vote", "wait 1", "accept");
		Assert.Contains("Worker\n" + Players[1].playerName + "\n" + Sign(Players[1]), screen);
	}

	[Fact]
	public void ThePlanShowsTheRoomsAndSwapsDraggedPlayers() {
		StartAndRegister();
		string screen = Do("confirm");
		for (int room = 0; room < Rooms.Count; room++) {
			// Mission rows are listed in the same order as the rooms.
			Assert.StartsWith(Rooms[room].Name, Row(screen, room + 1)[0]);
		}
		string[] cells = Row(screen, 1);
		for (int slot = 1; slot <= 4; slot++) {
			// The four workers, players 1 to 4, fill slots 1 to 4 of the first room, and slot 5 is
			// empty.
			Assert.StartsWith(Sign(Players[slot]), cells[slot]);
		}
		Assert.Equal("-", cells[5]);

		PlayerSlot[] slots = scene.gameView.roomMissionButtonList.transform.GetChild(0).GetComponent<MissionRoomButton>().playerSlots;
		DropMe target = slots[1].GetComponent<DropMe>();
		target.OnPointerEnter(new PointerEventData { pointerDrag = slots[0].gameObject });
		// Hovering over a slot while dragging another one tints the target's container with the
		// highlight colour.
		Assert.Equal(target.highlightColor, target.containerImage.color);
		target.OnPointerExit(null);

		cells = Row(Do("drag 1 1 1 2"), 1);
		Assert.StartsWith(Sign(Players[2]), cells[1]);
		Assert.StartsWith(Sign(Players[1]), cells[2]);
		// The drag ends with the pointer exit, which puts the container's colour back to white.
		Assert.Equal(Color.white, target.containerImage.color);

		// Denied, the plan passes to the next operator, whose slot the last operator takes.
		cells = Row(Do("vote", "wait 1", "deny", "confirm"), 1);
		Assert.StartsWith(Sign(Players[0]), cells[2]);
	}

	[Fact]
	public void AnAcceptedVoteMakesThePlanFromTheSlots() {
		StartAndRegister();
		// Moves player 1 to the first slot of room row 2 before the vote. Accept is not offered
		// until the wait.
		Assert.DoesNotContain("[accept]", Do("confirm", "drag 1 1 2 1", "vote"));
		string screen = Do("wait 1");
		Assert.Contains("[accept]", screen);
		Assert.Contains("[deny]", screen);
		Do("accept");
		Assert.Same(Rooms[1], Game.roomManager.getRoomForPlayer(Players[1]));
		Assert.Same(Rooms[0], Game.roomManager.getRoomForPlayer(Players[2]));
	}

	[Fact]
	public void WorkersRepairAndOnlyTraitorsSeeCorruptionAndSabotage() {
		StartAndRegister();
		Do("confirm", "vote", "wait 1", "accept");
		Room room = Rooms[0];
		foreach (Player worker in Players.Skip(1)) {
			string screen = Do("confirm");
			Assert.Contains(room.Name, screen);
			int white = room.WhitePoints;
			int black = room.BlackPoints;
			// Only traitors see the corruption count and the sabotage button.
			Assert.Equal(worker.isTraitor, screen.Contains("Corrupted: " + black + "/" + room.BlackPointsRequired));
			Assert.Equal(worker.isTraitor, screen.Contains("[sabotage]"));
			Do(worker.isTraitor ? "sabotage" : "repair");
			Assert.Equal(worker.isTraitor ? black + 1 : black, room.BlackPoints);
			Assert.Equal(worker.isTraitor ? white : white + 1, room.WhitePoints);
		}
	}

	[Fact]
	public void TheOperatorChecksTheRoomsAndEndsTheTurn() {
		StartAndRegister();
		Do("confirm", "vote", "wait 1", "accept");
		string screen = null;
		foreach (Player worker in Players.Skip(1)) {
			screen = Do("confirm", "repair");
		}
		Assert.StartsWith("----\nOxygen: 9\nOperator #00FF00\n" + Players[0].playerName, screen);
		// Setting a room's corruption to its requirement turns its Corrupted cell red, which
		// prints as #FF0000.
		Rooms[1].BlackPoints = Rooms[1].BlackPointsRequired;
		screen = Do("confirm");
		for (int i = 0; i < Rooms.Count; i++) {
			Room room = Rooms[i];
			string[] cells = Row(screen, i + 1);
			Assert.Equal("Corrupted: " + room.BlackPoints + "/" + room.BlackPointsRequired + (i == 1 ? " #FF0000" : ""), cells[1]);
			Assert.Equal("Repaired: " + room.WhitePoints + "/" + room.WhitePointsRequired, cells[2]);
		}
		// Checking a room ends the turn and passes the operator role to the next player.
		Assert.Contains("New Operator #00FF00\n" + Players[1].playerName, Do("check 1"));
	}

	[Fact]
	public void OxygenRunsOutAfterACycleForEachAndTheSaboteursWin() {
		StartAndRegister();
		// No "more" is pressed, so the game has 5 players.
		int cycles = Config.GetCyclesForPlayers(5);
		for (int cycle = 1; cycle <= cycles; cycle++) {
			int left = cycles - cycle;
			// Below 2 cycles left, the oxygen text turns orange, which prints as #FF8000.
			Assert.Contains("Oxygen: " + left + (left < 2 ? " #FF8000" : "") + "\n", Do("confirm"));
			Do("vote", "wait 1", "deny");
		}
		Assert.Contains("Saboteurs\nWin", Do("confirm"));
		Assert.EndsWith("(sound: Saboteurs win)\n", speaker.ToString());
	}

	[Fact]
	public void RepairingARoomWinsTheGameForTheScientists() {
		StartAndRegister();
		// Two full cycles in which every worker repairs the first room are enough to repair it and
		// win.
		for (int cycle = 0; cycle < 2; cycle++) {
			Do("confirm", "vote", "wait 1", "accept");
			foreach (Player worker in Players.Skip(1)) {
				Do("confirm", "repair");
			}
			Do("confirm", "check 1");
		}
		Assert.Contains("Scientists\nWin", Do("confirm"));
		Assert.DoesNotContain("Saboteurs win", speaker.ToString());
	}
}
