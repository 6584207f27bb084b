/*
 * Editor helper: when xx is ticked, draws a 5-unit white line from this object along the local
 * player's heading.
 */
using UnityEngine;
using System.Collections;

public class EnemyDebugger : MonoBehaviour {

    public int id;
    Player p;
    public bool xx;
	// Use this for initialization
	IEnumerator Start () {
        // Waits one second, then caches the local player.
        yield return new WaitForSeconds(1);
        p = GameManager.instance.myPlayer;
	}

    private void OnDrawGizmos()
    {


        if (!xx)
            return;
        if (p == null)
            return;

        Gizmos.color = Color.white;
        Gizmos.DrawLine(transform.position, transform.position + p.direction.normalized * 5);
    }
}
