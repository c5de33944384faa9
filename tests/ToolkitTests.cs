/*
 * Checks the easing functions, the tween engine with its demo components, and the numeric helpers.
 * Scene tests call Host.Start, build cubes with a white material, wake a demo component through
 * Demo so its references are set before it starts, then advance time mostly in 0.25 s frames and
 * compare positions within 1e-3 using AssertNear. The remaining tests call easing lookup,
 * tweenables, channel properties, NumericOperation, StateModifier sorting and RandomComparer
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The toolkit's easing, tween engine with its demos, and numbers.</summary>
public class ToolkitTests
{
    // ---- easing ----

    public static IEnumerable<object[]> EaseTypes()
    {
        // One theory row per enum value, so every defined ease type is covered.
        return Enum.GetValues(typeof(EzEaseType)).Cast<object>().Select(t => new[] { t });
    }

    [Theory]
    [MemberData(nameof(EaseTypes))]
    public void Ease_StartsAndEndsOnItsValues(EzEaseType type)
    {
        // Arguments are elapsed time, start, change and duration: at t = 0 the result is the start
        // 2, at t = 1.5 it is 2 + 3 = 5, while Punch returns to 0 at both ends.
        var ease = type.GetFunction();
        bool punch = type == EzEaseType.Punch;
        Assert.Equal(punch ? 0f : 2f, ease(0f, 2f, 3f, 1.5f), 3);
        Assert.Equal(punch ? 0f : 5f, ease(1.5f, 2f, 3f, 1.5f), 3);
        if (type.ToString().EndsWith("InOut"))
        {
            // For InOut eases the halfway time 0.75 lands on the midpoint 2 + 3 / 2 = 3.5.
            Assert.Equal(3.5f, ease(0.75f, 2f, 3f, 1.5f), 3);
        }
    }

    [Fact]
    public void Ease_UnknownTypeFallsBackToLinear()
    {
        // 99 is no defined ease type; linear gives 2 + 4 x (1 / 4) = 3.
        Assert.Equal(3f, ((EzEaseType)99).GetFunction()(1f, 2f, 4f, 4f));
    }

    // ---- tween engine and demos ----

    static GameObject Cube(Vector3 position)
    {
        var cube = new GameObject("Cube", typeof(MeshRenderer));
        cube.transform.position = position;
        // White is set explicitly so colour tweens start from a known value.
        cube.GetComponent<Renderer>().material.SetColor("_Color", Color.white);
        return cube;
    }

    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + " got " + actual);
    }

    /// <summary>Builds the demo object inactive, sets its fields, then wakes it as a loaded scene would.</summary>
    static T Demo<T>(Action<T> set) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        // Inactive so Awake and Start do not run before set assigns the demo's references.
        go.SetActive(false);
        var demo = go.AddComponent<T>();
        set(demo);
        go.SetActive(true);
        return demo;
    }

    [Fact]
    public void SimpleTween_PingPongsAndFollowsTheDemoButtons()
    {
        Host.Start();
        var cube = Cube(Vector3.zero);
        Demo<SimpleTween>(d => d.cube = cube.transform);
        // One Step lets the demo start its tween before timed runs begin.
        UnityHost.Step();
        UnityHost.Run(2f, 0.25f);
        AssertNear(new Vector3(4.5f, 2f, 0f), cube.transform.position);
        Assert.Equal(new Color(0.5f, 1f, 0.5f, 1f), cube.GetComponent<Renderer>().material.GetColor("_Color"));
        UnityHost.Run(3f, 0.25f);
        AssertNear(new Vector3(6.75f, 3f, 0f), cube.transform.position);

        UnityHost.ClickGUI("Pause");
        // The Step after each click advances one 0.25 s frame, which counts toward the elapsed
        // time later positions assume.
        UnityHost.Step(0.25f);
        var paused = cube.transform.position;
        // A full second while paused leaves the position unchanged.
        UnityHost.Run(1f, 0.25f);
        AssertNear(paused, cube.transform.position);
        UnityHost.ClickGUI("Play");
        UnityHost.Run(1f, 0.25f);
        AssertNear(new Vector3(4.5f, 2f, 0f), cube.transform.position);

        UnityHost.ClickGUI("Restart");
        UnityHost.Step(0.25f);
        AssertNear(Vector3.zero, cube.transform.position);
        UnityHost.Run(1f, 0.25f);
        UnityHost.ClickGUI("Reverse");
        UnityHost.Step(0.25f);
        UnityHost.Run(0.5f, 0.25f);
        AssertNear(new Vector3(1.6875f, 0.75f, 0f), cube.transform.position);
        UnityHost.ClickGUI("Complete");
        UnityHost.Step(0.25f);
        UnityHost.Run(1f, 0.25f);
        AssertNear(Vector3.zero, cube.transform.position);
    }

    [Fact]
    public void PathTween_FollowsARelativePathFacingItsTarget()
    {
        Host.Start();
        var cube = Cube(new Vector3(1f, 0f, 0f));
        var target = new GameObject("Target");
        target.transform.position = new Vector3(5f, 5f, 20f);
        Demo<PathTweenGUI>(d => { d.cube = cube.transform; d.optionalLookTarget = target.transform; });
        UnityHost.Step();
        UnityHost.Run(4f, 0.25f);
        AssertNear(new Vector3(5f, 5f, 6f), cube.transform.position);
        // From (5, 5, 6) the target at (5, 5, 20) lies along (0, 0, 14), straight down +z.
        AssertNear(Vector3.forward, cube.transform.forward);
        UnityHost.Run(4f, 0.25f);
        AssertNear(new Vector3(1f, 1f, 1f), cube.transform.position);
    }

    [Fact]
    public void TweenChain_RunsTweensInTurnAndCountsLoops()
    {
        Host.Start();
        var a = Cube(Vector3.zero);
        var b = Cube(new Vector3(10f, 0f, 0f));
        Demo<TweenChainGUI>(d => d.cubes = new[] { a.transform, b.transform });
        UnityHost.Step();
        // At 0.5 s only the first cube has moved; at 1.5 s it is back at its start and the second
        // has moved, so the chain runs its tweens one after another.
        UnityHost.Run(0.5f, 0.25f);
        AssertNear(new Vector3(2f, 8f, 0f), a.transform.position);
        AssertNear(new Vector3(10f, 0f, 0f), b.transform.position);
        Assert.Equal(Color.magenta, a.GetComponent<Renderer>().material.GetColor("_Color"));
        UnityHost.Run(1f, 0.25f);
        AssertNear(Vector3.zero, a.transform.position);
        AssertNear(new Vector3(12f, 8f, 0f), b.transform.position);
        // 0.5 + 1 + 2.25 = 3.75 s of runs leave no completion log; the next 0.25 s frame produces
        // it.
        UnityHost.Run(2.25f, 0.25f);
        Assert.False(Host.Logged("chain complete"));
        UnityHost.Step(0.25f);
        Assert.True(Host.Logged("chain complete"));
        AssertNear(new Vector3(10f, 0f, 0f), b.transform.position);
    }

    [Fact]
    public void TweenFlow_OverlapsTweensAndCompletesAfterItsLoops()
    {
        Host.Start();
        var a = Cube(Vector3.zero);
        var b = Cube(new Vector3(10f, 0f, 0f));
        Demo<TweenFlowGUI>(d => d.cubes = new[] { a.transform, b.transform });
        UnityHost.Step();
        // At 1.5 s both cubes are away from their starts, so the flow's tweens overlap in time.
        UnityHost.Run(1.5f, 0.25f);
        AssertNear(new Vector3(2f, 8f, 0f), a.transform.position);
        AssertNear(new Vector3(10.5f, 2f, 0f), b.transform.position);
        // 1.5 + 4.75 = 6.25 s without the completion log; it appears after the next 0.25 s frame.
        UnityHost.Run(4.75f, 0.25f);
        Assert.False(Host.Logged("flow complete"));
        UnityHost.Step(0.25f);
        Assert.True(Host.Logged("flow complete"));
    }

    [Fact]
    public void Tween_WithZeroDurationJumpsToItsEnd()
    {
        Host.Start();
        var go = new GameObject("Target");
        bool completed = false;
        // A zero duration must still reach the end value and fire OnComplete within one short run.
        EzTweenManager.To(go.transform, 0f, new EzTweenConfig().Position(new Vector3(1f, 2f, 3f))).OnComplete(t => completed = true);
        UnityHost.Run(0.05f);
        AssertNear(new Vector3(1f, 2f, 3f), go.transform.position);
        Assert.True(completed);
    }

    [Fact]
    public void Tweenables_ReachTheEndFromTheirDiff()
    {
        // Diff(0, 5) is 5 and 0 + 5 x 0.5 = 2.5 comes back as the int 2.
        Assert.Equal(2, new IntTweenable().Lerp(0, new IntTweenable().Diff(0, 5), 0.5f));
        Assert.Equal(-3, new IntTweenable().Lerp(7, new IntTweenable().Diff(7, -3), 1f));
        Assert.Equal(1.5f, new FloatTweenable().Lerp(3f, new FloatTweenable().Diff(3f, 1.5f), 1f));
        Assert.Equal(new Vector2(4f, -2f), new Vector2Tweenable().Lerp(Vector2.one, new Vector2Tweenable().Diff(Vector2.one, new Vector2(4f, -2f)), 1f));
        // 0 + (4, 0, 8) x 0.5 = (2, 0, 4).
        Assert.Equal(new Vector3(2f, 0f, 4f), new Vector3Tweenable().Lerp(Vector3.zero, new Vector3Tweenable().Diff(Vector3.zero, new Vector3(4f, 0f, 8f)), 0.5f));
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), new ColorTweenable().Lerp(Color.clear, new ColorTweenable().Diff(Color.clear, Color.white), 0.5f));
    }

    [Theory]
    [InlineData(typeof(ColorRProperty), 0)]
    [InlineData(typeof(ColorGProperty), 1)]
    [InlineData(typeof(ColorBProperty), 2)]
    [InlineData(typeof(ColorAProperty), 3)]
    public void ColorChannelProperty_KeepsTheOtherChannels(Type type, int channel)
    {
        var material = new Material();
        material.color = new Color(0.1f, 0.2f, 0.3f, 0.4f);
        // Each channel property is built reflectively from the member name and owner type.
        var property = (Property<Color>)Activator.CreateInstance(type, "color", typeof(Material));
        // Setting a full colour must change only the channel the property type addresses.
        property.Set(material, new Color(0.9f, 0.9f, 0.9f, 0.9f));
        var expected = new[] { 0.1f, 0.2f, 0.3f, 0.4f };
        expected[channel] = 0.9f;
        Color c = material.color;
        Assert.Equal(expected, new[] { c.r, c.g, c.b, c.a });
    }

    [Theory]
    [InlineData(typeof(Vector3XProperty), 0)]
    [InlineData(typeof(Vector3YProperty), 1)]
    [InlineData(typeof(Vector3ZProperty), 2)]
    public void Vector3ChannelProperty_KeepsTheOtherChannels(Type type, int channel)
    {
        Host.Start();
        var go = new GameObject("Target");
        go.transform.position = new Vector3(1f, 2f, 3f);
        var property = (Property<Vector3>)Activator.CreateInstance(type, "position", typeof(Transform));
        property.Set(go.transform, new Vector3(9f, 9f, 9f));
        var expected = new Vector3(1f, 2f, 3f);
        expected[channel] = 9f;
        AssertNear(expected, go.transform.position);
    }

    // ---- numbers ----

    static void CheckOperation<T>(NumericOperation<T> op, double half, double roundedHalf)
    {
        // Default is null for unsupported types, so it is checked before any call on it.
        Assert.NotNull(op);
        T two = op.FromDouble(2), seven = op.FromDouble(7);
        Assert.Equal(7.0, op.ToDouble(op.Abs(op.FromDouble(-7))));
        Assert.Equal(9.0, op.ToDouble(op.Sum(seven, two)));
        Assert.Equal(5.0, op.ToDouble(op.Diff(seven, two)));
        Assert.Equal(14.0, op.ToDouble(op.Multiple(seven, two)));
        // 7 / 2 gives 3 for int and long and 3.5 for float and double; FromDouble(2.5) gives 2 for
        // the integer types.
        Assert.Equal(half, op.ToDouble(op.Divide(seven, two)));
        Assert.Equal(roundedHalf, op.ToDouble(op.FromDouble(2.5)));
        Assert.True(op.Compare(two, seven) < 0 && op.Compare(seven, two) > 0 && op.Compare(two, two) == 0);
        // ProgressOf(value, from, to) is (value - from) / (to - from): 5 in 0..10 is 0.5 and 15 is
        // 1.5, so the result is not clamped.
        Assert.Equal(0.5f, op.ProgressOf(op.FromDouble(5), op.FromDouble(0), op.FromDouble(10)));
        Assert.Equal(1.5f, op.ProgressOf(op.FromDouble(15), op.FromDouble(0), op.FromDouble(10)));
    }

    [Theory]
    [InlineData("int")]
    [InlineData("long")]
    [InlineData("float")]
    [InlineData("double")]
    public void NumericOperation_WorksForEachNumberType(string kind)
    {
        // Attribute data cannot carry a generic argument, so a string picks the instantiation.
        switch (kind)
        {
            case "int": CheckOperation(NumericOperation<int>.Default, 3, 2); break;
            case "long": CheckOperation(NumericOperation<long>.Default, 3, 2); break;
            case "float": CheckOperation(NumericOperation<float>.Default, 3.5, 2.5); break;
            default: CheckOperation(NumericOperation<double>.Default, 3.5, 2.5); break;
        }
    }

    [Fact]
    public void NumericOperation_RejectsOtherTypesAndIntegerZeroDivisors()
    {
        // decimal has no Default; int division by zero throws, while float division gives infinity
        // per IEEE 754.
        Assert.Null(NumericOperation<decimal>.Default);
        Assert.Throws<DivideByZeroException>(() => NumericOperation<int>.Default.Divide(1, 0));
        Assert.Equal(float.PositiveInfinity, NumericOperation<float>.Default.Divide(1f, 0f));
    }

    [Fact]
    public void StateModifier_SortsLowerOrdersFirst()
    {
        var modifiers = new List<StateModifier>
        {
            new StateModifier(StateModifier.Type.PercentMul, 10f),
            new StateModifier(StateModifier.Type.Add, 5f, 3),
            new StateModifier(StateModifier.Type.PercentAdd, 20f),
            new StateModifier(StateModifier.Type.Add, 1f),
        };
        // Any StateModifier serves as the comparer; the default-order Add sorts first, then the
        // percent modifiers, and the Add given order 3 ends up last.
        modifiers.Sort(modifiers[0]);
        Assert.Equal(new[] { 0, 1, 2, 3 }, modifiers.Select(m => m.order));
        Assert.Equal(StateModifier.Type.Add, modifiers[0].type);
        Assert.Equal(5f, modifiers[3].value);
    }

    [Fact]
    public void RandomComparer_ShufflesInOneConsistentUniformOrder()
    {
        Host.Start();
        var comparer = new RandomComparer<string>();
        // An item compares equal to itself and swapping the arguments negates the result, as
        // List.Sort expects of a consistent comparer.
        Assert.Equal(0, comparer.Compare("a", "a"));
        Assert.Equal(-comparer.Compare("a", "b"), comparer.Compare("b", "a"));
        var counts = new Dictionary<string, int>();
        // 600 sorts of three items, each with a fresh comparer, should spread over all 3! = 6
        // orders, about 100 each.
        for (int i = 0; i < 600; i++)
        {
            var list = new List<string> { "a", "b", "c" };
            list.Sort(new RandomComparer<string>());
            string order = string.Concat(list);
            counts[order] = counts.TryGetValue(order, out int n) ? n + 1 : 1;
        }
        Assert.Equal(6, counts.Count);
        Assert.All(counts.Values, n => Assert.InRange(n, 60, 140));   // about 100 each
        // Shuffling 1000 ints must neither lose nor duplicate any: sorted back they equal 0..999.
        var many = Enumerable.Range(0, 1000).ToList();
        many.Sort(new RandomComparer<int>());
        Assert.Equal(Enumerable.Range(0, 1000), many.OrderBy(v => v));
    }
}
