/*
 * A color entry set in the inspector: name, tint and sound.
 */
using UnityEngine;

[System.Serializable]
public class PlayerColor {
	public string name;
	public Color color;
	public AudioClip sound;
}
