/*
 * Picks this game's rooms at random from the configured pool, seeds them with random starting
 * points, and merges their outcomes into one game result. Each cycle the commander maps players to
 * rooms through the plan dictionary, and each player's action then adds a white or black point to
 * the room they were mapped to. TurnGenerator clears the plan before each playing cycle and checks
 * victory between cycles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RoomManager
{
    protected GameController gc;

    public int RoomAmount;
    public List<Room> rooms = new List<Room>();

    /// <summary>
    /// Maps each player to their assigned room for the current cycle; it is rebuilt by newPlan.
    /// </summary>
    public Dictionary<Player,Room> currentPlan = new Dictionary<Player,Room>();

    public RoomManager (GameController gameController)
	{
        gc = gameController;

        //Find the right amount of rooms to play with
        RoomAmount = Config.roomsForPlayers[gc.PlayerNum];


        //Only use a random specified amount of rooms for this game
        List<Room> tmpRooms = new List<Room>(Config.availableRooms);

        System.Random rnd = new System.Random();
        // The list copy holds the same Room objects as the config pool, so resetting and scoring
        // here changes those shared instances. If RoomAmount exceeds the pool size, the emptied
        // list makes the indexer throw.
        for (int i = 0; i < RoomAmount; i++ )
        {
            int roomNum = rnd.Next(0, tmpRooms.Count);
            Room randomRoom = tmpRooms[roomNum];
            randomRoom.reset();
            rooms.Add(randomRoom);
            // Removing the picked room prevents choosing it twice.
            tmpRooms.RemoveAt(roomNum);
        }

        distributeRandomPoints();
    }

    protected void distributeRandomPoints()
    {
        bool endit = false;

        int tmpBlack = 0;
        int tmpWhite = 0;

        int i = 0;

        int maxPoints = rooms.Count * Config.maxRandomPerRoom;
        // Black gets a third of the total, rounded down, and white gets the rest. For example, 3
        // rooms × 2 per room gives 6 points, split 2 black and 4 white; 7 points would split 2
        // black and 5 white.
        int blackToPlace = (maxPoints - maxPoints % 3) / 3;
        int whiteToPlace = maxPoints - blackToPlace;

        

        System.Random rnd = new System.Random();

        // Each pass draws a room and a colour, and adds a point only if that room is under the
        // per-room cap and that colour's quota is still open.
        while(!endit)
        {
            int randomRoom = rnd.Next(0, rooms.Count);
            int isBlack = rnd.Next(0, 2);

            if (rooms[randomRoom].BlackPoints + rooms[randomRoom].WhitePoints < Config.maxRandomPerRoom && isBlack == 1 && tmpBlack < blackToPlace)
            {
                rooms[randomRoom].BlackPoints++;
                tmpBlack++;
            }

            if (rooms[randomRoom].BlackPoints + rooms[randomRoom].WhitePoints < Config.maxRandomPerRoom && isBlack == 0 && tmpWhite < whiteToPlace)
            {
                rooms[randomRoom].WhitePoints++;
                tmpWhite++;
            }

            if (tmpBlack == blackToPlace && tmpWhite == whiteToPlace)
            {
                endit = true;
            }

            Debug.Log("black " + tmpBlack + " white " + tmpWhite);

            i++;
            // The loop is hard-capped at 100 passes, so the quotas can end up only partly placed.
            if (i == 100) endit = true;
        }
    }

    /// <summary>
    /// The first real outcome found is kept, and any later different real outcome makes the result
    /// Draw. For example, rooms giving White, NoVictory, White yield White, while White then Black
    /// yields Draw.
    /// </summary>
    public VictoryCondition checkVictoryConditions()
    {
        VictoryCondition victoryCondition = VictoryCondition.NoVictory;

        foreach (Room r in rooms)
        {
            VictoryCondition tmpCondition = r.checkVictoryConditions();

            if (victoryCondition == VictoryCondition.NoVictory)
                victoryCondition = tmpCondition;
            else if (victoryCondition != tmpCondition && tmpCondition != VictoryCondition.NoVictory)
                return VictoryCondition.Draw;
        }

        return victoryCondition;
    }

    #region Commander Actions
    public void newPlan()
    {
        currentPlan = new Dictionary<Player, Room>();
    }

    public void planAddToRoom(Room room, Player player)
    {
        // Dictionary.Add throws if this player already has a room in the current plan.
        currentPlan.Add(player,room);
    }
    #endregion
    #region Player Actions

    public void actWhite(Player player)
    {
        // Throws KeyNotFoundException if the player was not given a room in the current plan.
        currentPlan[player].WhitePoints++;
    }

    public void actBlack(Player player)
    {
        currentPlan[player].BlackPoints++;
    }
    #endregion

    public Room getRoomForPlayer(Player player)
    {
        return currentPlan[player];
    }
}
