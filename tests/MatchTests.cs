/*
 * Tests a one-versus-one match. The constructor sets pads 2 and 1 as the controllers, loads
 * Game1x1 and waits two steps, so every test starts with the same two PlayerController objects.
 * Each test then drives them with gamepad presses, stick tilts and host wait lines. It checks
 * positions, forces, the sounds in Engine.log and when objects are destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using GamepadInput;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MatchTests : Play
{
    readonly PlayerController[] m_players;

    public MatchTests()
    {
        // Must be filled before LoadScene; the first test asserts that player 0 gets pad Two and
        // player 1 gets pad One, in this order.
        InfosToGame.Instance.ControlledBy.AddRange(new[] { 2, 1 });
        SceneManager.LoadScene("Game1x1");
        Lines("wait 2");
        m_players = Find<GameManager>().players;
    }

    /// <summary>
    /// Letting go of A and then running one wait line lets the release take effect before the
    /// caller asserts anything.
    /// </summary>
    static void Release(GamePad.Index pad)
    {
        GamePad.SetButton(GamePad.Button.A, pad, false);
        Lines("wait 1");
    }

    [Fact]
    public void ChargedJumpsPushUpAndForwardAndLeaveATrail()
    {
        PlayerController upright = m_players[0], tilted = m_players[1];
        Assert.Equal(new[] { GamePad.Index.Two, GamePad.Index.One }, m_players.Select(x => x.gamePadIndex));
        Assert.True(upright.m_started);

        GamePad.SetButton(GamePad.Button.A, GamePad.Index.Two, true);
        GamePad.SetButton(GamePad.Button.A, GamePad.Index.One, true);
        // Only pad One, player 1, holds the stick down while charging, so at 619 its forward jump
        // comes out at least 10 below the upright player's.
        GamePad.SetAxis(GamePad.Axis.LeftStick, GamePad.Index.One, new Vector2(0, -1));
        Lines("wait 30");
        // After 30 steps the charge is partway: the anchor has moved to no more than amount below
        // anchorLimit, and the force is still under its limit. After 30 more (612) the force has
        // reached jumpLimitForce and is at most a fraction amount above it.
        Assert.InRange(upright.joint.connectedAnchor.y, upright.anchorLimit - upright.amount, upright.anchorLimit);
        Assert.True(upright.jumpForce < upright.jumpLimitForce);
        Lines("wait 30");
        Assert.InRange(upright.jumpForce, upright.jumpLimitForce, upright.jumpLimitForce * (1 + upright.amount));
        // Clearing the log here makes the sound checks below see only sounds from the releases.
        Engine.log.Clear();
        GamePad.SetAxis(GamePad.Axis.LeftStick, GamePad.Index.One, new Vector2(0, 0));
        Release(GamePad.Index.One);
        Release(GamePad.Index.Two);

        Assert.True(upright.forwardJumpForce >= upright.jumpLimitForce);
        Assert.InRange(tilted.forwardJumpForce, 1, upright.forwardJumpForce - 10);
        Assert.True(Heard("SFX_Jump"));
        Assert.Contains(Engine.log, x => x.StartsWith("sound: Player1Voice"));
        // Once released, the anchor is back at its rest offset of 1.5 above the body, and the
        // trail is parented to the player while it is in the air.
        Assert.Equal(new Vector3(0, 1.5f, 0), upright.joint.connectedAnchor);
        GameObject trail = Scenes.Inspect<GameObject>(upright, "trail");
        Assert.Same(upright.transform, trail.transform.parent);

        Lines("wait 20");
        Assert.True(upright.sacoRigidBody.velocity.y > 0 && upright.sacoRigidBody.velocity.z > 0);
        Assert.False(upright.groundChecker.isGrounded());
        // Steers the upright player, who uses pad Two, while it is airborne, so its x ends near
        // -3.5.
        Lines("tilt 2 left -1 0 5");
        Assert.Equal(-3.5, upright.transform.position.x, 1);

        Lines("wait 60");
        Assert.True(upright.groundChecker.isGrounded());
        // Landing detaches the trail. The trail is checked with == null, which the Object stub
        // also treats as true once the trail is destroyed.
        Assert.Null(trail.transform.parent);
        Assert.False(upright.groundChecker.OnGrounded());
        Lines("wait 100");
        Assert.True(trail == null);
    }

    [Fact]
    public void CheckersFindTheGroundTheWallAndHits()
    {
        GroundChecker foot = m_players[0].groundChecker, head = m_players[0].headOnGround;
        Assert.True(foot.isGrounded());
        Assert.False(head.isGrounded() || foot.OnWall());

        // Drops the player near the wall at x -6.8; the log is cleared so that the hit sound and
        // the OnWall print come only from this fall.
        m_players[0].transform.position = new Vector3(-6.8f, 4, 0);
        Engine.log.Clear();
        Lines("wait 40");
        Assert.True(foot.OnWall());
        // Grounded beside the wall, the foot stays grounded from one step to the next.
        Assert.True(foot.isGrounded());
        Lines("wait 1");
        Assert.True(foot.isGrounded());
        Assert.True(Heard("SFX_Hit"));
        Assert.Contains("print: OnWall", Engine.log);
    }

    [Fact]
    public void CamerasAndAnchorFollowTheirTargets()
    {
        CameraFollow follow = Find<CameraFollow>();
        Vector3 start = follow.transform.position;
        // Moving player 1 by (4, 0, 6) moves the two-player camera by half of that, (2, 0, 3).
        m_players[1].transform.position += new Vector3(4, 0, 6);
        Lines("wait 200");
        Assert.Equal(start.x + 2, follow.transform.position.x, 1);
        Assert.Equal(start.z + 3, follow.transform.position.z, 1);

        // Once it follows Players.One, the camera's x and z settle at fixed values (-1 and -4)
        // after player 0 has moved 4 along z.
        follow.players = Players.One;
        m_players[0].transform.position += new Vector3(0, 0, 4);
        Lines("wait 200");
        Assert.Equal(-1, follow.transform.position.x, 1);
        Assert.Equal(-4, follow.transform.position.z, 1);

        AnchorPositionRefresh anchor = Find<AnchorPositionRefresh>();
        Vector3 above = m_players[0].transform.position + new Vector3(0, 1.5f, 0) + m_players[0].transform.up * 0.3f;
        // Comparing the ToString forms compares the rounded components rather than exact floats.
        Assert.Equal(above.ToString(), anchor.transform.position.ToString());
    }

    [Fact]
    public void EffectsAndSoundsEndOnTime()
    {
        Lines("wait 50");
        m_players[0].transform.position = new Vector3(-3, 3, 0);
        Lines("wait 45");
        // Exactly one impact particle must exist once the player lands from y 3. It rests at y 0
        // and is destroyed within 50 more waits.
        GameObject particle = Engine.objects.Single(x => x.name == "ImpactParticle(Clone)");
        Assert.Equal(0, particle.transform.position.y, 3);
        Lines("wait 50");
        Assert.True(particle == null);

        AudioController audio = AudioController.Instance;
        AudioClip clip = new AudioClip { name = "Clip", length = 0.5f };
        // The component count is kept so the check at 705 can confirm that playing these clips
        // leaves no extra components behind.
        int effects = audio.gameObject.components.Count;
        audio.Play(clip, AudioController.SoundType.SoundEffect2D, 1, true, false, 0.2f, 1);
        PlayAndRemove effect = audio.gameObject.components.OfType<PlayAndRemove>().Single(x => x.IsPlaying);
        Lines("wait 8");
        Assert.True(effect.IsPlaying);
        Lines("wait 4");
        Assert.False(effect.IsPlaying);
        audio.Play(clip, AudioController.SoundType.SoundEffect2D, 1, false, false, 0, 1);
        Lines("wait 23");
        // The second play makes the same PlayAndRemove report playing again, so the effect
        // component is reused rather than added.
        Assert.True(effect.IsPlaying);
        Lines("wait 4");
        Assert.False(effect.IsPlaying);
        Assert.Equal(effects, audio.gameObject.components.Count);

        audio.Play(clip, AudioController.SoundType.Music, 1, true, false, 0, 1);
        audio.m_soundVolume = 0.25f;
        audio.SoundVolume();
        Lines("wait 50");
        Assert.True(audio.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0.25f, audio.GetComponent<AudioSource>().volume);

        CharacterSounds voices = m_players[0].GetComponentInChildren<CharacterSounds>();
        HashSet<AudioClip> picked = new HashSet<AudioClip>();
        // 200 draws make it very likely that every clip turns up, so the set drawn must equal the
        // whole characterSounds list.
        for (int i = 0; i < 200; i++)
            picked.Add(voices.RandomSound());
        Assert.Equal(voices.characterSounds.ToHashSet(), picked);
    }
}
