/*
 * Covers player movement, the cameras and the minimap, speed under a Wet effect, and walls that
 * fade when the camera rig is moved behind them. Movement uses held axes and frame stepping, and
 * Engine.Frame with a length gives fixed steps.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Play
{
    /// <summary>
    /// Unlike Play's Press, the key stays in the given state, so M can be held while the large
    /// minimap is checked.
    /// </summary>
    private static void Press(KeyCode key, bool pressed)
    {
        Input.SetKey(key, pressed);
        Engine.Frame();
    }

    [Fact]
    public void PlayerWalksAndTheCamerasFollow()
    {
        Load("Tower Level");
        MovementSM player = GameObject.Find("Player").GetComponent<MovementSM>();
        Transform rig = GameObject.Find("CameraRig").transform;
        Assert.Equal(Camera.main.transform.rotation, Child(player.gameObject, "Sprite").transform.rotation);

        Input.SetAxis("Horizontal", 1);
        Frames(0.5f);
        // Velocity (5, 0, 0) shows a base speed of 5 units per second.
        Assert.Equal(new Vector3(5, 0, 0), player.rb.velocity);
        Assert.False(player.anim.GetBool("Idle"));
        Assert.Equal(90, player.anim.GetFloat("Degree"), 3);
        float x = player.transform.position.x;
        // Half a second at 5 units per second is about 2.5, so x falls between 2 and 3.
        Assert.InRange(x, 2, 3);
        Frames(0.1f);
        Assert.True(player.transform.position.x > x);
        // The rig has moved at least 0.5 but stays at least 0.5 behind the player.
        Assert.InRange(rig.position.x, 0.5f, player.transform.position.x - 0.5f);

        Camera map = GameObject.Find("MinimapCamera").GetComponent<Camera>();
        RectTransform display = (RectTransform)GameObject.Find("Minimap").transform;
        Press(KeyCode.M, true);
        Assert.Equal(80, map.orthographicSize);
        Assert.Equal(new Vector2(1200, 1200), display.sizeDelta);
        // Anchored at minus half the size less 25: 1200 / 2 + 25 = 625, and 400 / 2 + 25 = 225
        // once M is released.
        Assert.Equal(new Vector2(-625, -625), display.anchoredPosition);
        Press(KeyCode.M, false);
        Assert.Equal(40, map.orthographicSize);
        Assert.Equal(new Vector2(400, 400), display.sizeDelta);
        Assert.Equal(new Vector2(-225, -225), display.anchoredPosition);
    }

    [Fact]
    public void PlayerStopsAndWalksAgainSlowerWhenWet()
    {
        Load("Tower Level");
        MovementSM player = GameObject.Find("Player").GetComponent<MovementSM>();
        Input.SetAxis("Horizontal", 1);
        Frames(0.2f);
        Input.SetAxis("Horizontal", 0);
        Frames(0.1f);
        // 0.1 s after the axis is released the player has stopped.
        Assert.Equal(Vector3.zero, player.rb.velocity);
        Assert.True(player.anim.GetBool("Idle"));
        Vector3 stopped = player.transform.position;
        Frames(0.2f);
        Assert.Equal(stopped, player.transform.position);

        // Update resets speedModifier, Wet makes it 0.65, then Update lerps it halfway back to 1.
        player.ApplyStatusEffect(new Wet());
        Input.SetAxis("Vertical", -1);
        Frames(0.2f);
        Assert.False(player.anim.GetBool("Idle"));
        // -5 × 0.825 gives -4.125 along z while walking south.
        Assert.Equal(-5 * Mathf.Lerp(0.65f, 1, 0.5f), player.rb.velocity.z, 4);
        // The absolute value is taken because facing south may read as 180 or -180.
        Assert.Equal(180, Mathf.Abs(player.anim.GetFloat("Degree")), 3);
    }

    [Fact]
    public void WallBetweenCameraAndPlayerFadesOutAndBack()
    {
        Load("Tower Level");
        GameObject wall = GameObject.Find("Wall");
        MeshRenderer solid = wall.GetComponent<MeshRenderer>();
        MeshRenderer clear = wall.transform.GetChild(0).GetComponent<MeshRenderer>();
        Transform player = GameObject.Find("Player").transform, rig = GameObject.Find("CameraRig").transform;
        Engine.Frame(0.02f);
        Assert.True(solid.enabled);
        Assert.False(clear.enabled);

        // Two fixed steps: the ray finds the wall in one, the wall fades in the next.
        player.position = rig.position = new Vector3(-20, 0, 0);
        Engine.Frame(0.04f);
        Assert.False(solid.enabled);
        Assert.True(clear.enabled);
        // One fixed step of fading gives 0.925.
        Assert.Equal(0.925f, clear.material.GetFloat("_Opacity"), 4);
        Frames(1);
        Assert.InRange(clear.material.GetFloat("_Opacity"), 0.25f, 0.26f);

        player.position = rig.position = Vector3.zero;
        Engine.Frame(0.04f);
        // Back in view, opacity rises from about 0.25 but the solid mesh stays off until the fade
        // ends.
        Assert.InRange(clear.material.GetFloat("_Opacity"), 0.3f, 0.35f);
        Assert.False(solid.enabled);
        Frames(1);
        Assert.True(solid.enabled);
        Assert.False(clear.enabled);
        Assert.InRange(clear.material.GetFloat("_Opacity"), 0.95f, 1);
    }
}
