using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Slot for one player on a mission room row; it shows the player's sign in the player's color.
/// </summary>
public class PlayerSlot : MonoBehaviour {
	public Player player;
	public Image signImage;

	/// <summary>
	/// Null empties the slot, which then shows no sign.
	/// </summary>
	public void SetPlayer(Player newPlayer) {
		player = newPlayer;
		if (player == null) {
			signImage.sprite = null;
			signImage.color = Color.white;
		}
		else {
			signImage.sprite = player.Image;
			signImage.color = player.Color;
		}
	}
}
