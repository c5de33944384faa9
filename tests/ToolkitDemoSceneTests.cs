/*
 * Drives toolkit components with input from UnityHost (mouse position and button, keys, drags and
 * raw pointer events), then checks the positions, axes, velocities and render values they produce.
 * Objects are built with the Make, Ui, Add, Get and Listen helpers from ToolkitDemoTests. The
 * Mouse helper projects world points through Camera.main, so tests that use it create a camera
 * with MakeCamera first. Time moves only through UnityHost.Step and Run, so each assertion reads
 * the state after a known number of frames or seconds. The worked numbers follow from a 1080 by
 * 1920 screen showing 10 world units of height, which makes one unit 192 pixels and the screen's
 * half-width 2.8125 units.
 */
using Shapes2D;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static ToolkitDemoTests;

/// <summary>Toolkit demos: movement, layout and visuals, Shapes2D demos.</summary>
public class ToolkitDemoSceneTests
{
    /// <summary>
    /// Creates a camera object named Main Camera at the given position and rotation; the Mouse
    /// helper projects through Camera.main.
    /// </summary>
    static Camera MakeCamera(Vector3 position, Vector3 euler)
    {
        var go = Make("Main Camera", null, typeof(Camera));
        go.transform.position = position;
        go.transform.eulerAngles = euler;
        return go.GetComponent<Camera>();
    }

    /// <summary>Holds the mouse at a world point, one frame.</summary>
    static void Mouse(Vector3 world, bool held, float dt = 1f / 60f)
    {
        // dt sets the frame length, which the velocity-based movers divide their drag distance by.
        UnityHost.SetMouse(Camera.main.WorldToScreenPoint(world), held);
        UnityHost.Step(dt);
    }

    static EzVirtualJoystick MakeJoystick(EzVirtualJoystick.AxisOption axes)
    {
        // A 200-pixel joystick centred at (300, 300) with a 100-pixel Bed holding a 40-pixel
        // Stick; tests find the stick by the path Bed/Stick.
        var go = Ui("Joystick", null, 200);
        go.transform.position = new Vector3(300f, 300f, 0f);
        Ui("Stick", Ui("Bed", go, 100), 40, typeof(Image));
        var joystick = Add<EzVirtualJoystick>(go, j => j.axesToUse = axes);
        // The step runs the joystick's start-up before the test drives it.
        UnityHost.Step();
        return joystick;
    }

    // ---- movement ----

    [Fact]
    public void JoystickAxesDriveTheMovers()
    {
        Host.Start();
        var joystick = MakeJoystick(EzVirtualJoystick.AxisOption.Both);
        var mover = Make("Mover", null).AddComponent<JoystickMove2D>();
        var sidekick = Make("Sidekick", null, typeof(Rigidbody)).AddComponent<Sidekick>();
        // The general spawns a copy of the sidekick every 0.5 s, up to one copy.
        var general = Add<General>(Make("General", null, typeof(Rigidbody)), g => { g.prefab = sidekick; g.spawnInterval = 0.5f; g.maxCount = 1; });

        // The drag starts at the joystick centre and moves 100 pixels right over one second.
        Assert.True(UnityHost.Drag(joystick.gameObject, new Vector2(300f, 300f), new Vector2(400f, 300f), 1f));
        Assert.InRange(mover.transform.position.x, 3.8f, 4.1f);   // 4 units/s to the right
        Assert.InRange(general.transform.position.x, 9f, 10.5f);
        // Once the drag ends, the horizontal axis reads 0 and the stick is back at the centre.
        Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Horizontal"));
        Assert.Equal(Vector3.zero, joystick.transform.Find("Bed/Stick").localPosition);

        // The spawned sidekick is the one that is not the template.
        var spawned = System.Array.Find(Object.FindObjectsOfType<Sidekick>(), s => s != sidekick);
        Assert.NotNull(spawned);
        Vector3 stopped = general.transform.position, follower = spawned.transform.position;
        // With no input for a second, the general stops and the spawned follower moves closer to
        // where it stopped.
        UnityHost.Run(1f);
        Assert.Equal(Vector3.zero, general.velocity);
        Assert.True(Vector3.Distance(spawned.transform.position, stopped) < Vector3.Distance(follower, stopped));
    }

