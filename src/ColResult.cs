/// <summary>
/// What a ray cast in CollisionSystem hit: the player id (0 the wall, -1 nothing) and how many steps away.
/// </summary>
public class ColResult
{
    public int distance;
    public int playerID;
}
