/*
 * Produces the sequence of turns. It starts with one registration cycle, then builds a playing
 * cycle each time the current cycle is marked over, rotating the commander by cycle count. Before
 * a new cycle is built, room victories and the oxygen limit are checked, and these can end the
 * game with a victory turn. GameController supplies the players and the room manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class TurnGenerator
{
    protected GameController gc;

    protected Cycle currentCycle;

    protected int cycleCount;


    /// <summary>
    /// TurnGenerator initialisieren, Spieleranzahl bekommen
    /// </summary>
	public TurnGenerator (GameController gameController)
	{
        gc = gameController;

        //create registering cycle
        LinkedList<Turn> turns = new LinkedList<Turn>();
        // Registration gives each player one RegisterPlayer turn, in currentPlayers order.
        for (int i = 0; i < gc.PlayerNum; i++)
        {
            turns.AddLast(new Turn(TurnType.RegisterPlayer, gc.currentPlayers[i]));
        }

        currentCycle = new Cycle(CycleType.Registering, turns);
	}

    public void endCycle()
    {
        currentCycle.isOver = true;
    }

    public int getOxygenLeft()
    {
        // Oxygen is the allowed cycle count minus the playing cycles created so far.
        return Config.GetCyclesForPlayers(gc.PlayerNum) - cycleCount;
    }

    /// <summary>
    /// Turn des Spielers/Kommandanten welche/r gerade dran ist holen.
    /// </summary>
    public Turn getTurn()
    {
        //if cycle ends, create new Cycle
        if (currentCycle.isOver)
        {
            // The commander index is taken before cycleCount is incremented, so the first playing
            // cycle's commander is player 0, then player 1, and so on, wrapping around.
            int commander = cycleCount % gc.PlayerNum;

            //Check for victory conditions
            VictoryCondition victoryCondition = gc.roomManager.checkVictoryConditions();

            // A victory turn returns without replacing the finished cycle, so every later call
            // comes back here and yields a victory turn again.
            if(victoryCondition != VictoryCondition.NoVictory)
            {
                if (victoryCondition == VictoryCondition.VictoryBlack)
                {
                    return new Turn(TurnType.VictoryBlack, gc.currentPlayers[commander]);
                }
                else if (victoryCondition == VictoryCondition.VictoryWhite)
                {
                    return new Turn(TurnType.VictoryWhite, gc.currentPlayers[commander]);
                }
                else if (victoryCondition == VictoryCondition.Draw)
                {
                    return new Turn(TurnType.VictoryDraw, gc.currentPlayers[commander]);
                }
            }

            //check if out of oxygen
            if (getOxygenLeft() < 1)
            {
                // Running out of oxygen counts as a black victory.
                return new Turn(TurnType.VictoryBlack, gc.currentPlayers[commander]);
            }
            
            //create normal cycle
            LinkedList<Turn> turns = new LinkedList<Turn>();
            for (int i = 0; i < gc.PlayerNum; i++)
            {
                TurnType type = i == 0 ? TurnType.CommanderPlanMission : TurnType.Mission;

                //shift collection to current commander
                int tmpCount = i + commander;
                // This wraps the index so turns start at the commander. For example, with 4
                // players and commander 2, the order is 2, 3, 0, 1.
                if (tmpCount >= gc.PlayerNum)
                    tmpCount = tmpCount - gc.PlayerNum;
                turns.AddLast(new Turn(type, gc.currentPlayers[tmpCount]));
            }
            
            //final "post game"
            turns.AddLast(new Turn(TurnType.CommanderPostMission, gc.currentPlayers[commander]));
            
            //reset room plan before playing round
            gc.roomManager.newPlan();
            currentCycle = new Cycle(CycleType.Playing, turns);

            cycleCount++;
        }

        return currentCycle.Advance();
    }

}
