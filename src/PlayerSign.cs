/*
 * A sign entry set in the inspector: name, sprite and sound.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSign {
	public string name;
	public Sprite sign;
	public AudioClip sound;
}
