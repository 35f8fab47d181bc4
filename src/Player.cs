/*
 * Represents a player as a traitor flag plus a randomly drawn color and sign, which supply the
 * name, picture, tint and sounds.
 */
using UnityEngine;

public class Player {
	public bool isTraitor = false;

	private PlayerColor color;
	private PlayerSign sign;
	
	public string playerName { get { return color.name + " " + sign.name; } }

	public Sprite Image
	{
		get
		{
			if (sign == null) {
				Debug.LogWarning("Player sign is null");
				return null;
			}
			return sign.sign;
		}
	}

	public Color Color
	{
		get
		{
			// Without a color this falls back to mid grey, while the sprite and sound getters
			// return null instead.
			if (color == null) {
				Debug.LogWarning("Player color is null");
				return new Color(0.5f,0.5f,0.5f);
			}
			return color.color;
		}
	}
	
	public AudioClip ImageSound
	{
		get {
			if (sign == null) {
				Debug.LogWarning("Player sign is null");
				return null;
			}
			return sign.sound;
		}
	}
	
	public AudioClip ColorSound
	{
		get {
			if (color == null) {
				Debug.LogWarning("Player color is null");
				return null;
			}
			return color.sound;
		}
	}

	/// <summary>
	/// Draws from PlayerIdFactory.instance, so that factory's Awake must have run first.
	/// </summary>
	public void Init(string name) {
		color = PlayerIdFactory.instance.GetRandomColor();
		sign = PlayerIdFactory.instance.GetRandomSign();
	}
}
