/*
 * Sets up a match: it builds the player list, marks a random set of players as traitors using the
 * Config table, then creates the turn generator and room manager around this controller. Start
 * runs a five-player setup at once, and PlayerCountView calls StartGame again with the chosen
 * count, which replaces all of it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {
	public int currentPlayerCount;
	public Player[] currentPlayers;
	public Location[] currentLocations;

	public TurnGenerator turnGen;
	public RoomManager roomManager;

	public int PlayerNum = 5;
	public Dictionary<int, int> traitorsForPlayers;

	void Start () {
		StartGame(5);
	}
	
	public void StartGame (int playerNum) {
		PlayerNum = playerNum;
		traitorsForPlayers = Config.traitorsForPlayers;
		
		currentPlayers = new Player[playerNum];
		
		for (int i = 0; i < playerNum; i++)
		{
			currentPlayers[i] = new Player();
			// For example, i = 0 gives Personell 001 and i = 9 gives Personell 010.
			currentPlayers[i].Init("Personell 0" + (i + 1 < 10 ? "0" : string.Empty) + (i + 1));
		}

		turnHarmlessPlayersIntoEvilSpies(playerNum);

		turnGen = new TurnGenerator(this);
		roomManager = new RoomManager(this);
	}

	private void turnHarmlessPlayersIntoEvilSpies(int playerNum){
		int traitorNum = traitorsForPlayers[playerNum];
		var rng = new System.Random();

		for (int i = 0; i < traitorNum; i++) {
			//find a random player who is not yet a traitor
			int unassignedPlayerId;
			// Draws again until it hits a non-traitor, so each pass marks a new player; 5 players
			// give 2 distinct traitors.
			do {
				unassignedPlayerId = rng.Next(0, playerNum);
			} while (currentPlayers[unassignedPlayerId].isTraitor);
			currentPlayers[unassignedPlayerId].isTraitor = true;
		}
	}
	
	public List<Player> getTraitors()
	{
		List<Player> traitors = new List<Player>();
		foreach (Player player in currentPlayers) {
			if (player.isTraitor) {
				traitors.Add(player);
			}
		}
		return traitors;
	}
}
