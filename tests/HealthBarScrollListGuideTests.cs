using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The toolkit's health bar demo, scroll list and guides.</summary>
public class HealthBarScrollListGuideTests
{
    /// <summary>An inactive UI object with the components; activate it once its fields are set.</summary>
    static GameObject UI(string name, Transform parent, params Type[] components)
    {
        // Creating the object with a RectTransform makes it a UI element from the start, so the
        // anchors, pivot and size set later are meaningful.
        var go = new GameObject(name, typeof(RectTransform));
        // Deactivating before any AddComponent keeps the new components from running Awake or
        // OnEnable until the caller has filled in their fields.
        go.SetActive(false);
        // Passing false for worldPositionStays keeps the local position and size unchanged rather
        // than compensating for the parent's transform; with a null parent the object stays at the
        // scene root.
        if (parent != null) go.transform.SetParent(parent, false);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    static T Button<T>(string name, Transform parent, Action<T> set) where T : Component
    {
        // Image gives the button a graphic that raycasts can hit, and Button makes it clickable; T
        // is the behaviour under test that reacts to the click.
        var go = UI(name, parent, typeof(Image), typeof(Button), typeof(T));
        set(go.GetComponent<T>());
        // Activation comes only after set has run, so T starts up with the fields the caller
        // chose.
        go.SetActive(true);
        return go.GetComponent<T>();
    }

    // ---- health bar demo ----

    static HealthBar HealthBarDemo(Transform canvas)
    {
        var bar = UI("HealthBar", canvas, typeof(HealthBar)).GetComponent<HealthBar>();
        // The three children are the two fill images and the number text that HealthBar drives.
        bar.primaryBar = UI("Primary", bar.transform, typeof(ProgressImage)).GetComponent<ProgressImage>();
        bar.secondaryBar = UI("Secondary", bar.transform, typeof(ProgressImage)).GetComponent<ProgressImage>();
        bar.healthText = UI("Text", bar.transform, typeof(FloatText)).GetComponent<FloatText>();
        bar.hpDisplayType = HealthBar.HPDisplayType.HPwithMaxHP;
        // The format prints hp and max hp with no decimals, so hp 80 of 100 reads "80/100".
        bar.hpTextFormat = "{0:F0}/{1:F0}";
        // Children are marked active while the bar is still off, so the one activation below
        // brings the whole hierarchy up together.
        foreach (Transform child in bar.transform) child.gameObject.SetActive(true);
        bar.gameObject.SetActive(true);
        return bar;
    }

    [Fact]
    public void HealthBar_HurtAndHealButtonsMoveTheBarsInTurn()
    {
        Host.Start();
        var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).transform;
        var bar = HealthBarDemo(canvas);
        var hurt = Button<TestHurtButton>("Hurt", canvas, b => b.healthBar = bar);
        var heal = Button<TestHealButton>("Heal", canvas, b => b.healthBar = bar);
        UnityHost.Step();
        // After one frame the bar shows its starting full health.
        Assert.Equal("100/100", bar.healthText.text);

        // A hurt takes 20 off 100 at once and tints the secondary bar with hurtColor right away.
        Assert.True(UnityHost.Click(hurt.gameObject));
        Assert.Equal(80f, bar.hp);
        Assert.Equal(bar.hurtColor, bar.secondaryBar.color);
        UnityHost.Run(0.5f, 0.25f);
        // Half a second later the primary bar already sits at the new 0.8, while the secondary
        // still trails above 0.85.
        Assert.Equal(0.8f, bar.primaryBar.fillAmount, 3);
        Assert.True(bar.secondaryBar.fillAmount > 0.85f);
        Assert.Equal("80/100", bar.healthText.text);
        UnityHost.Run(0.5f, 0.25f);
        // Another half second lets the trailing secondary bar catch up to 0.8.
        Assert.Equal(0.8f, bar.secondaryBar.fillAmount, 3);

        // The heal adds 15, from 80 to 95, and tints the secondary bar with healColor.
        Assert.True(UnityHost.Click(heal.gameObject));
        Assert.Equal(95f, bar.hp);
        Assert.Equal(bar.healColor, bar.secondaryBar.color);
        // On healing the roles swap: the secondary bar leads to 0.95 while the primary bar is
        // still below 0.9, and the primary catches up later.
        UnityHost.Run(0.5f, 0.25f);
        Assert.Equal(0.95f, bar.secondaryBar.fillAmount, 3);
        Assert.True(bar.primaryBar.fillAmount < 0.9f);
        UnityHost.Run(0.5f, 0.25f);
        Assert.Equal(0.95f, bar.primaryBar.fillAmount, 3);
        Assert.Equal("95/100", bar.healthText.text);
    }

