/*
 * Holds position, scale and heading for a game object backed by an optional Transform. Setting
 * Position or Scale copies the value onto the Transform when one is attached, and SetForwardAgle
 * turns the heading toward a target at a capped rate.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 游戏对象， 机器人/食物 等等
/// </summary>
public class GameObj
{
    protected Vector3 _position = Vector3.zero;
    protected float _scale;
    protected float _forwardAngle;//当前角度
    public Transform Transform;
    public SpriteRenderer Sprite;

    public int partIndex;
    public bool isLive = true;

    public GameObj()
    {
        _position = Vector3.zero;
        isLive = true;
    }

    public Vector3 Position
    {
        get
        {
            return _position;
        }
        set
        {
            _position = value;
            if (Transform != null)
            {
                Transform.position = _position;
            }
        }
    }

    public float Scale
    {
        get { return _scale; }
        set 
        { 
            _scale = value;
            if(Transform != null)
            {
                Transform.localScale = Vector3.one * _scale;
            }
        }
    }

    public float ForwardAngle
    {
        get
        {
            return _forwardAngle;
        }
        set
        {
            _forwardAngle = value;
        }
    }

    /// <summary>
    /// Heading 0 points along +y because 90 is subtracted from the atan2 angle; each call turns at
    /// most 750 degrees per second, about 12.5 degrees at 60 fps, and the result is wrapped into
    /// the range 0 to 360.
    /// </summary>
    public void SetForwardAgle(Vector3 pos1, Vector3 pos2, bool isPlayer)
    {
		Vector2 dir = (Vector2)(pos2 - pos1);
		dir = dir.normalized;
		float forward = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90;

        if (ForwardAngle != mod(forward, 360))
        {
            float angleDif = Mathf.DeltaAngle(ForwardAngle, forward);
            float maxRotationThisFrame = 750.0f * Time.deltaTime;//最大蛇头旋转角度
            float rotationToApply = Mathf.Min(Mathf.Abs(angleDif), maxRotationThisFrame) * Mathf.Sign(angleDif);
            ForwardAngle += rotationToApply;
            ForwardAngle = mod(ForwardAngle, 360);

            Transform.localEulerAngles = new Vector3(0, 0, _forwardAngle);
		}
    }

    /// <summary>
    /// Floor-based remainder that stays at or above 0 and below b for positive b; for example
    /// mod(-30, 360) = 330.
    /// </summary>
    protected float mod(float a, float b)
    {
        return a - b * Mathf.Floor(a / b);
    }
}
