/*
 * Plays the selected card into the lane given by this click area's object name (left 0, mid 1,
 * right 2). Clicks during a drag are ignored, and other names do nothing.
 */
using UnityEngine;

public class ClickArea : MonoBehaviour
{
    public void OnMouseDown() {
        if (!Controller.Instance.isDragging) {
            if (Controller.Instance.selectedCard) {
                if (name == "ClickAreaLeft") {
                    Controller.Instance.selectedCard.Play(0);
                } else if (name == "ClickAreaMid") {
                    Controller.Instance.selectedCard.Play(1);
                } else if (name == "ClickAreaRight") {
                    Controller.Instance.selectedCard.Play(2);
                }
            }
        }
    }
}
