/*
 * Keeps a 100 by 100 grid of collision lists, one cell per world unit, holding player body entries
 * and static eatable objects: eggs spawned at start and dead bodies. Players add and remove body
 * entries by position. CheckPlayerCollisions raycasts ahead of each head through the grid to find
 * another player's ID, then tests the head against that player's body parts by distance.
 * PlayersToStaticCollision tests each head against static entries in the surrounding 3 by 3 cells
 * and removes what it eats. Start must run before other calls, since it sets instance and
 * allocates map.
 */
using System.Collections.Generic;
using UnityEngine;

//keeps collision info for player is playerId -1 if object is static, size represent collision cirlce diameter
public class ColInfo
{
    public int playerID;
    public float size;
    public int index;
    public bool isStatic;
    public bool isDeadbody;
    /// <summary>
    /// Set only for static entries; PlayersToStaticCollision reads its position and deactivates it
    /// when eaten.
    /// </summary>
    public GameObject go;

    //player collision
    public ColInfo(int playerID, float size, int index)
    {
        this.playerID = playerID;
        this.size = size;
        this.isStatic = false;
        this.index = index;
    }

    //static collisions method 
    public ColInfo(float size, GameObject go, bool isDeadbody)
    {
        this.isStatic = true;
        this.size = size;
        // -1 marks no owner, so castCheck passes over static entries when looking for players.
        this.playerID = -1;
        this.go = go;
        this.isDeadbody = isDeadbody;

    }
}

public class CollisionSystem : MonoBehaviour
{

    public static CollisionSystem instance;
    /// <summary>
    /// Flat array indexed y * resolution + x, using truncated coordinates, e.g. position (12.7,
    /// 40.2) lands in cell 40 * 100 + 12 = 4012.
    /// </summary>
    public List<ColInfo>[] map;
    int resolution = 100;//100 x 100 unit

    public GameObject egg1;
    public GameObject egg2;
    public GameObject egg3;
    public GameObject egg4;
    /// <summary>
    /// Shared by all players and flipped after every eaten item, so non-human eaters show a
    /// particle only on every other eat game-wide.
    /// </summary>
    bool particlePlay = true;
   
    

    void Start()
    {
        instance = this;
        map = new List<ColInfo>[resolution * resolution];

        for (int i = 0; i < resolution * resolution; i++)
        {
            map[i] = new List<ColInfo>();
        }

        for (int i = 0; i < 300; i++)
        {
            // Random.Range with ints excludes the upper bound, so eggs sit on whole coordinates 1
            // to 98 and the position maps to a cell index without clamping.
            Vector3 rPos = new Vector3(Random.Range(1, 99), Random.Range(1, 99));

            GameObject go;
            int index = Random.Range(0, 4);

            if (index == 0) { go = egg1; }
            else if (index == 1) { go = egg2; }
            else if (index == 2) { go = egg3; }
            else { go = egg4; }

            var egg = Instantiate(go, rPos, Quaternion.identity);

            ColInfo newCi = new ColInfo(0.5f, egg, false);
            map[(int)rPos.y * resolution + (int)rPos.x].Add(newCi);
        }

    }


    //Add body part
    public void AddBodyPart(int playerID, float size, int index, Vector2 position)
    {
        int x = Mathf.Clamp((int)position.x, 0, 99);
        int y = Mathf.Clamp((int)position.y, 0, 99);

        map[y * resolution + x].Add(new ColInfo(playerID, size, index));
    }

