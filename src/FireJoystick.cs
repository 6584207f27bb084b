/*
 * On-screen fire control built from pointer events. With isJusrPress set, it only calls the local
 * player's StartFireJoystick and EndFireJoystick on press and release. Otherwise a drag moves the
 * knob and publishes a direction and angle. These are static fields, so every instance shares
 * them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FireJoystick : MonoBehaviour, IPointerUpHandler, IDragHandler, IPointerDownHandler
{
    public int movementRange;
    public RectTransform buttonBack;
    public RectTransform buttonKnob;
    /// <summary>
    /// Normalized knob offset from the base; it keeps its last value after release.
    /// </summary>
    public static Vector2 direction;
    public static float angle;
    public static bool isDown;

    public bool isJusrPress;
    void Start()
    {
        isDown = false;
        if (isJusrPress)
            buttonKnob.gameObject.SetActive(false);
    }
    public void Reset()
    {
        buttonKnob.position = buttonBack.position;
        isDown = false;
    }
    private void MyUpdate(PointerEventData data)
    {
        Vector2 position = data.position;
        Vector2 origin = buttonBack.position;
        Vector2 dir = position - origin;
        // A zero offset is skipped, so direction is never set from an undefined normal.
        if (dir.sqrMagnitude > 0f)
        {
            // With movementRange 50 and an offset of (60,80), length 100, the knob stops at
            // (30,40). Direction is still (0.6,0.8).
            if (dir.magnitude > movementRange)
                position = origin + dir.normalized * movementRange;

            buttonKnob.position = position;
            direction = dir.normalized;
            angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (isJusrPress == false)
            MyUpdate(eventData);
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        if (isJusrPress == true)
            GameManager.instance.myPlayer.StartFireJoystick();
        else
            MyUpdate(eventData);
        isDown = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if(isJusrPress == true)
            GameManager.instance.myPlayer.EndFireJoystick();
        else
            buttonKnob.position = buttonBack.position;
        isDown = false;
    }
}
