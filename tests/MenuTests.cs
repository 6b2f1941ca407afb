/*
 * Runs the main menu and the player selection through the host. Play restarts the scenes and runs
 * one frame before each test. Lines passes host input lines and fails on the first one the host
 * rejects, and Find and Heard read scene objects and the sound log. Parallel runs are turned off
 * because Engine and Input keep static state that all tests share.
 */
using System;
using System.Linq;
using GamepadInput;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes that the host builds, with the host's own input lines.
/// </summary>
public class Play
{
    public Play()
    {
        Scenes.Start();
        Engine.Frame();
    }

    protected static void Lines(params string[] lines)
    {
        foreach (string line in lines)
            Assert.True(Program.Run(line), line);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static bool Heard(string sound)
    {
        return Engine.log.Contains("sound: " + sound);
    }
}

public class MenuTests : Play
{
    static string Highlighted()
    {
        // Exactly one button may be red at a time; the red one is the highlight, and its name is
        // returned.
        Image[] red = Find<NavigationController>().buttons.Where(x => x.color.Equals(Color.red)).ToArray();
        Assert.Single(red);
        return red[0].name;
    }

    [Fact]
    public void StickMovesTheHighlightAndStepsTheSlider()
    {
        Slider volume = Find<NavigationController>().sliders[2].GetComponent<Slider>();
        Lines("up 1");
        Assert.Equal("Volume", Highlighted());
        Lines("down 1");
        Assert.Equal("1x1", Highlighted());
        // Tilting pad 2's stick down also moves the highlight, from 1x1 to 2x2, just as the down
        // line does.
        Lines("tilt 2 left 0 -1 10");
        Assert.Equal("2x2", Highlighted());

        Lines("right 1");
        Assert.Equal(5, volume.value);
        Lines("down 1", "tilt 1 left 1 0 10");
        Assert.Equal(6, volume.value);
        // A value set between whole steps still moves by a step when pushed left, and lands on 2.
        volume.value = 3.7f;
        Lines("left 1");
        Assert.Equal(2, volume.value);
    }

    [Fact]
    public void BackgroundCameraMovesAtItsVelocityPerSecond()
    {
        Transform background = Find<cameraMoviment>().transform;
        float x = background.position.x;
        Lines("wait 50");
        // 50 waits move the background 0.5 along x.
        Assert.Equal(x + 0.5f, background.position.x, 3);
    }

    [Fact]
    public void ATwoByTwoOpensTheSelection()
    {
        Lines("down 1", "A 1");
        Assert.Null(Find<NavigationController>());
        Assert.NotNull(Find<PlayerSelectionScript>());
        Assert.Equal(InfosToGame.MyGameModes.TwoVsTwo, InfosToGame.Instance.GameMode);
        Assert.True(Heard("SFX_Main_SelectButton"));
    }
}

public class SelectionTests : Play
{
    readonly PlayerSelectionScript m_selection;

    public SelectionTests()
    {
        // Pad 1 pressing A on 1x1, the highlighted default, opens the selection before each test
        // here.
        Lines("A 1");
        m_selection = Find<PlayerSelectionScript>();
    }

    PlayerSelectionAction Field(int i)
    {
        return m_selection.PlayerAction[i];
    }

