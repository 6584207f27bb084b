using UnityEngine;

/// <summary>
/// A snake's look: head (kafa), horns (boynuz), body (govde) and tail (kuyruk).
/// </summary>
[System.Serializable]
public class Skin
{
    public Sprite Kafa;
    public Sprite Boynuz;
    public Sprite Govde;
    public Sprite Kuyruk;
}
