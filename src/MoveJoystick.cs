/*
 * Turns pointer presses and drags on a UI stick into a shared static direction and angle; the knob
 * follows the pointer but stays within movementRange of the base.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// 虚拟摇杆
/// </summary>
public class MoveJoystick : MonoBehaviour,IPointerUpHandler,IDragHandler,IPointerDownHandler
{
    public int movementRange;
    public RectTransform buttonBack;
    public RectTransform buttonKnob;
    public static Vector2 direction;
    public static float angle;

    public void Reset()
    {
        buttonKnob.position = buttonBack.position;
        direction = Vector2.zero;
    }

    /// <summary>
    /// The direction comes from the unclamped offset, so only the knob is limited; a pointer 150
    /// units right with movementRange 100 puts the knob at 100 and gives direction (1, 0) and angle
    /// 0.
    /// </summary>
    void MyUpdate(PointerEventData data)
    {
        Vector2 position = data.position;
        Vector2 origin = buttonBack.position;
        Vector2 delta = position - origin;
        if(delta.sqrMagnitude > 0)
        {
            if(delta.magnitude > movementRange)
            {
                position = origin + delta.normalized * movementRange;
            }
            buttonKnob.position = position;
            direction = delta.normalized;
            angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        MyUpdate(eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        MyUpdate(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
