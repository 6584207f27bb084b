using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Snake names: the one the player types in the main menu, and random ones for the bots.
/// </summary>
public class nameScript : MonoBehaviour
{
    public InputField nameField;

    static readonly string[] randomNames =
    {
        "Ada", "Bolt", "Coco", "Dash", "Echo", "Fang", "Gizmo", "Hex", "Ivy", "Jinx", "Kiwi", "Luna",
        "Mango", "Nova", "Onyx", "Pixel", "Quill", "Rex", "Sable", "Tango", "Umber", "Vex", "Wasabi",
        "Xeno", "Yeti", "Zed", "Blaze", "Comet", "Drift", "Ember"
    };

    public void setPlayerName()
    {
        PlayerPrefs.SetString("playerName", nameField.text.Trim());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The saved name, or a random one that no snake on the field has when the field was left empty.
    /// </summary>
    public string getPlayerName()
    {
        string name = PlayerPrefs.GetString("playerName", "");
        return name == "" ? getRandomName(true) : name;
    }

    /// <summary>
    /// A random name from the list; when unused is true, one that no snake on the field has.
    /// </summary>
    public string getRandomName(bool unused)
    {
        string name;
        do
        {
            name = randomNames[Random.Range(0, randomNames.Length)];
        } while (unused && GameManager.instance.allPlayers.Exists(p => p.name == name));
        return name;
    }
}
