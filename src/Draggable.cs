using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Lets a UI item be dragged with the pointer. On begin it is reparented under the HUD, and while
/// dragging it follows the pointer. On end it goes back under parentToReturnTo and snaps to that
/// parent's position. parentToReturnTo is public and read only at the end, so whatever it holds
/// then decides where the item lands.
/// </summary>
public class Draggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public string itemName;
	public Slot itemType;
	public enum Slot { INVENTORY, PRIMARY, SECONDARY, HEAD, CHEST, HANDS, LEGS, FEET, GEM, GEM_INVENTORY, CRAFTING_GUN };

	public Transform parentToReturnTo = null;
	public bool isDraggable = true;

	Transform draggingParent;

	void Start() {
		// A GameObject named "HUD" must exist in the scene when Start runs.
		draggingParent = GameObject.Find ("HUD").transform;
	}

	public void OnBeginDrag(PointerEventData eventData) {
		if (isDraggable) {
			parentToReturnTo = transform.parent;
			transform.SetParent (draggingParent);
			if (transform.GetComponent<Button> ()) {
				transform.GetComponent<Button> ().enabled = false;
			}
			// With raycast blocking off, pointer events reach the targets under the dragged item;
			// OnEndDrag turns it back on.
			GetComponent<CanvasGroup>().blocksRaycasts = false;
			FindObjectOfType<MainMenu> ().HideWeaponDetails ();
		}
	}

	public void OnDrag(PointerEventData eventData) {
		if (isDraggable) {
			transform.position = eventData.position;
		}
	}

	public void OnEndDrag(PointerEventData eventData) {
		if (isDraggable) {
			transform.SetParent (parentToReturnTo);
			transform.position = transform.parent.position;
			GetComponent<CanvasGroup>().blocksRaycasts = true;
			if (transform.GetComponent<Button> ()) {
				transform.GetComponent<Button> ().enabled = true;
			}
		}
	}
}