    [Fact]
    public void PadsJoinOnceAndLeaveInOrder()
    {
        Lines("B 1");
        Assert.NotNull(Find<NavigationController>());
        Assert.True(Heard("SFX_Main_BackMenu"));

        // Pad 2 joins into field 0 and its second A confirms it; pads 3 and 4 join into fields 1
        // and 2, and pad 4 moves its pick down twice.
        Lines("A 1", "A 2", "A 2", "A 3", "A 4", "down 4", "down 4");
        Assert.Equal(new[] { 2, 3, 4, 0 }, m_selection.PlayerAction.Select(x => x.GetControlledBy()));
        Assert.Equal(1, m_selection.PlayersConfirmed);

        Lines("B 3");
        // After pad 3 leaves, pad 4 moves into field 1 and keeps pick 2; field 2 is freed and
        // shows its press-to-join prompt again.
        Assert.Equal(new[] { 2, 4, 0, 0 }, m_selection.PlayerAction.Select(x => x.GetControlledBy()));
        Assert.Equal(2, Field(1).IndexToSelect);
        Assert.Equal(new[] { false, false, true, false }, Field(1).Models.Select(x => x.activeSelf));
        Assert.False(Field(2).GetActivation());
        Assert.True(Field(2).PressToActive.activeSelf);
        Assert.Equal(2, m_selection.PlayersIn);

        // A confirmed player moved down by a leaver stays confirmed, and the freed field does not.
        Lines("A 4", "B 2", "B 2");
        // Pad 4 confirms, then pad 2 leaves with its two Bs (the first clears its confirm), so pad
        // 4 moves to field 0 and stays confirmed.
        Assert.Equal(new[] { 4, 0, 0, 0 }, m_selection.PlayerAction.Select(x => x.GetControlledBy()));
        Assert.True(Field(0).PlayerImage.activeSelf);
        Lines("A 1", "A 1");
        // Pad 1 joins and confirms next to pad 4, which was moved down and is still confirmed, and
        // that is enough to show LetsGo.
        Assert.True(m_selection.LetsGoButton.activeSelf);
    }

    [Fact]
    public void PadsChooseConfirmAndGo()
    {
        Lines("A 1", "up 1");
        // Up from pick 0 wraps to 3, the last of four models. The d-pad lines then go 3 to 2, 3,
        // and back round to 0.
        Assert.Equal(3, Field(0).IndexToSelect);
        Lines("dup 1", "ddown 1", "ddown 1");
        Assert.Equal(0, Field(0).IndexToSelect);
        Assert.Equal(new[] { true, false, false, false }, Field(0).Models.Select(x => x.activeSelf));

        Lines("A 1");
        Assert.True(Field(0).PlayerImage.activeSelf);
        Assert.Same(Field(0).CharactersToSelect[0], Field(0).PlayerImage.GetComponent<Image>().sprite);
        Engine.log.Clear();
        Lines("A 1");
        // A second A from a player who has already confirmed plays the impossible-confirm sound.
        Assert.True(Heard("SFX_ImpossibleConfirm"));
        Lines("B 1");
        Assert.False(Field(0).PlayerImage.activeSelf);
        Assert.Equal(0, m_selection.PlayersConfirmed);

        Lines("A 2", "A 3", "A 4", "A 1", "A 2", "A 3", "A 4");
        Assert.False(m_selection.LetsGoButton.activeSelf);
        Lines("B 4", "B 4", "B 3");
        Assert.False(m_selection.LetsGoButton.activeSelf);
        // LetsGo stays hidden until pad 3, the one player left unconfirmed, confirms again.
        Lines("A 3");
        Assert.True(m_selection.LetsGoButton.activeSelf);
    }

    [Fact]
    public void LetsGoHandsThePicksToTheMatch()
    {
        InfosToGame.Instance.GameMode = InfosToGame.MyGameModes.TwoVsTwo;
        AudioController menuAudio = AudioController.Instance;
        // Pad 2 keeps pick 0 and pad 1 moves to pick 1 before both confirm; the picks are handed
        // over only when the third A comes in (885).
        Lines("A 2", "A 1", "down 1", "A 1", "A 2");
        Assert.True(m_selection.LetsGoButton.activeSelf);
        Assert.Empty(InfosToGame.Instance.ControlledBy);
        Lines("A 3");
        // ControlledBy and PlayersChoice are listed in field order, so pad 2's pick 0 comes first.
        Assert.Equal(new[] { 2, 1 }, InfosToGame.Instance.ControlledBy);
        Assert.Equal(new[] { 0, 1 }, InfosToGame.Instance.PlayersChoice);
        Assert.True(Heard("SFX_ConfirmClick"));

        Lines("wait 10");
        Assert.True(m_selection.IMG_Fade.color.a > 0);
        Assert.True(menuAudio.GetComponent<AudioSource>().volume < 1);
        Lines("wait 100");
        Assert.Equal("Game2x2", Scenes.Current);
        // Loading Game2x2 destroys the menu's AudioController, and the match has an
        // AudioController.Instance of its own.
        Assert.True(menuAudio == null);
        Assert.Equal(new[] { 2, 1 }, InfosToGame.Instance.ControlledBy);
        Assert.NotSame(menuAudio, AudioController.Instance);
    }
}
