using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lives on the options object, which is kept on all scenes, and hands the menu's picks to the
/// match.
/// </summary>
public class InfosToGame : MonoBehaviour
{
    public static InfosToGame Instance;

    public enum MyGameModes
    {
        OneVsOne,
        TwoVsTwo
    }

    /// <summary>
    /// Controlled By.
    /// 1 , 2, 3 , 4 -> Controller
    /// </summary>
    public List<int> ControlledBy = new List<int>();

    /// <summary>
    /// The character picked by each player, in the same order as ControlledBy.
    /// </summary>
    public List<int> PlayersChoice = new List<int>();

    public MyGameModes GameMode;

    void Awake ()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