    //Remove body
    public void RemoveBodyPart(int playerID, Vector2 position)
    {
        int x = Mathf.Clamp((int)position.x, 0, 99);
        int y = Mathf.Clamp((int)position.y, 0, 99);

        List<ColInfo> col = map[y * resolution + x];

        // Removes every entry of this player in the cell, not just one; decrementing i after
        // RemoveAt re-checks the element that shifted into the freed slot.
        for (int i = 0; i < col.Count; i++)
        {
            if (col[i].playerID == playerID)
            {
                col.RemoveAt(i);
                i--;
            }
        }
    }
    //clear all body parts of a player
    public void ClearPlayer(int playerId)
    {
        for (int i = 0; i < resolution; i++)
        {
            for (int j = 0; j < resolution; j++)
            {
                List<ColInfo> col = map[j * resolution + i];

                for (int z = 0; z < col.Count; z++)
                {
                    if (col[z].playerID == playerId)
                    {
                        col.RemoveAt(z);
                        z--;
                    }
                }
            }
        }
    }

    public void CheckPlayerCollisions(List<Player> players)
    {
        for (int i = 0; i < players.Count; i++)
        {
            Player player = players[i];

            // Looks up to 4 units ahead of the head in half-unit steps; playerID is -1 when
            // nothing is found and 0 for a wall.
            ColResult result = RayCastForPlayers(player.head.Position, player.direction, 4, player);

            Player hitPlayer = GameManager.instance.GetPlayerWithID(result.playerID);

            if (hitPlayer != null)
            {
                if(!hitPlayer.isUsingGhostBooster)
                {
                    Vector2 headPos = player.head.Position + player.direction / 5;

                    for (int j = 0; j < hitPlayer.bodyParts.Count; j++)
                    {

                        GameObj part = hitPlayer.bodyParts[j];

                        float dx = headPos.x - part.Position.x;
                        float dy = headPos.y - part.Position.y;

                        float radi = (part.Scale + player.head.Scale) / 2;

                        // Only a head at least as large as the part can hit it.
                        if (player.head.Scale >= part.Scale)
                        {

                            // Compares squared distance with the squared sum of radii; e.g. scales
                            // 1 and 1 give radi 1, so a part 0.8 away is hit.
                            if (dx * dx + dy * dy < radi * radi)
                            {
                                hitPlayer.Loose(j, player.IsPlayer());
                                break;
                            }
                        }


                    }
                }
                
            }

        }



    }

    public void PlayersToStaticCollision(List<Player> players)
    {

        for (int i = 0; i < players.Count; i++)
        {
            Player player = players[i];

            Vector2 headPos = player.head.Position + player.direction.normalized / 5;

            // Searching the 3 by 3 cells around the head catches items whose cell differs from the
            // head's; e.g. a head at (0.5, 50.3) searches x 0 to 1 and y 49 to 51 after clamping.
            int minX = Mathf.Clamp((int)headPos.x - 1, 0, 99);
            int maxX = Mathf.Clamp((int)headPos.x + 1, 0, 99);

            int minY = Mathf.Clamp((int)headPos.y - 1, 0, 99);
            int maxY = Mathf.Clamp((int)headPos.y + 1, 0, 99);



            for (int a = minX; a <= maxX; a++)
            {
                for (int j = minY; j <= maxY; j++)
                {
                    List<ColInfo> col = map[j * resolution + a];

                    for (int k = 0; k < col.Count; k++)
                    {

                        if (col[k].isStatic)
                        {
                            float dx = col[k].go.transform.position.x - headPos.x;
                            float dy = col[k].go.transform.position.y - headPos.y;

                            // The item counts half its size but the head only a third of its
                            // scale; e.g. egg size 0.5 and head scale 1.5 give radii 0.75.
                            float radii = col[k].size / 2 + player.head.Scale / 3;

                            if (player.head.Scale >= col[k].size)
                            {
                                if (dx * dx + dy * dy < radii * radii)
                                {

                                    player.PlayBoynuzAnimation();
                                    if(!col[k].isDeadbody)
                                        player.Earn(3);
                                    else
                                        player.Earn(4);

                                    if(player.IsPlayer())
                                        XpManager.instance.AddEatableMass();

                                    if (player.IsPlayer())
                                    {
                                        ParticleManager.instance.PlayParticle(col[k].go.transform.position);

                                        GameManager.instance.guiManager.PlayEatAudio();

                                    }
                                    else if (particlePlay)
                                    {
                                       
                                        ParticleManager.instance.PlayParticle(col[k].go.transform.position);
                                    }
                                    particlePlay = !particlePlay;


                                    // The object is hidden, not destroyed, and its entry dropped;
                                    // k-- re-checks the entry that shifted into slot k.
                                    col[k].go.SetActive(false);
                                    col.RemoveAt(k);
                                    k--;
                                }
                            }


                        }

                    }
                }
            }
        }

    }


