using UnityEngine;
using GamepadInput;

/// <summary>
/// Declared order fixes the values: the first name is 0, the second is 1.
/// </summary>
public enum Players
{
    one,
    two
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
