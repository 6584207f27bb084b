/*
 * Drives a computer-controlled player each frame. MyUpdate runs CommonUpdate, then an attack
 * decision, then a wander decision, and steers the head toward the chosen vector inside the 0–100
 * square. It then eases ForwardAngle toward TargetForward. The two decisions share
 * inputVectorForMove, and isOnAttack makes the attack win: while it is set, the wander step does
 * nothing. Both decisions run on their own countdown timers, so most frames keep the previous
 * choice.
 */
using UnityEngine;
using System.Linq;

public class EnemyControl : Player
{
    /// <summary>
    /// Seconds until a new wander point is picked; setting it to zero forces a new pick on the next
    /// wander step.
    /// </summary>
    float randomPointTime;
    Vector3 randomPoint;
    /// <summary>
    /// Seconds until the next attack scan; it is not run every frame.
    /// </summary>
    float attackDecisionTime;

    /// <summary>
    /// Heading handed to setPlayerDirection each frame, written by whichever decision ran last.
    /// </summary>
    private Vector3 inputVectorForMove;

    // Use this for initialization
    public EnemyControl() { playerID = ++Items.IDs; }
    public override void MyStart()
    {
        isDead = false;
        // The first scan comes 0.3–0.7 s after start, which spreads enemies' scans apart.
        attackDecisionTime = Random.Range(0.3f, 0.7f);
        bodySize = 1;
    }
    /// <summary>
    /// Maximum turn in degrees per second for ForwardAngle.
    /// </summary>
    private float TurnRate = 750;
    // Update is called once per frame
    public override void MyUpdate()
    {
        CommonUpdate();
        // Runs before the wander step because an attack sets isOnAttack, which makes the wander
        // step return early.
        MakeAttackDecision();
        MakeMoveDecision();
        setPlayerDirection(inputVectorForMove);
        
        // turn direction
        _direction = (_direction + tempDirection * Time.deltaTime * 10).normalized;

        // reposition bodyDirections
        RepositionBodyParts();

        // Move head
        head.Position = bodyParts[0].Position + _direction * bodySize * 0.01f * speedScale;
        // Leaving the square zeroes the wander timer, so a fresh random heading is chosen next
        // frame.
        if (head.Position.x < 0 || head.Position.y < 0 || head.Position.x > 100 || head.Position.y > 100)
            randomPointTime = 0;
        // Keeps the head inside 0–100 on x and y and flattens z to 0.
        head.Position = new Vector3(Mathf.Clamp(head.Position.x, 0, 100), Mathf.Clamp(head.Position.y, 0, 100), 0);

        previousPosition = bodyParts[0].Position;

        currentPath.addPointToHead(head.Position);

        //TURN
        if (ForwardAngle != mod(TargetForward, 360))
        {

            // DeltaAngle gives the shortest signed turn, so 350 toward 10 yields +20 rather than
            // −340.
            float delta = Mathf.DeltaAngle(ForwardAngle, TargetForward);

            // At 60 fps the cap is 750 × 0.0167 ≈ 12.5°, so a 20° turn takes two frames.
            float change = Mathf.Min(Mathf.Abs(delta), TurnRate * Time.deltaTime) * Mathf.Sign(delta);

            ForwardAngle += change;
            // From 350 the step gives 362.5, which then goes through mod with 360.
            ForwardAngle = mod(ForwardAngle, 360);
        }
    }

