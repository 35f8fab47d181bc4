/*
 * Acts as the scene-wide source of player colors and signs, plus the shared faction sprites and
 * sounds. Colors and signs are drawn without repeats from pools that are refilled from the
 * inspector arrays on enable and whenever a pool runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerIdFactory : MonoBehaviour {
	
	public PlayerSign[] playerSigns;
	public PlayerColor[] playerColors;

	public Sprite factionSaboteuer;
	public Sprite factionScientist;
	
	public AudioClip soundSaboteursWin;
	public AudioClip soundNextOperator;

	private List<PlayerSign> availableSigns = new List<PlayerSign>();
	private List<PlayerColor> availableColors = new List<PlayerColor>();

	public static PlayerIdFactory instance { get; private set; }

	void Awake()
	{
		// Player.Init reads this static instance, so it must be set before any player is created.
		instance = this;
	}

	void OnEnable()
	{
		Reset();
	}
	
	public void Reset()
	{
		ResetSigns();
		ResetColors();
	}

	private void ResetColors()
	{
		availableColors = new List<PlayerColor>();
		availableColors.AddRange(playerColors);
	}

	private void ResetSigns()
	{
		availableSigns = new List<PlayerSign>();
		availableSigns.AddRange(playerSigns);
	}

	public PlayerSign GetRandomSign() {

		if (availableSigns.Count == 0) {
			ResetSigns();
		}

		// Integer Range excludes its upper bound, so the index always falls inside the pool.
		int idx = UnityEngine.Random.Range(0, availableSigns.Count);
		PlayerSign sign = availableSigns[idx];
		availableSigns.Remove(sign);
		
		return sign;
	}
	
	public PlayerColor GetRandomColor() {
		
		// With 3 colors and 5 players, the first 3 players get distinct colors, and then the pool
		// is refilled for the last 2.
		if (availableColors.Count == 0) {
			ResetColors();
		}
		
		int idx = UnityEngine.Random.Range(0, availableColors.Count);
		PlayerColor color = availableColors[idx];
		availableColors.Remove(color);
		
		return color;
	}
}