    /// <summary>
    /// Walks from start in unit steps, checking the rounded cell at each step. distance counts
    /// steps before the hit, so a hit on the first step gives 0 and on the third gives 2; with no
    /// hit the result keeps maxDistance and playerID -1. The walk ends once past maxDistance, so
    /// maxDistance 4 checks 5 cells. Any hit, a wall included, plays the caster's animation.
    /// </summary>
    public ColResult RayCast(Vector2 start, Vector2 direction, int maxDistance, Player player)
    {
        int distance = -1;
        bool hit = false;
        direction = direction.normalized;

        Vector2 position = start;
        ColResult result = new ColResult();
        result.distance = maxDistance;
        result.playerID = -1;


        int hitID = -1;

        while (!hit)
        {

            position = position + direction;

            hitID = castCheck(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), player.playerID);

            hit = hitID != -1;

            distance++;

            if (hitID != -1)
            {
                result.distance = distance;
                result.playerID = hitID;
                player.PlayBoynuzAnimation();
                //a collision means that's dead          
                break;
            }

            if ((position - start).sqrMagnitude > maxDistance * maxDistance)
            {
                hit = true;
            }


        }

        return result;
    }

    public void AddDeadBody(GameObj go)
    {
        int x = Mathf.Clamp((int)go.Position.x, 0, 99);
        int y = Mathf.Clamp((int)go.Position.y, 0, 99);
        // Dead bodies enter as static entries sized by the object's scale, so they are eaten like
        // eggs but give Earn(4).
        map[y * resolution + x].Add(new ColInfo(go.Scale, go.Transform.gameObject, true));
    }

  

    /// <summary>
    /// Same walk as RayCast but in half-unit steps; with maxDistance 4 it checks 9 points out to
    /// 4.5 units, and distance counts half steps.
    /// </summary>
    public ColResult RayCastForPlayers(Vector2 start, Vector2 direction, int maxDistance, Player player)
    {
        int distance = -1;
        bool hit = false;
        direction = (direction.normalized) / 2.0f;

        Vector2 position = start;
        ColResult result = new ColResult();
        result.distance = maxDistance;
        result.playerID = -1;


        int hitID = -1;

        while (!hit)
        {

            position = position + direction;

            hitID = castCheck(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), player.playerID);

            hit = hitID != -1;

            distance++;

            if (hitID != -1)
            {
                result.distance = distance;
                result.playerID = hitID;
                player.PlayBoynuzAnimation();
                //a collision means that's dead          
                break;
            }

            if ((position - start).sqrMagnitude > maxDistance * maxDistance)
            {
                hit = true;
            }


        }

        return result;
    }

    /// <summary>
    /// Returns the first ID in the cell other than id, 0 outside the grid, and -1 if the cell holds
    /// only static entries, the caster's own parts, or nothing.
    /// </summary>
    private int castCheck(int i, int j, int id)
    {
        //Walls are dead 0
        if (i < 0 || j < 0 || i > resolution - 1 || j > resolution - 1)
            return 0; //0 is always dead
        List<ColInfo> cell = map[j * resolution + i];
        int playerID = -1;

        for (int a = 0; a < cell.Count; a++)
        {
            playerID = cell[a].playerID;
            if (playerID != -1 && playerID != id)
                break;
        }

        return playerID != id ? playerID : -1;
    }

    // check if we are outside the map borders
    private bool BorderCheck(int i, int j)
    {
        return i < 0 || j < 0 || i > resolution - 1 || j > resolution - 1;
    }
}