    [Theory]
    [InlineData(EzVirtualJoystick.AxisOption.Both, 0.7071f, 0.7071f)]
    [InlineData(EzVirtualJoystick.AxisOption.OnlyHorizontal, 1f, 0f)]
    public void JoystickClampsToItsRangeOnTheAxesInUse(EzVirtualJoystick.AxisOption axes, float x, float y)
    {
        Host.Start();
        var joystick = MakeJoystick(axes);
        // (360, 360) is 60 pixels right of and above the centre, beyond the 30 pixels the stick
        // may travel. With Both, the offset is normalised, so each axis reads 0.7071. With
        // OnlyHorizontal, the vertical part is dropped and 60 is clamped to 1.
        joystick.OnPointerDown(new PointerEventData(null) { position = new Vector2(360f, 360f) });
        Assert.Equal(x, CrossPlatformInputManager.GetAxis("Horizontal"), 3);
        Assert.Equal(y, CrossPlatformInputManager.GetAxis("Vertical"), 3);
        // In both rows the stick rests on its 30-pixel limit.
        Assert.Equal(30f, joystick.transform.Find("Bed/Stick").localPosition.magnitude, 3);
        joystick.OnPointerUp(null);
    }

    [Fact]
    public void PlayerLeadsSoldiersInCircleFormation()
    {
        Host.Start();
        // The camera sits 10 units up and looks straight down, so mouse points map onto the ground
        // plane.
        MakeCamera(new Vector3(0f, 10f, 0f), new Vector3(90f, 0f, 0f));
        Make("Ground", null, typeof(BoxCollider)).GetComponent<BoxCollider>().size = new Vector3(100f, 0.1f, 100f);
        var soldier = Make("Soldier", null, typeof(NavMeshAgent)).AddComponent<Soldier>();
        // The template soldier is placed far from the player at z = -20.
        soldier.transform.position = new Vector3(0f, 0f, -20f);
        var former = Add<CircleFormer>(Make("Former", null), f => f.count = 4);
        var player = Add<Player>(Make("Player", null, typeof(NavMeshAgent)), p => { p.circleFormer = former; p.prefab = soldier; p.spawnInterval = 0.1f; p.maxCount = 2; });
        // A 0.1 s spawn interval over 0.25 s yields the two soldiers that maxCount allows.
        UnityHost.Run(0.25f);
        // Get reads the player's soldiers field by name.
        var soldiers = (System.Collections.Generic.List<Soldier>)Get(player, "soldiers");
        Assert.Equal(2, soldiers.Count);
        Assert.True(Vector3.Distance(new Vector3(0f, 0f, 2f), soldiers[1].transform.position) < 1e-4f);   // slot 1 of 4, radius 2

        var target = new Vector3(5f, 0f, 5f);
        UnityHost.SetKey(KeyCode.LeftShift, true);   // shift-click does not move
        Mouse(target, true);
        Mouse(target, false);
        // The shift-click leaves the agent's destination at zero.
        Assert.Equal(Vector3.zero, player.GetComponent<NavMeshAgent>().destination);
        UnityHost.SetKey(KeyCode.LeftShift, false);
        Mouse(target, true);
        Mouse(target, false);
        // A plain click sets the destination, and four seconds let the player arrive.
        UnityHost.Run(4f);
        Vector3 destination = player.GetComponent<NavMeshAgent>().destination;
        Assert.Equal(5f, destination.x, 3);
        Assert.Equal(5f, destination.z, 3);
        Assert.True(Vector3.Distance(player.transform.position, destination) < 0.01f);
        // Soldier i ends at formation slot i around the player's destination.
        for (int i = 0; i < 2; i++)
            Assert.True(Vector3.Distance(soldiers[i].transform.position, player.circleFormer.GetPosition(destination, i)) < 0.01f);
    }

