/*
 * Pairs a turn kind with the player who takes that turn.
 */
using System;
using UnityEngine;

public class Turn
{
    public TurnType Type;
    public Player Player;

    public Turn(TurnType type, Player player)
    {
        Type = type;
        Player = player;
    }
}
