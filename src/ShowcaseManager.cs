/*
 * Pointer event handlers that spin the shown item by horizontal drag and pause auto-rotation while
 * dragging.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShowcaseManager : MonoBehaviour
{

    [SerializeField] CameraPan _cameraPan;

    /// <summary>
    /// This toggles rather than sets, so if auto-rotate starts off, dragging turns it on.
    /// </summary>
    public void OnBegin(BaseEventData eventData)
    {
        _cameraPan.ToggleAutoRotate();
    }

    public void OnDrag(BaseEventData eventData)
    {
        PointerEventData pointerData = eventData as PointerEventData;
        _cameraPan.RotateItem(-1 * pointerData.delta.x);

    }

    public void OnDragEnd(BaseEventData eventData){
        _cameraPan.ToggleAutoRotate();
    }


}