    [Theory]
    [InlineData(TouchMove.Mode.Both, 1.5f, 1.5f)]
    [InlineData(TouchMove.Mode.Horizontal, 1.5f, 0f)]
    [InlineData(TouchMove.Mode.Vertical, 0f, 1.5f)]
    public void TouchMoveDragsWithinItsLimitLessTheColliderSize(TouchMove.Mode mode, float x, float y)
    {
        Host.Start();
        MakeCamera(new Vector3(0f, 0f, -10f), Vector3.zero);
        var target = Make("Target", null, typeof(BoxCollider2D));
        // The limit spans -2 to 2 on each axis. With checkTargetColliderBounds, half the target's
        // 1-unit collider is taken off each side, so the target stays within -1.5 to 1.5. The drag
        // reaches (3, 3) and clamps to 1.5 on each axis the mode moves, leaving the other axis at
        // 0.
        var move = Add<TouchMove>(Make("Touch", null), m => { m.target = target.transform; m.limitRect = new Rect(-2f, -2f, 4f, 4f); m.checkTargetColliderBounds = true; m.mode = mode; });
        // Listen counts how often the named event is raised.
        var moved = Listen(move, "onTouchMove");
        var up = Listen(move, "onTouchUp");
        Mouse(Vector3.zero, true);
        for (int i = 1; i <= 10; i++) Mouse(new Vector3(0.3f * i, 0.3f * i, 0f), true);
        Mouse(new Vector3(3f, 3.001f, 0f), true);   // below the slop: no move
        Mouse(new Vector3(3f, 3f, 0f), false);
        Assert.Equal(x, target.transform.position.x, 3);
        Assert.Equal(y, target.transform.position.y, 3);
        // There are 11 move events; the final 0.001-unit moves of the last two frames add none,
        // and the release raises the single up event.
        Assert.Equal(11, moved.count);
        Assert.Equal(1, up.count);
    }

    [Fact]
    public void TouchMoveWithoutTargetOrLimitDragsItselfWithinTheScreen()
    {
        Host.Start();
        MakeCamera(new Vector3(0f, 0f, -10f), Vector3.zero);
        // With no target the component moves its own transform, and with no limit it stops at the
        // screen's right edge.
        var move = Make("Touch", null).AddComponent<TouchMove>();
        Mouse(Vector3.zero, true);
        Mouse(new Vector3(10f, 0f, 0f), true);
        Assert.Equal(new Vector3(2.8125f, 0f, 0f), move.transform.position);   // half of 10 world units x 1080/1920
    }

    [Fact]
    public void TouchMoveRigidBody2DSetsVelocityOnItsAxisOnly()
    {
        Host.Start();
        MakeCamera(new Vector3(0f, 0f, -10f), Vector3.zero);
        var go = Make("Touch", null, typeof(Rigidbody2D));
        // Horizontal mode sets only the x velocity from the drag, while y keeps initVelocity.
        var move = Add<TouchMoveRigidBody2D>(go, m => { m.target = go.GetComponent<Rigidbody2D>(); m.initVelocity = new Vector2(0f, -1f); m.mode = TouchMoveRigidBody2D.Mode.Horizontal; });
        Mouse(Vector3.zero, true, 0.02f);
        // The 0.5-unit vertical part of this drag is ignored.
        Mouse(new Vector3(0.1f, 0.5f, 0f), true, 0.02f);
        Assert.Equal(5f, move.target.velocity.x, 3);   // 0.1 units in a 0.02 s step
        Assert.Equal(-1f, move.target.velocity.y);
        Mouse(new Vector3(0.1f, 0.5f, 0f), false, 0.02f);
        // Release puts the velocity back to initVelocity.
        Assert.Equal(new Vector2(0f, -1f), move.target.velocity);
        // Touches are read each frame, whether it runs two physics steps or none.
        Mouse(Vector3.zero, true, 0.02f);
        Mouse(new Vector3(0.1f, 0f, 0f), true, 0.04f);
        // 0.1 units in a 0.04 s frame gives 2.5, so the speed uses the frame's own length.
        Assert.Equal(2.5f, move.target.velocity.x, 3);
        Mouse(new Vector3(0.2f, 0f, 0f), true, 0.02f);
        Mouse(new Vector3(0.2f, 0f, 0f), false, 0.005f);
        // Even a 0.005 s release frame puts x back to 0.
        Assert.Equal(0f, move.target.velocity.x);
    }