    [Fact]
    public void HealthBar_StopsAtFullAndAtZeroWhereItDiesOnce()
    {
        Host.Start();
        var bar = HealthBarDemo(new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).transform);
        int deaths = 0, fulls = 0;
        bar.onDead.AddListener(() => deaths++);
        bar.onFull.AddListener(() => fulls++);
        bar.SetHP(90f, 100f);
        // A heal of -30 from 90 still ends at the 100 maximum, and onFull fires once.
        bar.Heal(-30f);
        Assert.Equal(100f, bar.hp);
        Assert.Equal(1, fulls);
        bar.Hurt(40f);
        bar.Heal(10f);
        // 100 less 40 plus 10 leaves 70 of 100, a fill of 0.7.
        Assert.Equal(0.7f, bar.primaryBar.fillAmount, 3);
        // A hurt of exactly the hp left is lethal.
        bar.Hurt(70f);
        // Once dead, a further hurt and a heal leave hp at 0, and onDead has still fired just
        // once.
        bar.Hurt(1f);
        bar.Heal(50f);
        Assert.Equal(0f, bar.hp);
        Assert.True(bar.dead);
        Assert.Equal(1, deaths);
    }

    // ---- scroll list ----

    static RectTransform Rect(GameObject go, Vector2 anchor, Vector2 pivot, Vector2 position, Vector2 size)
    {
        var rect = (RectTransform)go.transform;
        // With both anchors at one point, sizeDelta is the rect's actual size, so the sizes given
        // here are pixels.
        rect.anchorMin = rect.anchorMax = anchor;
        rect.pivot = pivot;
        rect.anchoredPosition = position;
        rect.sizeDelta = size;
        return rect;
    }

    /// <summary>A scroll view of 350x350 at the screen centre that snaps items to its first row or column; wrapped, the
    /// scroll rect moves a holder of the items' content, sized to hold five items.</summary>
    static ScrollList ScrollView(string itemPrefab, string layout, int itemCount, bool wrapped = false)
    {
        bool horizontal = layout == "horizontal";
        // Horizontal lists start at the left middle and the others at the top centre, so content
        // grows away from that edge.
        var start = horizontal ? new Vector2(0f, 0.5f) : new Vector2(0.5f, 1f);
        var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).transform;
        var view = UI("ScrollView", canvas, typeof(Image), typeof(ScrollRect), typeof(ScrollList));
        Rect(view, new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.5f), Vector2.zero, new Vector2(350f, 350f));
        var viewport = UI("Viewport", view.transform, typeof(Image));
        Rect(viewport, new Vector2(0.5f, 0.5f), new Vector2(0.5f, 0.5f), Vector2.zero, new Vector2(350f, 350f));
        // When wrapped, the holder sits between viewport and content; 350 by 540 fits five items
        // of 100 with four gaps of 10.
        var holder = wrapped ? UI("Holder", viewport.transform) : viewport;
        if (wrapped) Rect(holder, start, start, Vector2.zero, new Vector2(350f, 540f));
        // The layout string picks the group: "grid" gives a grid, "horizontal" a horizontal group,
        // anything else a vertical one.
        var content = UI("Content", holder.transform, layout == "grid" ? typeof(GridLayoutGroup)
            : horizontal ? typeof(HorizontalLayoutGroup) : typeof(VerticalLayoutGroup), typeof(ContentSizeFitter));
        Rect(content, start, start, Vector2.zero, new Vector2(350f, 350f));
        var snap = UI("SnapCenter", viewport.transform);
        // The snap point is a 100-unit square whose centre lies 50 units in from the start edge,
        // at the middle of the first item's slot.
        Rect(snap, start, new Vector2(0.5f, 0.5f), horizontal ? new Vector2(50f, 0f) : new Vector2(0f, -50f), new Vector2(100f, 100f));
        if (layout == "grid")
        {
            var grid = content.GetComponent<GridLayoutGroup>();
            grid.cellSize = new Vector2(100f, 100f);
            grid.spacing = new Vector2(10f, 10f);
            grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
            // Three fixed columns of 100-unit cells with 10-unit gaps.
            grid.constraintCount = 3;
        }
        else
        {
            content.GetComponent<HorizontalOrVerticalLayoutGroup>().spacing = 10f;
        }
        var fitter = content.GetComponent<ContentSizeFitter>();
        // The fitter sizes the content along the scroll axis only, so its length follows the
        // number of items laid out.
        if (horizontal) fitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        else fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        var scrollRect = view.GetComponent<ScrollRect>();
        scrollRect.horizontal = horizontal;
        scrollRect.vertical = !horizontal;
        scrollRect.viewport = (RectTransform)viewport.transform;
        // Wrapped, the scroll rect drags the holder; otherwise it moves the content directly,
        // while ScrollList always lays items into the content.
        scrollRect.content = (RectTransform)(wrapped ? holder : content).transform;
        var list = view.GetComponent<ScrollList>();
        list.itemPrefab = Resources.Load<GameObject>("Items/" + itemPrefab);
        list.content = (RectTransform)content.transform;
        list.snapCenter = (RectTransform)snap.transform;
        list.itemCount = itemCount;
        // The buttons are wired to ScrollList's scroll methods before activation and are named so
        // tests can click them by path.
        list.backwardButton = Button<Button>("Backward", canvas, b => b.onClick.AddListener(list.ScrollBackward));
        list.forwardButton = Button<Button>("Forward", canvas, b => b.onClick.AddListener(list.ScrollForward));
        // The view is activated last, after its children, so ScrollList starts with the whole
        // hierarchy live; when not wrapped, holder is the viewport itself.
        foreach (var go in new[] { viewport, holder, content, snap, view }) go.SetActive(true);
        return list;
    }

    static string Names(Transform content)
    {
        // Child names in sibling order, joined by commas, for example "1,2,3,4,5".
        var names = new string[content.childCount];
        for (int i = 0; i < names.Length; i++) names[i] = content.GetChild(i).name;
        return string.Join(",", names);
    }

    [Theory]
    [InlineData("TestListItem", "vertical", false)]
    [InlineData("TestGridItem", "horizontal", false)]
    [InlineData("TestListItem", "vertical", true)]
    public void ScrollList_FillsSnapsScrollsAndRecyclesItems(string itemPrefab, string layout, bool wrapped)
    {
        Host.Start();
        var list = ScrollView(itemPrefab, layout, 10, wrapped);
        var moved = list.GetComponent<ScrollRect>().content;
        // One step forward moves the scrolled rect 250 to the left when horizontal or 250 up when
        // vertical.
        var forward = layout == "horizontal" ? new Vector2(-250f, 0f) : new Vector2(0f, 250f);
        // Dividing the dot product by 250 gives the distance moved along the forward direction in
        // pixels; a vertical anchoredPosition of (0, 550) gives 550*250/250 = 550.
        Func<float> scrolled = () => Vector2.Dot(moved.anchoredPosition, forward) / 250f;
        UnityHost.Run(1f);
        // Ten items are shown through five recycled children named after the item each currently
        // holds.
        Assert.Equal("1,2,3,4,5", Names(list.content));
        if (itemPrefab == "TestListItem")
        {
            Assert.Equal("12", list.content.GetChild(3).Find("Thumbs/Thumb3").GetComponent<Image>().sprite.name);
            Assert.False(list.content.GetChild(4).Find("Thumbs/Thumb1").gameObject.activeSelf);
        }
        // At index 0 there is nothing behind, so the backward button is hidden.
        Assert.Equal(0, list.currentIndex);
        Assert.False(list.backwardButton.gameObject.activeSelf);

        // The buttons recycle items as they scroll and keep their target while the items move.
        Action<string, int> press = (button, times) =>
        {
            for (int i = 0; i < times; i++)
            {
                Host.Click(button);
                UnityHost.Run(1f);
            }
        };
        // Five forward snaps of 110 each (an item of 100 plus a gap of 10) reach 550, with the
        // window on items 6 to 10.
        press("Forward", 5);
        Assert.Equal("6,7,8,9,10", Names(list.content));
        Assert.Equal("10", list.content.GetChild(4).Find("Name").GetComponent<Text>().text);
        Assert.Equal(550f, scrolled(), 0);
        // Two more forwards and two backwards end at the same 550 offset, yet the recycled window
        // is now items 5 to 9.
        press("Forward", 2);
        press("Backward", 2);
        Assert.Equal("5,6,7,8,9", Names(list.content));
        Assert.Equal(550f, scrolled(), 0);

        // A fling stops where the content ends: the last item at the viewport's far edge, or the first item.
        var center = new Vector2(540f, 960f);
        // A drag of 1.2 steps, 300 pixels in a tenth of a second, throws the list as a fling.
        UnityHost.Drag(list.gameObject, center, center + forward * 1.2f, 0.1f);
        UnityHost.Run(3f);
        Assert.Equal("6,7,8,9,10", Names(list.content));
        // Ten items take 10*100 + 9*10 = 1090, less the 350 viewport, so the fling stops at 740.
        Assert.Equal(740f, scrolled(), 0);
        UnityHost.Drag(list.gameObject, center, center - forward * 1.2f, 0.1f);
        UnityHost.Run(3f);
        Assert.Equal("1,2,3,4,5", Names(list.content));
        Assert.Equal(0f, scrolled(), 0);
        // Scrolling to index 3 snaps that item to the snap point: 3*110 = 330.
        list.Scroll(3, list.snapSpeed);
        UnityHost.Run(1f);
        Assert.Equal("4,5,6,7,8", Names(list.content));
        Assert.Equal(330f, scrolled(), 0);
        // The moved rect grows and shrinks with the recycling, whatever holds the items.
        Assert.Equal(list.content.sizeDelta, moved.sizeDelta);
    }

    [Fact]
    public void ScrollList_GridItemsPickAvatarsAndIgnoreScrollsOutOfRange()
    {
        Host.Start();
        var list = ScrollView("TestGridItem", "grid", 12);
        UnityHost.Run(1f);
        // The grid keeps all twelve items as children, four rows of three.
        Assert.Equal(12, list.content.childCount);
        Assert.Equal("7", list.content.GetChild(6).GetComponent<TestGridItem>().thumbImage.sprite.name);
        // The click on the item named "5" is not handled, while the one on "1" sets the player's
        // avatar.
        Assert.False(UnityHost.Click(Host.Find("5")));
        Host.Click("1");
        Assert.Equal("thumbs/1", SocialManager.instance.playerAvatarName.Value);
        // Index 12 is past the last item and -1 before the first, so neither scroll moves the
        // content from 0.
        list.Scroll(12);
        list.Scroll(-1, 10f);
        UnityHost.Run(0.5f);
        Assert.Equal(0f, list.content.anchoredPosition.y, 2);
    }

    // ---- guides ----

    static void GuideScenes(params string[] guidePaths)
    {
        // The guide scene holds the two buttons the guide points at, a tagged main camera and a
        // red sprite at (1, -2) in world space.
        UnityHost.RegisterScene("TestGuide", () =>
        {
            var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).transform;
            Button<OpenPanelButton>("OpenPanelButton", canvas, b => b.panelName = "TestGuidePanel");
            Button<SceneButton>("SceneButton", canvas, b => b.targetScene = "TestGuideScene");
            new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
            var sprite = new GameObject("Sprite", typeof(SpriteRenderer));
            sprite.transform.position = new Vector3(1f, -2f, 0f);
            sprite.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Coin");
            sprite.GetComponent<SpriteRenderer>().color = Color.red;
            var manager = new GameObject("GuideManager");
            // The manager is made inactive so guidePaths is set before its start-up code runs.
            manager.SetActive(false);
            manager.AddComponent<GuideManager>().guidePaths = guidePaths;
            manager.SetActive(true);
        });
        UnityHost.RegisterScene("TestGuideScene", () =>
        {
            // The second scene has a single back button returning to the guide scene.
            new GameObject("TestGuideScene", typeof(TestGuideScene));
            var canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas)).transform;
            Button<SceneButton>("BackButton", canvas, b => b.targetScene = "TestGuide");
        });
        UnityEngine.SceneManagement.SceneManager.LoadScene("TestGuide");
    }

    static bool Active(string name)
    {
        var go = GameObject.Find(name);
        // Unlike Host.Find, this returns false rather than failing when the object is absent.
        return go != null && go.activeInHierarchy;
    }

    static void ClickWhenShown(string path)
    {
        // The short run lets the guide step appear before the click; the one after lets the next
        // step settle.
        UnityHost.Run(0.2f);
        Assert.True(GuideCanvas.guiding, "guide shown for " + path);
        Host.Click(path);
        UnityHost.Run(0.2f);
    }

    [Fact]
    public void TestGuide_LeadsThroughItsStepsOnceAndIsSaved()
    {
        var save = Host.Start();
        GuideScenes("Guides/TestGuide");
        UnityHost.Run(0.6f);
        // After 0.6 seconds the guide is on its first step, OpenPanel.
        Assert.True(Active("TestGuide/OpenPanel"));
        UnityHost.Run(0.2f);
        var button = Host.Find("OpenPanelButton").transform as RectTransform;
        var highlight = Singleton<GuideCanvas>.instance.GetComponentInChildren<GuideHighlight>();
        // The highlight covers exactly the button's world rect.
        Assert.Equal(button.GetWorldRect(), highlight.rectTransform.GetWorldRect());
        Assert.Equal(1, Host.Find("GuideCanvas/Hints").transform.childCount);
        var mask = Host.Find("GuideCanvas/Mask").GetComponent<GuideMask>();
        // At the highlighted button the mask does not catch the raycast, so the click goes
        // through; 300 units away it blocks input.
        Assert.False(mask.IsRaycastLocationValid(button.position, null));
        Assert.True(mask.IsRaycastLocationValid(button.position + new Vector3(300f, 300f, 0f), null));

        int coins = DataManager.instance.iCoins.Value;
        ClickWhenShown("OpenPanelButton");
        Assert.True(Active("TestGuide/SignIn"));
        ClickWhenShown("TestGuidePanel/YesButton");
        // The sign-in step's Yes button grants 100 coins.
        Assert.Equal(coins + 100, DataManager.instance.iCoins.Value);
        ClickWhenShown("SceneButton");
        Assert.True(Active("TestGuide/GoBack"));
        ClickWhenShown("BackButton");
        UnityHost.Run(0.2f);
        Assert.True(Active("TestGuide/Tint"));
        Assert.True(GuideCanvas.guiding);
        // The highlight covers the sprite where the camera shows it: one unit square around (732, 576) on screen.
        highlight = Singleton<GuideCanvas>.instance.GetComponentInChildren<GuideHighlight>();
        Assert.Equal(new Rect(636f, 480f, 192f, 192f), highlight.rectTransform.GetWorldRect());
        // Turning the sprite white ends the Tint step and with it the guide, which is hidden and
        // saved as done.
        Host.Find("Sprite").GetComponent<SpriteRenderer>().color = Color.white;
        UnityHost.Run(0.2f);
        Assert.False(GuideCanvas.guiding);
        Assert.False(Active("TestGuide"));
        Assert.True(EzPrefs.GetBool("TestGuide", false, true));

        // Restarting on the same save folder, the completed guide does not appear again.
        Host.Start(save);
        GuideScenes("Guides/TestGuide");
        UnityHost.Run(1.5f);
        Assert.False(Active("TestGuide"));
    }

    [Fact]
    public void GuideManager_SkipsMissingGuidesAndShowsOnePerCheckInOrder()
    {
        Host.Start();
        // The missing path is skipped, and the guides show one at a time in the order given.
        GuideScenes("Guides/Missing", "Guides/TestGuide", "Guides/SpriteGuide");
        UnityHost.Run(0.6f);
        Assert.True(Active("GuideManager/TestGuide"));
        Assert.False(Active("GuideManager/SpriteGuide"));
        UnityHost.Run(0.5f);
        // Half a second later the second guide is shown as well.
        Assert.True(Active("GuideManager/SpriteGuide"));
    }
}
