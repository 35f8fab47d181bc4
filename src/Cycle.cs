/*
 * Hands out its turns from front to back and sets isOver when the last one is taken.
 */
using System.Collections.Generic;

public class Cycle {
	public CycleType Type;
	public bool isOver = false;

	protected LinkedList<Turn> turns;

	//constructor
	public Cycle(CycleType type, LinkedList<Turn> turnList) {
		Type = type;
		turns = turnList;
	}
	
	/// <summary>
	/// Calling this after isOver is set would read First on an empty list.
	/// </summary>
	public Turn Advance()
	{
		Turn current = turns.First.Value;
		turns.RemoveFirst();
		
		if (turns.Count < 1)
		{
			isOver = true;
		}
		return current;
	}
}