    // ---- layout and visuals ----

    [Fact]
    public void LayoutHelpersFollowTheirSources()
    {
        Host.Start();
        var panel = (RectTransform)Ui("Panel", null, 300).transform;
        var layout = Add<VerticalExpandLayout>(panel.gameObject, l => l.shrinkHeight = 50f);
        // The step before SetExpanded lets the layout start at its full 300-pixel size.
        UnityHost.Step();
        layout.SetExpanded(false);
        UnityHost.Step();
        // Collapsing sets the height to shrinkHeight and leaves the width unchanged.
        Assert.Equal(new Vector2(300f, 50f), panel.sizeDelta);

        var source = (RectTransform)Ui("Source", null, 200).transform;
        source.anchoredPosition = new Vector2(10f, 20f);
        var copy = (RectTransform)Ui("Copy", null, 50).transform;
        Add<SyncRectTransform>(copy.gameObject, c => { c.source = source; c.syncAlways = c.syncSize = c.syncPosition = true; });
        // The size is copied as soon as the component is added, with no step; later position
        // changes follow after a step because syncAlways is set.
        Assert.Equal(new Vector2(200f, 200f), copy.sizeDelta);
        source.anchoredPosition = new Vector2(30f, 40f);
        UnityHost.Step();
        Assert.Equal(new Vector2(30f, 40f), copy.anchoredPosition);

        var leader = Make("Leader", null).transform;
        leader.position = new Vector3(1f, 2f, 3f);
        leader.localScale = Vector3.one * 2f;
        var follower = Make("Follower", Make("Half", null)).transform;
        follower.parent.localScale = Vector3.one * 0.5f;
        Add<SyncTransform>(follower.gameObject, c => { c.source = leader; c.syncAlways = c.syncPosition = c.syncScale = true; });
        UnityHost.Run(2f / 60f);
        Assert.Equal(leader.position, follower.position);
        // With a parent scale of 0.5 and a leader scale of 2, matching world scale needs a local
        // scale of 4, and two frames show that it does not grow again.
        Assert.Equal(leader.lossyScale, follower.lossyScale);   // the same world size, frame after frame

        var body = Make("Body", null, typeof(SpriteRenderer), typeof(Rigidbody));
        body.AddComponent<ResetTransform>();
        body.transform.position = Vector3.one;
        body.GetComponent<SpriteRenderer>().color = Color.red;
        body.GetComponent<Rigidbody>().velocity = Vector3.one;
        // Deactivating the object resets its position to zero, its colour to white and its
        // velocity to zero.
        body.SetActive(false);
        Assert.Equal(Vector3.zero, body.transform.position);
        Assert.Equal(Color.white, body.GetComponent<SpriteRenderer>().color);
        Assert.Equal(Vector3.zero, body.GetComponent<Rigidbody>().velocity);
    }

    [Theory]
    [InlineData(NumberType.Integer, 12.0)]   // the count is rounded to an int
    [InlineData(NumberType.BigNumber, 12.5)]
    public void AddGlobleNumberAddsToTheGlobalOfItsType(NumberType type, double expected)
    {
        Host.Start();
        var ints = new IntObservableProperty(10, "DemoNumber");
        var doubles = new DoubleObservableProperty(10.0, "DemoNumber");
        var go = Make("Add", null, typeof(Image), typeof(Button));
        // Both properties share the name DemoNumber, and numberType picks which one is changed.
        // Integer adds 2.5 as 2, giving 12, while BigNumber adds 2.5, giving 12.5.
        Add<AddGlobleNumber>(go, a => { a.globalNumberName = "DemoNumber"; a.numberType = type; a.count = 2.5; });
        Assert.True(UnityHost.Click(go));
        Assert.Equal(expected, type == NumberType.Integer ? ints.Value : doubles.Value);
    }

