/*
 * Steers a dragged card to this zone: entering sets its placeholderParent, and a drop sets
 * parentToReturnTo only while TimeManager is idle and, for the zone tagged DropZone, only while
 * drops remain.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropZone : MonoBehaviour, IDropHandler, IPointerEnterHandler
{
    public void OnPointerEnter (PointerEventData eventData)
    {
        eventData.pointerDrag.GetComponent<Draggable> ().placeholderParent = this.transform;
    }

    public void OnDrop (PointerEventData eventData)
    {
        if (!TimeManager.instance.isBusy && (!this.CompareTag ("DropZone") || GameManager.instance.DropsCount > 0)) {
            eventData.pointerDrag.GetComponent<Draggable> ().parentToReturnTo = this.transform;
        }
    }
}
