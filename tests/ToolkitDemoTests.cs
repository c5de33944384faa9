/*
 * Builds small Unity object graphs in code and drives them through a simulated host to check the
 * combat demo, stat modifier arithmetic and the event handler components. Make, Ui and Add
 * assemble GameObjects, Field, Get and Set reach fields by reflection through the base-type chain,
 * and Listen hooks a Counter onto a named UnityEvent field so a test can assert how often it
 * fired. Tests that build scenes call Host.Start before creating objects, then advance time with
 * UnityHost.Run or Step and check state afterwards.
 */
using System;
using System.Reflection;
using TestDataDriven;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using DemoPlayer = TestDataDriven.Player;
using DemoSkillButton = TestDataDriven.SkillButton;

/// <summary>Toolkit demos: data-driven combat and handlers, with the scene-building helpers.</summary>
public class ToolkitDemoTests
{
    /// <summary>
    /// Creates the object with the given components and parents it; a null parent gives SetParent a
    /// null transform, which leaves the object at the scene root.
    /// </summary>
    public static GameObject Make(string name, GameObject parent, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent?.transform, false);
        return go;
    }

    /// <summary>
    /// The RectTransform is added at creation, so the remaining components are added afterwards
    /// onto an object that already has it; size sets a square sizeDelta, and 0 gives the canvas a
    /// zero size.
    /// </summary>
    public static GameObject Ui(string name, GameObject parent, float size, params Type[] types)
    {
        var go = Make(name, parent, typeof(RectTransform));
        ((RectTransform)go.transform).sizeDelta = new Vector2(size, size);
        foreach (var t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Adding the component while the object is inactive delays its Awake and OnEnable until
    /// reactivation, so setup can fill its fields first; the previous active state is restored, so
    /// on an already inactive object the component wakes later.
    /// </summary>
    public static T Add<T>(GameObject go, System.Action<T> setup) where T : Component
    {
        bool active = go.activeSelf;
        go.SetActive(false);
        var c = go.AddComponent<T>();
        setup(c);
        go.SetActive(active);
        return c;
    }

    /// <summary>
    /// GetField does not return private fields declared on a base class, so the lookup recurses
    /// into BaseType; if no type in the chain has the field, the recursion reaches a null type and
    /// throws NullReferenceException.
    /// </summary>
    static FieldInfo Field(Type t, string name)
    {
        var f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        return f ?? Field(t.BaseType, name);
    }

    /// <summary>
    /// Looks up the field on the runtime type of o, so fields of any subclass and its bases can be
    /// read.
    /// </summary>
    internal static object Get(object o, string name) { return Field(o.GetType(), name).GetValue(o); }

    internal static void Set(object o, string name, object value) { Field(o.GetType(), name).SetValue(o, value); }

    /// <summary>
    /// Hit matches parameterless events and Got&lt;T&gt; matches one-argument events; both just
    /// increment count, ignoring the argument.
    /// </summary>
    public class Counter
    {
        public int count;
        public void Hit() { count++; }
        public void Got<T>(T arg) { count++; }
    }

    /// <summary>Counts the calls of a UnityEvent or UnityEvent&lt;T&gt; field.</summary>
    public static Counter Listen(object owner, string eventField)
    {
        object ev = Get(owner, eventField);
        var counter = new Counter();
        // Walks up to the class directly derived from UnityEventBase, so a subclass of
        // UnityEvent<T> still exposes its generic argument.
        Type generic = ev.GetType();
        while (generic.BaseType != typeof(UnityEventBase)) generic = generic.BaseType;
        // For a generic event an UnityAction<T> is bound to Got<T> on the counter; since Got takes
        // one parameter, this fits events with a single type argument.
        Delegate call = generic.IsGenericType
            ? Delegate.CreateDelegate(typeof(UnityAction<>).MakeGenericType(generic.GetGenericArguments()),
                counter, typeof(Counter).GetMethod("Got").MakeGenericMethod(generic.GetGenericArguments()))
            : (UnityAction)counter.Hit;
        // The event is only known as object, so AddListener is found by name on its runtime type
        // and invoked reflectively.
        ev.GetType().GetMethod("AddListener").Invoke(ev, new object[] { call });
        return counter;
    }

    // ---- data-driven combat demo ----

    static T MakeRole<T>(string name, float x) where T : Role
    {
        // Built inactive so the role's fields are assigned before it wakes; the caller activates
        // it after wiring targets.
        var go = Ui(name, null, 100);
        go.SetActive(false);
        go.transform.position = new Vector3(x, 0f, 0f);
        var role = go.AddComponent<T>();
        role.body = Ui("Body", go, 100, typeof(Image));
        role.bodyImage = role.body.GetComponent<Image>();
        role.healthBar = Ui("Health", go, 100, typeof(Image)).GetComponent<Image>();
        role.actionBar = Ui("Action", go, 100, typeof(Image)).GetComponent<Image>();
        // Holo starts disabled; the Fury test expects Fury to enable it and its end to disable it
        // again.
        Ui("Holo", go, 120, typeof(Image), typeof(TweenFade)).GetComponent<Image>().enabled = false;
        return role;
    }

    /// <summary>
    /// Add fills every field before the button wakes, with the skill name as observableName and the
    /// role's GameObject as target.
    /// </summary>
    static DemoSkillButton MakeSkillButton(string skill, Role target)
    {
        var go = Ui(skill, null, 80, typeof(Image), typeof(Button));
        return Add<DemoSkillButton>(go, b =>
        {
            b.observableName = skill;
            b.target = target.gameObject;
            b.button = go.GetComponent<Button>();
            b.text = Ui("Text", go, 80, typeof(Text)).GetComponent<Text>();
            b.cover = Ui("Cover", go, 80, typeof(Image)).GetComponent<Image>();
        });
    }

    [Fact]
    public void RolesAutoAttackAndFuryRunsItsCourse()
    {
        Host.Start();
        var player = MakeRole<DemoPlayer>("Player", -200f);
        var enemy = MakeRole<Role>("Enemy", 200f);
        player.target = enemy;
        enemy.target = player;
        player.skillStateSpawner = SkillStateSpawner.instance;
        player.gameObject.SetActive(true);
        enemy.gameObject.SetActive(true);
        var fury = MakeSkillButton("Fury", player);

        UnityHost.Run(1.9f);
        // Player: 10 damage every 1 s; enemy: 8 every 1.5 s, each landing after the 0.25 s swing.
        Assert.Equal(190f, enemy.health.Value);
        Assert.Equal(92f, player.health.Value);
        Assert.Contains(HurtTextSpawner.instance.GetComponentsInChildren<Text>(true), t => t.text == "-10");
        Assert.Equal(2, PunchSpawner.instance.root.childCount);

        // The player was given the SkillStateSpawner, so the click also activates a state icon
        // under the spawner's root.
        Assert.True(UnityHost.Click(fury.gameObject));
        Assert.Equal(2f, player.datum.atkSpd);   // +100 % attack speed
        var holo = player.transform.Find("Holo").GetComponent<Image>();
        Assert.True(holo.enabled);
        var state = SkillStateSpawner.instance.root.GetChild(0).GetComponent<SkillState>();
        Assert.True(state.gameObject.activeSelf);

        float before = enemy.health.Value;
        // 5.1 s runs just past the 5 s the Fury effect lasts.
        UnityHost.Run(5.1f);
        // Twice as fast while Fury lasts (5 s): about ten hits instead of five.
        Assert.InRange(before - enemy.health.Value, 90f, 110f);
        // Once Fury ends it is fully undone: attack speed back to 1, holo hidden, the SkillFury
        // component removed and its icon deactivated.
        Assert.Equal(1f, player.datum.atkSpd);
        Assert.False(holo.enabled);
        Assert.Null(player.GetComponent<SkillFury>());
        Assert.False(state.gameObject.activeSelf);
        Assert.True(fury.cover.gameObject.activeSelf);   // cooldown is 10 s
        // 5.1 + 5 = 10.1 s after the click passes the 10 s cooldown, so the cover hides.
        UnityHost.Run(5f);
        Assert.False(fury.cover.gameObject.activeSelf);
    }

    [Fact]
    public void SmashFreezesItsTargetAndKillsAtZero()
    {
        Host.Start();
        var enemy = MakeRole<Role>("Enemy", 0f);
        var player = MakeRole<DemoPlayer>("Player", -200f);
        enemy.target = player;
        player.target = enemy;
        enemy.gameObject.SetActive(true);
        player.gameObject.SetActive(true);
        var smash = MakeSkillButton("Smash", enemy);   // no SkillStateSpawner on the enemy: no state icon

        Assert.True(UnityHost.Click(smash.gameObject));
        Assert.Equal(170f, enemy.health.Value);
        Assert.True(enemy.freezing);
        // While frozen the enemy's attack timer stays at 0; by 2.1 s after the click the freeze
        // has ended.
        UnityHost.Run(1.9f);
        Assert.Equal(0f, enemy.attackTime.Value);
        UnityHost.Run(0.2f);
        Assert.False(enemy.freezing);
        Assert.Null(UnityEngine.Object.FindObjectOfType<SkillState>());

        // Dropping health to 20 makes the next Smash lethal; the 8 s run lets the button be
        // clicked again.
        enemy.health.Value = 20f;
        UnityHost.Run(8f);
        Assert.True(UnityHost.Click(smash.gameObject));
        Assert.Equal(0f, enemy.health.Value);
        Assert.True(enemy.dead);
        // Once dead the role's attack timer stops advancing, so the value read here is unchanged
        // 2.5 s later.
        float attackTime = enemy.attackTime.Value;
        UnityHost.Run(2.5f);
        Assert.Equal(attackTime, enemy.attackTime.Value);
    }

    [Fact]
    public void StatModifiersApplyInStateModifierOrderWithPercentAddsSummed()
    {
        var stat = new ModifiableStat(10f);
        var add = new StateModifier(StateModifier.Type.Add, 5f);
        stat.AddModifier(add);
        stat.AddModifier(new StateModifier(StateModifier.Type.PercentAdd, 50f));
        stat.AddModifier(new StateModifier(StateModifier.Type.PercentMul, 100f));
        stat.AddModifier(new StateModifier(StateModifier.Type.PercentAdd, 50f));
        // Lowest order first: +5, then +100 % (the two 50 % summed, not 1.5 x 1.5), then x2.
        Assert.Equal(60f, stat.value);
        // Without the +5: 10 x 2 x 2 = 40, so the value is recomputed when a modifier is removed.
        stat.RemoveModifier(add);
        Assert.Equal(40f, stat.value);
    }

    // ---- handlers ----

    [Fact]
    public void HandlersFireTheirEvents()
    {
        Host.Start();
        var cameraGo = Make("Main Camera", null, typeof(Camera));
        cameraGo.transform.position = new Vector3(0f, 0f, -10f);

        var life = Make("Life", null);
        // Kept inactive while the counters attach, so onAwake, onStart and onEnable fire only
        // after they are listening.
        life.SetActive(false);
        var behaviour = life.AddComponent<BehaviourHandler>();
        var calls = new[] { "onAwake", "onStart", "onEnable", "onDisable", "onDestroy" };
        var counters = Array.ConvertAll(calls, c => Listen(behaviour, c));
        var delay = life.AddComponent<DelayHandler>();
        var delayed = Listen(delay, "onDelay");
        life.SetActive(true);
        delay.InvokeDelay(0.5f);
        delay.InvokeDelay(0.5f);   // each call schedules one more
        // Neither 0.5 s delay has elapsed at 0.4 s; by 0.6 s both have fired.
        UnityHost.Run(0.4f);
        Assert.Equal(0, delayed.count);
        UnityHost.Run(0.2f);
        Assert.Equal(2, delayed.count);
        // Deactivating fires onDisable and DestroySelf leads to onDestroy after one Step, each
        // lifecycle event counted once.
        life.SetActive(false);
        behaviour.DestroySelf();
        UnityHost.Step();
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, Array.ConvertAll(counters, c => c.count));
        // DestroySelf removes only the BehaviourHandler; the GameObject and its other components
        // stay.
        Assert.NotNull(life.GetComponent<DelayHandler>());

        var mouse = Make("Button", null, typeof(BoxCollider2D)).AddComponent<MouseHandler>();
        var mouseCalls = Array.ConvertAll(new[] { "onMouseDown", "onMouseDrag", "onMouseUp" }, c => Listen(mouse, c));
        // The button is held over three 1/60 s frames, then one frame while mouseDisabled is set,
        // then released.
        UnityHost.SetMouse(new Vector3(540f, 960f, 0f), true);
        UnityHost.Run(3f / 60f);
        mouse.mouseDisabled = true;   // dropped while disabled
        UnityHost.Step();
        mouse.mouseDisabled = false;
        UnityHost.SetMouse(new Vector3(540f, 960f, 0f), false);
        UnityHost.Step();
        Assert.Equal(new[] { 1, 2, 1 }, Array.ConvertAll(mouseCalls, c => c.count));

        var canvas = Ui("Canvas", null, 0, typeof(Canvas));
        var item = Ui("Item", canvas, 80, typeof(Image), typeof(DragHandler));
        item.transform.position = new Vector3(100f, 100f, 0f);
        // The item is dragged from its own position to the slot's centre, so the slot's
        // DropHandler is under the pointer on release and receives the item GameObject.
        var slot = Ui("Slot", canvas, 200, typeof(Image), typeof(DropHandler));
        slot.transform.position = new Vector3(500f, 500f, 0f);
        var drag = item.GetComponent<DragHandler>();
        var dragCalls = Array.ConvertAll(new[] { "onBeginDrag", "onDrag", "onEndDrag" }, c => Listen(drag, c));
        GameObject dropped = null;
        slot.GetComponent<DropHandler>().onDrop.AddListener(g => dropped = g);
        Assert.True(UnityHost.Drag(item, new Vector2(100f, 100f), new Vector2(500f, 500f), 0.1f));
        Assert.Equal(new[] { 1, 6, 1 }, Array.ConvertAll(dragCalls, c => c.count));
        Assert.Same(item, dropped);
    }

    /// <summary>
    /// flat picks a BoxCollider2D with Rigidbody2D, otherwise the 3D pair, and isTrigger is set on
    /// whichever collider type was added.
    /// </summary>
    static GameObject Body(string name, bool flat, bool trigger, int layer, float x)
    {
        var go = Make(name, null, flat ? typeof(BoxCollider2D) : typeof(BoxCollider), flat ? typeof(Rigidbody2D) : typeof(Rigidbody));
        go.layer = layer;
        go.transform.position = new Vector3(x, 0f, 0f);
        if (flat) go.GetComponent<Collider2D>().isTrigger = trigger;
        else go.GetComponent<Collider>().isTrigger = trigger;
        return go;
    }

    [Theory]
    [InlineData(typeof(TriggerHandler), "onTrigger", "")]
    [InlineData(typeof(Trigger2DHandler), "onTrigger", "2D")]
    [InlineData(typeof(CollisionHandler), "onCollision", "")]
    [InlineData(typeof(Collision2DHandler), "onCollision", "2D")]
    public void ContactHandlersFilterByLayerAndLatchOnce(Type handlerType, string prefix, string suffix)
    {
        Host.Start();
        // Trigger variants make the zone a trigger; collision variants leave it solid.
        bool flat = suffix == "2D";
        var zone = Body("Zone", flat, prefix == "onTrigger", 0, 0f);
        var handler = zone.AddComponent(handlerType);
        int animal = LayerMask.NameToLayer("Animal");
        Set(handler, "enterLayerMask", (LayerMask)(1 << animal));
        Set(handler, "stayLayerMask", (LayerMask)(1 << animal));
        Set(handler, "exitLayerMask", (LayerMask)LayerMask.GetMask("Plane"));   // exit only for another layer
        Set(handler, "enterTriggerOnce", true);
        var enter = Listen(handler, prefix + "Enter" + suffix);
        var stay = Listen(handler, prefix + "Stay" + suffix);
        var exit = Listen(handler, prefix + "Exit" + suffix);
        // The sheep starts at x = 5, outside the zone at the origin.
        var sheep = Body("Sheep", flat, false, animal, 5f);
        // Two cycles of moving into the zone and out again, each position held for 0.1 s, so a
        // second enter is possible.
        for (int pass = 0; pass < 2; pass++)
        {
            sheep.transform.position = Vector3.zero;
            UnityHost.Run(0.1f);
            sheep.transform.position = new Vector3(5f, 0f, 0f);
            UnityHost.Run(0.1f);
        }
        Assert.Equal(1, enter.count);   // latched after the first enter
        Assert.True(stay.count >= 6);
        Assert.Equal(0, exit.count);
    }
}