    [Fact]
    public void MarqueeStepsOneLightRoundTheRing()
    {
        Host.Start();
        var ring = Make("Ring", null);
        var light = Ui("Light", ring, 10, typeof(Image));
        light.AddComponent<MarqueeLight>().onImage = light.GetComponent<Image>();
        var marquee = Add<Marquee>(ring, m => { m.numOfLights = 4; m.interval = 0.5f; });   // no prefab: the first child is copied
        var lights = ring.GetComponentsInChildren<MarqueeLight>();
        // The lambda reads the lights variable each time, so the reassignment after shrinking is
        // seen.
        System.Func<string> on = () => string.Concat(System.Array.ConvertAll(lights, l => l.on ? "1" : "0"));
        Assert.Equal("1000", on());
        // Four lights spread over 360 degrees are 90 degrees apart.
        Assert.Equal(90f, lights[1].transform.eulerAngles.z, 3);
        UnityHost.Run(0.5f);
        Assert.Equal("0100", on());
        // At 0.5 s per step, 1.5 s adds three steps to the one already taken, four in all, which
        // wraps back to the first light.
        UnityHost.Run(1.5f);
        Assert.Equal("1000", on());   // wraps round
        marquee.numOfLights = 3;   // the surplus light goes, and the step wraps after the third
        UnityHost.Step();
        lights = ring.GetComponentsInChildren<MarqueeLight>();
        // Three more steps on a ring of three lights wrap back to the first.
        UnityHost.Run(1.5f);
        Assert.Equal("100", on());
    }

