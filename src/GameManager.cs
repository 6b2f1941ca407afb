using UnityEngine;
using GamepadInput;

/// <summary>
/// Declared order fixes the values: the first name is 0, the second is 1.
/// </summary>
public enum Players
{
    One,
    Two
}


public enum GameMode{
    pvp,
    tvt
}

public enum Side
{
    right,
    left
}

public enum CharIndex
{
	One,
	Two
}


/// <summary>
/// Gives each player of the match the pad that joined for its CharIndex, then starts it.
/// </summary>
public class GameManager : MonoBehaviour
{
    public PlayerController[] players;

    void Start ()
    {
        foreach (PlayerController player in players)
        {
            player.SetController(InfosToGame.Instance.ControlledBy[(int)player.index]);
            player.setStarted();
        }
    }
}
