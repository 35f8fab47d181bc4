/*
 * Enumerations for turn kinds, outcomes of rooms and of the whole game, and the two cycle phases.
 */
using UnityEngine;

public enum TurnType
{
    RegisterPlayer,
    CommanderPreMission,
    CommanderPlanMission,
    Mission,
    CommanderPostMission,
    VictoryWhite,
    VictoryBlack,
    VictoryDraw
}

public enum VictoryCondition
{
    /// <summary>
    /// Zero makes NoVictory the enum's default value.
    /// </summary>
    NoVictory = 0,
    VictoryBlack = 1,
    VictoryWhite = 2,
    Draw = 3
}

public enum CycleType
{
    Registering,
    Playing
}
