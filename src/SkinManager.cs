using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The snake skins; the veteran ones unlock with XP levels.
/// </summary>
public class SkinManager : MonoBehaviour
{
    public static SkinManager instance;
    public bool useSkinManager;
    public List<Skin> skinsVeteran = new List<Skin>();

    void Awake()
    {
        instance = this;
    }
}
