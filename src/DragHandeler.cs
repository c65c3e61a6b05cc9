/*
 * Turns a press-and-drag on a UI image into look input for SmoothMouseLook.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Image))]
public class DragHandeler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Vector2 PointerPosition = new Vector2(0, 0);

    public bool isTraking;
    public SmoothMouseLook MouseLook;

    private PointerEventData _data;

    public void OnPointerDown(PointerEventData evtData)
    {
        isTraking = true;
        // The event object is kept so that Update can read its latest delta every frame until the
        // pointer is released.
        _data = evtData;
    }

    public void OnPointerUp(PointerEventData evtData)
    {
        isTraking = false;
    }

    void Update()
    {
        if (isTraking)
        {
            // While held, the drag movement is sent each frame; after release, zero is sent.
            MouseLook.setPointer(_data.delta);
        }
        else
        {
            MouseLook.setPointer(Vector2.zero);
        }
    }

}
