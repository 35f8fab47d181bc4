/*
 * Makes a player slot a drop target: dropping another slot onto it swaps the two players, and the
 * container is highlighted while a player is dragged over it.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class DropMe : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler {
	public Image containerImage;
	public Image receivingImage;
	public PlayerSlot receivingSlot;
	private Color normalColor;
	public Color highlightColor = Color.yellow;

	/// <summary>
	/// Captures the starting color so that exit and drop can restore it after a highlight.
	/// </summary>
	public void OnEnable() {
		if (containerImage != null)
			normalColor = containerImage.color;
	}

	#region IDropHandler implementation
	public void OnDrop(PointerEventData data) {
		containerImage.color = normalColor;

		//swap player
		Player droppedPlayer = GetDroppedPlayer(data);
		Player receivingPlayer = receivingSlot.player;

		// The dragged slot gets this slot's player, which may be null, so dropping onto an empty
		// slot moves the player instead of copying it.
		data.pointerDrag.GetComponent<PlayerSlot>().SetPlayer(receivingPlayer);
		receivingSlot.SetPlayer(droppedPlayer);
	}
	#endregion

	#region IPointerEnterHandler implementation
	public void OnPointerEnter(PointerEventData data) {
		if (containerImage == null)
			return;

		Player droppedPlayer = GetDroppedPlayer(data);
		if (droppedPlayer != null) {
			containerImage.color = highlightColor;
		}
	}
	#endregion

	#region IPointerExitHandler implementation
	public void OnPointerExit(PointerEventData data) {
		if (containerImage == null)
			return;

		containerImage.color = normalColor;
	}
	#endregion

	/// <summary>
	/// Returns null when nothing is being dragged; otherwise the dragged object must carry a
	/// PlayerSlot.
	/// </summary>
	private Player GetDroppedPlayer(PointerEventData data) {
		GameObject dropped = data.pointerDrag;
		if (dropped == null) {
			return null;
		}
		return dropped.GetComponent<PlayerSlot>().player;
	}
}