    [Fact]
    public void VisualHelpersWriteTheirRenderValues()
    {
        Host.Start();
        MakeCamera(new Vector3(0f, 0f, -10f), Vector3.zero);
        var sprite = Make("Sprite", null, typeof(SpriteRenderer));
        var renderer = sprite.GetComponent<SpriteRenderer>();
        // A 200 by 100 texture at the default 100 pixels per unit makes a sprite 2 by 1 units.
        renderer.sprite = Sprite.Create(new Texture2D(200, 100), new Rect(0f, 0f, 200f, 100f), new Vector2(0.5f, 0.5f));
        renderer.color = Color.red;
        sprite.AddComponent<TestTint>();
        Add<SpriteOutline>(sprite, o => o.color = Color.green);
        var tile = Add<SpriteTile>(sprite, t => t.tilesX = 3f);
        var block = new MaterialPropertyBlock();
        renderer.GetPropertyBlock(block);
        // The outline and tile values are written into the renderer's property block rather than
        // its material.
        Assert.Equal(1f, block.GetFloat("_Outline"));
        Assert.Equal(3f, block.GetFloat("_RepeatX"));
        Assert.Equal(new Vector2(6f, 1f), (Vector2)renderer.bounds.size);   // three tiles of 2x1
        tile.enabled = false;
        // Disabling the tile returns the bounds to a single sprite.
        Assert.Equal(new Vector2(2f, 1f), (Vector2)renderer.bounds.size);
        Mouse(new Vector3(2f, 2f, 0f), true);   // a press beside the sprite leaves it
        Mouse(new Vector3(2f, 2f, 0f), false);
        Assert.Equal(Color.red, renderer.color);
        Mouse(Vector3.zero, true);
        // TestTint changes colour only on a press that hits the sprite.
        Assert.Equal(Color.white, renderer.color);

        var blur = Make("Blur", null, typeof(Image));
        // The image gets its own material copy, so the Size write does not touch the shared
        // default.
        blur.GetComponent<Image>().material = new Material(blur.GetComponent<Image>().material);
        Add<UIBlur>(blur, b => b.size = 30f);
        Assert.Equal(20f, blur.GetComponent<Image>().material.GetFloat("Size"));
        var scroller = Make("Scroller", null, typeof(MeshRenderer)).AddComponent<UVScroller>();
        scroller.horizontalSpeed = 0.5f;
        UnityHost.Run(1f);
        // The texture offset follows the speed times the elapsed time.
        Assert.Equal(0.5f * Time.time, scroller.GetComponent<Renderer>().material.mainTextureOffset.x, 4);

        var walls = Make("Walls", null).AddComponent<ScreenBorder2D>();   // top and right left unset
        walls.left = Make("Left", null, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        walls.bottom = Make("Bottom", null, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>();
        walls.bottom.size = new Vector2(10f, 2f);
        walls.marginLeft = 0.5f;
        UnityHost.Step();
        // The screen's left edge is at -2.8125, and the left wall's 0.5 half-width and 0.5 margin
        // cancel out.
        Assert.Equal(-2.8125f, walls.left.transform.position.x, 4);   // -2.8125 - 0.5 + 0.5
        // The 2-unit-high bottom wall sits half its height below the screen's bottom edge at -5.
        Assert.Equal(-6f, walls.bottom.transform.position.y, 4);
    }

    // ---- Shapes2D demos ----

    [Fact]
    public void Shapes2DDemosFollowTheMouse()
    {
        Host.Start();
        var camera = MakeCamera(new Vector3(0f, 0f, -10f), Vector3.zero);
        // DragCamera lets the mouse pan and zoom this camera.
        camera.gameObject.AddComponent<DragCamera>();
        var pacman = Make("PacMan", null, typeof(Shape)).AddComponent<PacMan>();
        var template = Make("Tap", null, typeof(Shape)).AddComponent<TapEffect>();
        Make("Demo", null).AddComponent<EffectDemo>().tapEffect = template;

        float widest = 0f;
        for (int i = 0; i < 60; i++)
        {
            UnityHost.Step();
            var settings = pacman.GetComponent<Shape>().settings;
            // The two angles sum to 360 on every one of the 60 frames.
            Assert.Equal(360f, settings.startAngle + settings.endAngle, 3);
            widest = Mathf.Max(widest, settings.startAngle);
        }
        Assert.Equal(20f, widest);   // opens to degrees and closes again
        // After 60 frames the mouth is closing again, below its widest angle of 20.
        Assert.InRange(pacman.GetComponent<Shape>().settings.startAngle, 0f, 19f);

        UnityHost.SetMouse(new Vector3(540f, 960f, 0f), true);
        UnityHost.Step();
        var tap = System.Array.Find(Object.FindObjectsOfType<TapEffect>(), t => t != template);
        // A press at the screen centre spawns a copy of the tap template at the world origin.
        Assert.Equal(Vector3.zero, tap.transform.position);
        // 108 pixels at 192 pixels per unit is 0.5625 units.
        var right = new Vector3(648f, 960f, 0f);   // 0.5625 world units right
        UnityHost.SetMouse(right, true);
        UnityHost.Step();
        // The camera moves opposite to the drag, so it ends at -0.5625.
        Assert.Equal(-0.5625f, camera.transform.position.x, 4);
        UnityHost.SetMouse(right, false);
        UnityHost.Step();
        UnityHost.SetMouse(right, true);   // a second press within 0.3 s zooms in
        UnityHost.Step();
        Assert.Equal(1f, camera.orthographicSize);
        UnityHost.SetMouse(right, false);
        UnityHost.Run(1.5f);
        Assert.False(tap.gameObject.activeSelf);   // faded out after 1.5 s, destroyed a second later
        UnityHost.Run(1f);
        // Unity's == reports a destroyed object as equal to null, which is what this check relies
        // on.
        Assert.True(tap == null);
    }
}
