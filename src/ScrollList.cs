/*
 * Turns a single-axis ScrollRect into a snapping list of ScrollListItem children that creates only
 * enough items to cover the viewport and then recycles them. Each frame, Fill adds items until
 * content outgrows the viewport, and CheckState reads the scroll direction from the content's
 * movement. CheckScroll then scales items by distance from snapCenter and moves content toward a
 * requested or nearest item. While there are fewer children than itemCount, Adjust moves a line of
 * items from the end that left view to the other end and shifts the layout padding by one line.
 * scrollIndex and currentIndex are child positions, not data indices.
 */
using UGUI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollList : MonoBehaviour {
    public enum State {
        Idle,
        Forward,
        Backward
    }
    public GameObject itemPrefab;
    public RectTransform content;
    public RectTransform snapCenter;
    public int initIndex;
    public Button backwardButton;
    public Button forwardButton;

    public bool dragging;
    public float snapSpeed = 10;
    public float stopSpeed = 1000;
    public float minScale = 0.75f;
    public float maxScale = 1;

    public int itemCount = 1;
    /// <summary>
    /// Child position of a pending Scroll target; -1 means none. Recycling shifts it by
    /// constraintCount so it keeps pointing at the same child.
    /// </summary>
    protected int scrollIndex = -1;
    /// <summary>
    /// Items per line: the GridLayoutGroup's constraintCount, otherwise 1.
    /// </summary>
    protected int constraintCount = 1;
    /// <summary>
    /// Sign convention for CheckState and padding. Forward means content x falling or content y
    /// rising, and with x 1 and y -1 the recycled padding goes on the left or top.
    /// </summary>
    protected Vector2 direction = new Vector2(1, -1);
    protected Vector2 itemSize;
    protected Vector2 itemSpacing;
    /// <summary>
    /// Stride of one line, e.g. 100-wide cells with 10 spacing give 110 per column.
    /// </summary>
    protected Vector2 itemOffset;
    protected Vector2 emptySize;
    protected Vector2 contentSize;
    /// <summary>
    /// The ScrollRect's own content, which may differ from the content field; when it does, its
    /// size changes by one stride with each recycle.
    /// </summary>
    protected RectTransform rectTransform;
    protected ContentSizeFitter sizeFitter;
    protected LayoutGroup contentLayoutGroup;
    protected ScrollRect scrollRect;
    protected RectTransform item;
    protected Vector2 viewportSize;
    protected float scrollSpeed;
    protected bool reversed;
    /// <summary>
    /// Once set, no more items are created; the existing ones are only recycled.
    /// </summary>
    protected bool outOfViewportRange;
    
    public State state;
    public int currentIndex { get; protected set; }

    /// <summary>
    /// Set by the first Drag or Scroll call; CheckState does nothing before that.
    /// </summary>
    private bool dragged;
    private Vector2 lastPosition;

    public bool scrolling {
        // Uses the same stopSpeed threshold below which CheckScroll may snap.
        get { return scrollRect.velocity.magnitude >= stopSpeed; }
    }

    protected Rect viewportRect {
        get { return scrollRect.viewport.GetWorldRect(); }
    }

    protected ScrollListItem firstItem {
        get { return content.childCount > 0 ? content.GetChild(0).GetComponent<ScrollListItem>() : null; }
    }

    protected ScrollListItem lastItem {
        get { return content.childCount > 0 ? content.GetChild(content.childCount - 1).GetComponent<ScrollListItem>() : null; }
    }

    /// <summary>
    /// Adds an EventTrigger to the ScrollRect if it has none, and routes drag begin, drag and end
    /// to the handlers below.
    /// </summary>
    void BindDragEvents() {
        EventTrigger eventTrigger = scrollRect.GetComponent<EventTrigger>();
        if (eventTrigger == null) {
            eventTrigger = scrollRect.gameObject.AddComponent<EventTrigger>();
        }
        eventTrigger.BindEvent(EventTriggerType.BeginDrag, BeginDrag);
        eventTrigger.BindEvent(EventTriggerType.Drag, Drag);
        eventTrigger.BindEvent(EventTriggerType.EndDrag, EndDrag);
    }

    /// <summary>
    /// Needs a ScrollRect on this object and a LayoutGroup on content that is a GridLayoutGroup or
    /// a HorizontalOrVerticalLayoutGroup; any other layout group makes the cast below throw.
    /// </summary>
    protected virtual void Awake() {
        scrollRect = GetComponent<ScrollRect>();
        rectTransform = scrollRect.content;
        sizeFitter = content.GetComponent<ContentSizeFitter>();
        contentLayoutGroup = content.GetComponent<LayoutGroup>();
        item = (RectTransform)itemPrefab.transform;
        GridLayoutGroup grid = contentLayoutGroup as GridLayoutGroup;
        if (grid != null) {
            itemSize = grid.cellSize;
            itemSpacing = grid.spacing;
            constraintCount = grid.constraintCount;
        } else {
            // Non-grid layouts have a single spacing value, so it is used on both axes, and
            // itemSize comes from the prefab's sizeDelta.
            itemSize = item.sizeDelta;
            itemSpacing = Vector2.one * ((HorizontalOrVerticalLayoutGroup)contentLayoutGroup).spacing;
        }
        itemOffset = itemSize + itemSpacing;
        BindDragEvents();
    }

    protected virtual void Start() {
        viewportSize = scrollRect.viewport.rect.size;
        // Only one scroll axis is set up; a ScrollRect that scrolls both ways logs an error and
        // gets no initial items.
        if (scrollRect.horizontal && scrollRect.vertical) {
            Debug.LogError("ScrollList cannot support to scroll both horizontal and vertical");
        } else if (scrollRect.horizontal) {
            InitHorizontal();
        } else if (scrollRect.vertical) {
            InitVertical();
        }

        // An initIndex beyond the children created so far is ignored; otherwise CheckScroll jumps
        // to it at speed 0.
        Scroll(initIndex);
    }

    void InitHorizontal() {
        // Cross-axis size of the content: 3 rows of 100 with 10 spacing give 320.
        contentSize.y = itemSize.y * constraintCount + itemSpacing.y * (constraintCount - 1);
        int childCount = content.childCount;
        // Reuses children already under content, instantiates the rest, and stops at itemCount or
        // once content is wider than the viewport.
        for (int i = 0; i < itemCount && !outOfViewportRange; i++) {
            ScrollListItem scrollListItem = i < childCount
                ? content.GetChild(i).GetComponent<ScrollListItem>()
                : Instantiate(item.gameObject).GetComponent<ScrollListItem>();
            if (i >= childCount) {
                scrollListItem.transform.SetParent(content, false);
            }
            scrollListItem.Init(i);

            // processing width of content
            if ((i + 1) % constraintCount == 0) {
                // Width grows once per complete column, and the check runs before that column is
                // added. With a 500 viewport, 100-wide items, 10 spacing and one row, widths go
                // 100, 210, 320, 430, 540; the sixth item sees 540 > 500, sets the flag, and the
                // loop ends with six items. A trailing partial column adds no width.
                if (contentSize.x > viewportSize.x) {
                    outOfViewportRange = true;
                }
                if (i / constraintCount > 0) {
                    contentSize.x += itemSpacing.x;
                }
                contentSize.x += itemSize.x;
            }
        }

        sizeFitter.SetLayoutHorizontal();
    }

    /// <summary>
    /// Mirrors InitHorizontal with the axes swapped: width from constraintCount columns, and height
    /// growing per complete row.
    /// </summary>
    void InitVertical() {
        contentSize.x = itemSize.x * constraintCount + itemSpacing.x * (constraintCount - 1);
        int childCount = content.childCount;
        for (int i = 0; i < itemCount && !outOfViewportRange; i++) {
            ScrollListItem scrollListItem = i < childCount
                ? content.GetChild(i).GetComponent<ScrollListItem>()
                : Instantiate(item.gameObject).GetComponent<ScrollListItem>();
            if (i >= childCount) {
                scrollListItem.transform.SetParent(content, false);
            }
            scrollListItem.Init(i);

            // processing height of content
            if ((i + 1) % constraintCount == 0) {
                if (contentSize.y > viewportSize.y) {
                    outOfViewportRange = true;
                }
                if (i / constraintCount > 0) {
                    contentSize.y += itemSpacing.y;
                }
                contentSize.y += itemSize.y;
            }
        }

        sizeFitter.SetLayoutVertical();
    }
    
    void Update() {
        // Fill adds at most two items a frame, so a long list fills over several frames; Adjust
        // runs only while not every data index has a child of its own.
        Fill();
        CheckState();
        CheckScroll();

        if (content.childCount < itemCount) {
            Adjust();
        }
    }

    /// <summary>
    /// Runs after CheckSnap has made every child non-interactable. A pending target is made
    /// interactable and driven toward; otherwise the nearest child is made interactable.
    /// </summary>
    void CheckScroll() {
        int snapIndex = CheckSnap();
        if (scrollIndex >= 0) {
            content.GetChild(scrollIndex).GetComponent<CanvasGroup>().interactable = true;
            ScrollToTarget();
            // Arrival means the target has become the child nearest snapCenter.
            if (snapIndex == scrollIndex) { // reach target
                scrollIndex = -1;
            }
        } else if (snapIndex >= 0) {
            content.GetChild(snapIndex).GetComponent<CanvasGroup>().interactable = true;
            // Snapping waits until the user lets go and the fling slows below stopSpeed, leaving
            // the ScrollRect's own motion alone until then.
            if (!dragging && scrollRect.velocity.magnitude < stopSpeed) {
                ScrollToSnap(snapIndex);
            }
        }
    }
    
    /// <summary>
    /// Returns the child nearest snapCenter along the scroll axis in world space, or -1 when
    /// snapCenter is unset or content is empty. On the way it rescales every child by its distance.
    /// </summary>
    int CheckSnap() {
        int snapIndex = -1;
        if (snapCenter != null) {
            float minDisplacement = float.MaxValue;
            float displacement = minDisplacement;
            for (int i = 0; i < content.childCount; i++) {
                RectTransform child = content.GetChild(i).GetComponent<RectTransform>();
                child.GetComponent<CanvasGroup>().interactable = false;
                float scale = maxScale;
                if (scrollRect.horizontal) {
                    displacement = Mathf.Abs(snapCenter.position.x - child.position.x);
                    float size = snapCenter.sizeDelta.x * snapCenter.lossyScale.x;
                    if (minScale != maxScale) {
                        // Scale falls linearly from maxScale at the center to minScale one
                        // snapCenter size away. With a range of 0.75 to 1 and a 200-wide
                        // snapCenter, a child 100 away gets 0.875, and one 200 or more away gets
                        // 0.75.
                        scale = Mathf.Max(minScale, maxScale - (maxScale - minScale) * displacement / size);
                    }
                } else if (scrollRect.vertical) {
                    displacement = Mathf.Abs(snapCenter.position.y - child.position.y);
                    float size = snapCenter.sizeDelta.y * snapCenter.lossyScale.y;
                    if (minScale != maxScale) {
                        scale = Mathf.Max(minScale, maxScale - (maxScale - minScale) * displacement / size);
                    }
                }
                child.localScale = new Vector3(scale, scale, 1);
                // The strict comparison keeps the earlier child on a tie.
                if (displacement < minDisplacement) {
                    minDisplacement = displacement;
                    snapIndex = i;
                }
            }
        }
        return snapIndex;
    }

    int AddItem () {
        ScrollListItem item = Instantiate(this.item.gameObject).GetComponent<ScrollListItem>();
        item.transform.SetParent(content, false);
        // The new item's index is its child position at the end of content.
        int index = content.childCount - 1;
        item.Init(index);

        return index;
    }

    /// <summary>
    /// Same column bookkeeping as InitHorizontal, but without the viewport check, which Fill does
    /// instead.
    /// </summary>
    void AddItemByHorizontal() {
        int index = AddItem();

        // processing width of content
        if ((index + 1) % constraintCount == 0) {
            if (index / constraintCount > 0) {
                contentSize.x += itemSpacing.x;
            }
            contentSize.x += itemSize.x;
        }
    }

    void AddItemByVertical () {
        int index = AddItem();

        // processing height of content
        if ((index + 1) % constraintCount == 0) {
            if (index / constraintCount > 0) {
                contentSize.y += itemSpacing.y;
            }
            contentSize.y += itemSize.y;
        }
    }

    /// <summary>
    /// Adds one item a frame and returns true when it did. It adds nothing once outOfViewportRange
    /// is set.
    /// </summary>
    bool Fill() {
        if (outOfViewportRange) {
            return false;
        }

        if (content.childCount < itemCount) {
            if (scrollRect.horizontal) {
                AddItemByHorizontal();
                // the extra item is to avoid gap
                if (contentSize.x > scrollRect.viewport.rect.size.x) {
                    // Once content passes the viewport size, one more item is added and creation
                    // stops.
                    AddItemByHorizontal();
                    outOfViewportRange = true;
                }
                return true;
            }
            if (scrollRect.vertical) {
                AddItemByVertical();
                // the extra item is to avoid gap
                if (contentSize.y > scrollRect.viewport.rect.size.y) {
                    AddItemByVertical();
                    outOfViewportRange = true;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Compares the content's anchoredPosition with the previous frame's. Horizontally, x falling
    /// is Forward and x rising is Backward; vertically, y rising is Forward; no change is Idle.
    /// </summary>
    void CheckState() {
        if (!dragged) return;

        if (scrollRect.horizontal) {
            if ((rectTransform.anchoredPosition.x - lastPosition.x) * direction.x < 0) {
                state = State.Forward;
            } else if ((rectTransform.anchoredPosition.x - lastPosition.x) * direction.x > 0) {
                state = State.Backward;
            } else {
                state = State.Idle;
            }
        } else if (scrollRect.vertical) {
            if ((rectTransform.anchoredPosition.y - lastPosition.y) * direction.y < 0) {
                state = State.Forward;
            } else if ((rectTransform.anchoredPosition.y - lastPosition.y) * direction.y > 0) {
                state = State.Backward;
            } else {
                state = State.Idle;
            }
        }
        lastPosition = rectTransform.anchoredPosition;
    }

    bool IsItemVisible(ScrollListItem item) {
        // Visible means the item's world rect overlaps the viewport's world rect at all.
        return viewportRect.Overlaps(item.rectTransform.GetWorldRect());
    }

    void Adjust() {
        switch (state) {
            case State.Forward:
                AdjustForward();
                break;
            case State.Backward:
                AdjustBackward();
                break;
        }
    }

    void AdjustForward() {
        // When the first child has left view and data remains past the last child, a line of
        // constraintCount children moves to the end and is loaded with the following indices.
        if (!IsItemVisible(firstItem) && lastItem.index < itemCount - 1) {
            for (int i = 0; i < constraintCount; i++) {
                // Read inside the loop because the child just moved is now lastItem, so each pass
                // looks one index further.
                int newIndex = lastItem.index + 1;
                bool valid = newIndex < itemCount;
                ScrollListItem firstItem = this.firstItem;
                firstItem.Unload();
                // Slots past the last data index reuse itemCount - 1 but are hidden and ignore
                // raycasts. With itemCount 10, three per line and last index 8, the first pass
                // gets 9 and shows; the next two find 10 invalid and are hidden.
                firstItem.Init(valid ? newIndex : itemCount - 1);
                firstItem.transform.SetAsLastSibling();
                firstItem.canvasGroup.alpha = valid ? 1 : 0;
                firstItem.canvasGroup.blocksRaycasts = valid;
            }
            // Children moved back by one line, so the pending target's position moves with them.
            if (scrollIndex >= 0) scrollIndex -= constraintCount;

            // Releases assets no longer referenced now that the moved items were unloaded.
            Resources.UnloadUnusedAssets();

            if (scrollRect.horizontal) {
                if (direction.x > 0) {
                    // The line that left view is replaced by one stride of padding, cast to int,
                    // so the remaining children keep their place in the layout.
                    contentLayoutGroup.padding.left += (int)itemOffset.x;
                } else {
                    contentLayoutGroup.padding.right += (int)itemOffset.x;
                }
                if (rectTransform != content) {
                    rectTransform.sizeDelta = rectTransform.sizeDelta.OffsetX(itemOffset.x);
                }
            } else if (scrollRect.vertical) {
                if (direction.y < 0) {
                    contentLayoutGroup.padding.top += (int)itemOffset.y;
                } else {
                    contentLayoutGroup.padding.bottom += (int)itemOffset.y;
                }
                if (rectTransform != content) {
                    rectTransform.sizeDelta = rectTransform.sizeDelta.OffsetY(itemOffset.y);
                }
            }
        }
    }

    void AdjustBackward() {
        // Mirrors AdjustForward. When the last child has left view and data remains before the
        // first, the last line moves to the front with the preceding indices, and the leading
        // padding shrinks by one stride.
        if (!IsItemVisible(lastItem) && firstItem.index > 0) {
            for (int i = 0; i < constraintCount; i++) {
                ScrollListItem lastItem = this.lastItem;
                lastItem.Unload();
                // firstItem is re-read on each pass, so successively moved children get descending
                // indices.
                lastItem.Init(firstItem.index - 1);
                lastItem.transform.SetAsFirstSibling();
                lastItem.canvasGroup.alpha = 1;
                lastItem.canvasGroup.blocksRaycasts = true;
            }
            if (scrollIndex >= 0) scrollIndex += constraintCount;

            Resources.UnloadUnusedAssets();

            if (scrollRect.horizontal) {
                if (direction.x > 0) {
                    contentLayoutGroup.padding.left -= (int)itemOffset.x;
                } else {
                    contentLayoutGroup.padding.right -= (int)itemOffset.x;
                }
                if (rectTransform != content) {
                    rectTransform.sizeDelta = rectTransform.sizeDelta.OffsetX(-itemOffset.x);
                }
            } else if (scrollRect.vertical) {
                if (direction.y < 0) {
                    contentLayoutGroup.padding.top -= (int)itemOffset.y;
                } else {
                    contentLayoutGroup.padding.bottom -= (int)itemOffset.y;
                }
                if (rectTransform != content) {
                    rectTransform.sizeDelta = rectTransform.sizeDelta.OffsetY(-itemOffset.y);
                }
            }
        }
    }

    public bool CanScrollBackward() {
        // currentIndex is the child position last snapped to, so the forward limit is the last
        // existing child rather than itemCount.
        return currentIndex > 0;
    }

    public bool CanScrollForward() {
        return currentIndex < content.childCount - 1;
    }

    public void ScrollBackward() {
        if (CanScrollBackward()) {
            Scroll(currentIndex - 1, snapSpeed);
        }
    }

    public void ScrollForward() {
        if (CanScrollForward()) {
            Scroll(currentIndex + 1, snapSpeed);
        }
    }

    public void Scroll(int index, float speed = 0) {
        // Out-of-range positions are ignored. At speed 0, ScrollToTarget places content at once; a
        // positive speed eases toward it. Setting dragged turns on direction tracking, so
        // recycling also happens during scrolls started from code.
        if (index < 0 || index >= content.childCount) return;
        
        scrollIndex = index;
        scrollSpeed = speed;
        dragged = true;
    }

    void ScrollToTarget() {
        if (scrollIndex < 0 || scrollIndex >= content.childCount) return;
        
        RectTransform target = content.GetChild(scrollIndex).GetComponent<RectTransform>();
        Scroll(target, scrollSpeed);
    }

    void ScrollToSnap(int snapIndex) {
        if (snapIndex < 0 || snapIndex >= content.childCount) return;

        // Only snapping updates currentIndex and the backward and forward buttons.
        currentIndex = snapIndex;
        if (backwardButton != null) {
            backwardButton.gameObject.SetActive(CanScrollBackward());
        }
        if (forwardButton != null) {
            forwardButton.gameObject.SetActive(CanScrollForward());
        }

        RectTransform target = content.GetChild(snapIndex).GetComponent<RectTransform>();
        Scroll(target, snapSpeed);
    }

    void Scroll(RectTransform item, float speed = 0) {
        if (item == null) return;

        if (scrollRect.horizontal) {
            // The target position on the scroll axis comes from the item's anchoredPosition, half
            // its size and one side of the layout padding; the other axis keeps its value.
            float distance = contentLayoutGroup.padding.right - item.anchoredPosition.x + item.sizeDelta.x / 2;
            if (speed > 0) {
                // Lerp by Time.deltaTime * speed covers that fraction of the remaining gap each
                // frame. At speed 10 and 60 frames per second that is about a sixth, so content
                // approaches the target with no fixed arrival time.
                rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, rectTransform.anchoredPosition.NewX(distance), Time.deltaTime * speed);
            } else {
                rectTransform.anchoredPosition = rectTransform.anchoredPosition.NewX(distance);
            }
        } else if (scrollRect.vertical) {
            float distance = -contentLayoutGroup.padding.bottom - item.anchoredPosition.y - item.sizeDelta.y / 2;
            if (speed > 0) {
                rectTransform.anchoredPosition = Vector2.Lerp(rectTransform.anchoredPosition, rectTransform.anchoredPosition.NewY(distance), Time.deltaTime * speed);
            } else {
                rectTransform.anchoredPosition = rectTransform.anchoredPosition.NewY(distance);
            }
        }
    }

    void BeginDrag(BaseEventData baseEventData) {
        dragging = true;
        // Starting a drag cancels any pending Scroll target and resets the position that
        // CheckState compares against.
        lastPosition = rectTransform.anchoredPosition;
        scrollIndex = -1;
    }

    void Drag(BaseEventData baseEventData) {
        dragged = true;
    }

    void EndDrag(BaseEventData baseEventData) {
        // Clearing dragging lets CheckScroll snap once the fling drops below stopSpeed.
        dragging = false;
        scrollIndex = -1;
    }
}
