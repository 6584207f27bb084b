/*
 * Nearest other player's data, filled by EnemyControl's attack scan.
 */
using UnityEngine;

public class EnemyInfo
{
    public float scale;
    public float angle;
    public float distance;
    public bool isApproaching;
    public Vector2 enemyPosition;
}