    void MakeAttackDecision()
    {
        // Counts the timer down and only continues once it reaches zero, re-arming it for 0.4–0.9
        // s.
        if ((attackDecisionTime -= Time.deltaTime) <= 0f)
            attackDecisionTime = Random.Range(0.4f, 0.9f);
        else return;

        // Cleared only when a scan actually runs, so an attack holds until the next scan.
        isOnAttack = false;
        // Only players closer than 10 units count; each closer hit lowers the limit, so the last
        // stored one is the nearest.
        float min = 10;
        EnemyInfo closestEnemy = null;
        foreach (Player ply in GameManager.instance.allPlayers)
        {
            // IDs come from the shared Items.IDs counter, so this skips only itself.
            if (ply.playerID == playerID)
                continue;

            // Distance in x and y only.
            float dis = ((Vector2)(ply.head.Position - head.Position)).magnitude;
            if (dis < min)
            {
                EnemyInfo enemyInfo = new EnemyInfo();
                // Angle between the two headings, 0–180: near 0 means same way, near 180 means
                // opposite.
                enemyInfo.angle = Vector2.Angle(direction, ply.direction);
                enemyInfo.distance = dis;
                enemyInfo.enemyPosition = ply.head.Position;
                enemyInfo.scale = ply.head.Scale;

                // Approaching if one unit along the enemy's heading brings its head closer to
                // ours.
                float newDis = ((Vector2)ply.head.Position + (Vector2)ply.direction.normalized - (Vector2)head.Position).magnitude;
                if (dis > newDis)
                    enemyInfo.isApproaching = true;

                min = dis;
                closestEnemy = enemyInfo;
            }
        }

        if (closestEnemy == null)
            return;

        Vector3 attackDirection = Vector3.zero;

        // Same heading: enemy within 45° ahead means we follow; behind us beyond 135° means we are
        // followed, and we fire without turning.
        if (closestEnemy.angle >= 0 && closestEnemy.angle < 30)
        {
            Vector2 direction = (closestEnemy.enemyPosition - (Vector2)head.Position);
            float angle = Vector2.Angle(direction, this.direction);
            if (angle < 45)
            {
                aistate = EnemyAIState.ArkadanTakipEdiyor;
            }
            else if (angle > 135)
            {
                aistate = EnemyAIState.ArkadanTakipEdiliyor;
                StartFireJoystick();                
            }
        }
        else if (closestEnemy.angle > 135)
        {
            if (closestEnemy.isApproaching)
            {
                aistate = EnemyAIState.KafaKafayaGeliyor;
                Vector2 direction = (closestEnemy.enemyPosition - (Vector2)head.Position);
                float angle = Vector2.Angle(direction, this.direction);
                if (angle < 45)
                {
                    // Rotating our heading 1° counterclockwise shrinks the angle when the enemy
                    // lies counterclockwise of us; the attack turns 45° to the other side.
                    float turnedAngle = Vector2.Angle(Quaternion.AngleAxis(1, Vector3.forward) * this.direction, direction);
                    if (turnedAngle < angle)
                    {
                        attackDirection = Quaternion.AngleAxis(Random.Range(-45, -45), Vector3.forward) * this.direction;
                    }
                    else
                    {
                        attackDirection = Quaternion.AngleAxis(Random.Range(45, 45), Vector3.forward) * this.direction;
                    }
                }
            }
        }
        else if(closestEnemy.angle >= 75 && closestEnemy.angle <= 105)
        {
            {
                Vector2 direction = (closestEnemy.enemyPosition - (Vector2)head.Position);
                float angle = Vector2.Angle(direction, this.direction);
                // Crossing at roughly right angles: both branches keep the current heading as the
                // attack direction, which still triggers the attack below.
                aistate = EnemyAIState.DikAciIleGeliyor;

                if (angle > 50)
                {
                    attackDirection = this.direction;
                }
                else
                {
                    attackDirection = this.direction;
                }
            }
        }
        else if(closestEnemy.distance * closestEnemy.distance < closestEnemy.scale * closestEnemy.scale + head.Scale * head.Scale)
        {
        }

        // A zero vector means no attack was chosen; wandering continues.
        if(attackDirection != Vector3.zero)
        {
            // Pushes the next scan 0.5–1 s further out, holding the attack course longer.
            attackDecisionTime += Random.Range(0.5f, 1f);
            direction = attackDirection.normalized;
            inputVectorForMove = direction;
            StartFireJoystick();
            isOnAttack = true;
        }
        
    }

    void MakeMoveDecision()
    {
        if(isOnAttack)
            return;


        // A new point is drawn every 1–3 s or when the square's edge was hit.
        if ((randomPointTime -= Time.deltaTime) <= 0f)
        {
            randomPointTime = Random.Range(1f, 3f);
            randomPoint = new Vector3(Random.Range(-1f, 1), Random.Range(-1f, 1));
            var relative_pos = new Vector2(randomPoint.x - Position.x, randomPoint.y - Position.y);
            TargetForward = Mathf.Atan2(relative_pos.y, relative_pos.x) * Mathf.Rad2Deg;

            // Quadrant cases measure TargetForward counterclockwise from +y: (1,1) is 45° from up
            // on the right, giving 315. A point on an axis keeps the Atan2 value from above.
            if (randomPoint.x > 0 && randomPoint.y > 0)
            {
                TargetForward = 360 - Vector2.Angle(new Vector2(0, 1), randomPoint);
            }
            else if (randomPoint.x < 0 && randomPoint.y > 0)
            {
                TargetForward = Vector2.Angle(new Vector2(0, 1), randomPoint);
            }
            else if (randomPoint.x > 0 && randomPoint.y < 0)
            {
                TargetForward = 360 - Vector2.Angle(new Vector2(0, 1), randomPoint);
            }
            else if (randomPoint.x < 0 && randomPoint.y < 0)
            {
                TargetForward = Vector2.Angle(new Vector2(0, 1), randomPoint);
            }
        }
        // Wander heading is the random point's direction from the origin.
        inputVectorForMove = randomPoint.normalized;
    }

}
