/*
 * Holds one room's white and black point tallies against per-colour thresholds and turns them into
 * a room outcome; RoomManager seeds, raises and reads these counters.
 */
using UnityEngine;

public class Room
{
    public string Name;
    public int WhitePoints;
    public int BlackPoints;
    public Color Color;

    public int WhitePointsRequired = 2;
    public int BlackPointsRequired = 2;

	public Room (
		string name,
		int whitePointsRequired,
		int blackPointsRequired,
		Color roomColor)
	{
        Name = name;
        WhitePointsRequired = whitePointsRequired;
        BlackPointsRequired = blackPointsRequired;
        Color = roomColor;
	}

    /// <summary>
    /// Black can win only once white has also reached its threshold: white 2/2 with black 1/2 gives
    /// VictoryWhite, white 2/2 with black 2/2 gives VictoryBlack, and white 1/2 gives NoVictory
    /// however high black is.
    /// </summary>
    public VictoryCondition checkVictoryConditions()
    {
        //Check for White win
        if (WhitePoints >= WhitePointsRequired)
        {
            //Check for black
            if (BlackPoints >= BlackPointsRequired)
                return VictoryCondition.VictoryBlack;
            else
                return VictoryCondition.VictoryWhite;
        }
        

        return VictoryCondition.NoVictory;
    }

    public bool IsCorrupted()
    {
        // Looks at the black threshold alone, unlike the victory check, which also needs white's
        // threshold met.
        return BlackPoints >= BlackPointsRequired;
    }

    public void reset()
    {
        WhitePoints = 0;
        BlackPoints = 0;
    }
}
