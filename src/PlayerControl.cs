using UnityEngine;

/// <summary>
/// The local player's snake, steered by the move joystick and boosted by the fire button.
/// </summary>
public class PlayerControl : Player
{
    public PlayerControl() { playerID = 1; }

    public override bool IsPlayer()
    {
        return true;
    }

    public override void MyUpdate()
    {
        CommonUpdate();
        if (FireJoystick.isDown)
            StartFireJoystick();
        setPlayerDirection(MoveJoystick.direction);
        _direction = (_direction + tempDirection * Time.deltaTime * 10).normalized;
        RepositionBodyParts();

        Vector3 next = bodyParts[0].Position + _direction * bodySize * 0.01f * speedScale;
        head.Position = new Vector3(Mathf.Clamp(next.x, 0, 100), Mathf.Clamp(next.y, 0, 100), 0);
        previousPosition = bodyParts[0].Position;
        currentPath.addPointToHead(head.Position);

        // The head turns toward the heading at up to 750 degrees a second.
        TargetForward = Mathf.Atan2(_direction.y, _direction.x) * Mathf.Rad2Deg - 90;
        float delta = Mathf.DeltaAngle(ForwardAngle, TargetForward);
        ForwardAngle = mod(ForwardAngle + Mathf.Min(Mathf.Abs(delta), 750 * Time.deltaTime) * Mathf.Sign(delta), 360);
    }
}
