/*
 * Holds static game settings that other classes read: tables keyed by player count, the room list,
 * the scan time and the cycle count formula.
 */
using System.Collections.Generic;
using UnityEngine;

public class Config {
	public static int minPlayerNum = 5;
	public static int maxPlayerNum = 12;

	/// <summary>
	/// The keys cover exactly minPlayerNum to maxPlayerNum, so looking up any other count, as
	/// GameController.StartGame does, throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<int, int> traitorsForPlayers = new Dictionary<int, int> {
		{ 5, 2 },
		{ 6, 2 },
		{ 7, 3 },
		{ 8, 3 },
		{ 9, 3 },
		{ 10, 4 },
		{ 11, 4 },
		{ 12, 4 }
	};
	public static Dictionary<int, int> roomsForPlayers = new Dictionary<int, int> {
		{ 5, 3 },
		{ 6, 3 },
		{ 7, 4 },
		{ 8, 4 },
		{ 9, 4 },
		{ 10, 5 },
		{ 11, 5 },
		{ 12, 5 }
	};

	public static List<Room> availableRooms = new List<Room> {
		new Room("Oxygen Recycling", 8, 4, new Color(0.62352943f, 0.69411767f, 1f)),
		new Room("Escape Pod", 8, 4, new Color(0.62352943f, 0.99215686f, 0.9607843f)),
		new Room("Communications", 8, 4, new Color(0.6862745f, 1f, 0.62352943f)),
		new Room("Shuttle", 8, 4, new Color(1f, 0.9607843f, 0.62352943f)),
		new Room("Cryo Station", 8, 4, new Color(1f, 0.62352943f, 0.62352943f))
	};

	/// <summary>
	/// Seconds a fingerprint scan must run in RegisterView before the faction is shown.
	/// </summary>
	public static float scanDuration = 1f;

	public static int maxRandomPerRoom = 2;

	/// <summary>
	/// Two cycles per player, so 7 players give 14.
	/// </summary>
	public static int GetCyclesForPlayers(int numPlayers) {
		return numPlayers*2;
	}
}
