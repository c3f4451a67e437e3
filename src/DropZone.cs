/*
 * Drop targets for drag-and-drop play. A drop plays the dragged card in the lane named by this
 * object (left 0, mid 1, right 2), but only when it is the selected card. While that card is
 * dragged over a zone, the zone's image alpha rises to 0.3 and drops to 0.15 on exit. After a
 * drop, every zone is made fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DropZone : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    public void OnDrop(PointerEventData eventData) {
		if (eventData.pointerDrag) {
			Card card = eventData.pointerDrag.GetComponent<Card>();
			if (Controller.Instance.selectedCard) {
				// Drags of any card other than the selected one are ignored.
				if (card == Controller.Instance.selectedCard) {
					// our card was dropped here
					if (name == "DropZoneLeft") {
						card.Play(0);
					} else if (name == "DropZoneMid") {
						card.Play(1);
					} else if (name == "DropZoneRight") {
						card.Play(2);
					}
					// All zones are cleared, not just this one, because the drag is over.
					DropZone[] dropZones = FindObjectsOfType<DropZone>();
					foreach (var dz in dropZones) {
						Color c = dz.GetComponent<Image>().color;
						dz.GetComponent<Image>().color = new Color(c.r, c.g, c.b, 0f);
					}
				}
			}
		}
	}

	public void OnPointerEnter(PointerEventData eventData) {
		if (eventData.pointerDrag) {
			if (Controller.Instance.selectedCard) {
				if (eventData.pointerDrag.GetComponent<Card>() == Controller.Instance.selectedCard) {
					Color c = GetComponent<Image>().color;
					GetComponent<Image>().color = new Color(c.r, c.g, c.b, 0.3f);
				}
			}
		}
	}

	public void OnPointerExit(PointerEventData eventData) {
		if (eventData.pointerDrag) {
			if (eventData.pointerDrag.GetComponent<Card>() == Controller.Instance.selectedCard) {
				Color c = GetComponent<Image>().color;
				GetComponent<Image>().color = new Color(c.r, c.g, c.b, 0.15f);
			}
		}
	}
}
