/*
 * Builds a prize wheel from LuckyDrawManager's luckyPrizes, with one colored pie slice and one
 * prize item per entry, and spins it to a chosen entry. ResetItems reuses existing children of
 * sliceParent and prizeParent, creates missing ones from the prefabs and destroys extras. SpinTo
 * rotates spinRoot with DOTween, speeds the marquee up and back down, and reports the index
 * through onSpinComplete. The spinning property is set true when a spin starts and false when it
 * completes.
 */
using UGUI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class LuckySpin : MonoBehaviour {
    [System.Serializable]
    public class SpinCompleteEvent : UnityEvent<int> {}
    
    public Color initColor;
    public Transform spinRoot;
    public Transform sliceParent;
    [SerializeField] private GameObject _slicePrefab;
    public Transform prizeParent;
    [SerializeField] private GameObject _prizePrefab;
    public Transform pointer;
    public Marquee marquee;
    public int minSpinCircles = 5;
    public int maxSpinCircles = 8;
    public float spinSpeed = 360;
    public SpinCompleteEvent onSpinComplete = new SpinCompleteEvent();
    
    public GameObject slicePrefab {
        // Falls back to the first child of sliceParent and caches it, so a scene with one template
        // slice needs no assigned prefab.
        get { return _slicePrefab ?? (_slicePrefab = sliceParent.GetChild(0).gameObject); }
    }

    public GameObject prizePrefab {
        get { return _prizePrefab ?? (_prizePrefab = prizeParent.GetChild(0).gameObject); }
    }

    public BoolObservableProperty spinning {
        get; private set;
    }

    void Awake() {
        spinning = new BoolObservableProperty();
        ResetItems();
    }

    void Update() {
        // Only in the editor, the wheel is rebuilt whenever the slice count differs from the prize
        // count.
        if (Application.isEditor) {
            if (sliceParent.childCount != BaseManager<LuckyDrawManager>.instance.luckyPrizes.Length) {
                ResetItems();
            }
        }
    }

    void ResetItems() {
        int count = BaseManager<LuckyDrawManager>.instance.luckyPrizes.Length;
        // With 8 prizes, each slice spans 45 degrees, fills an eighth of its image, and the hue
        // steps by 45.
        float angle = 360f / count;
        float fillAmount = 1f / count;
        int hueAngle = Mathf.RoundToInt(angle);
        HSVColor color = new HSVColor(initColor);
        for (int i = 0; i < count; i++) {
            // Called before each slice reads the color, so even the first slice is shifted from
            // initColor.
            color.LoopH(hueAngle);
            Transform sliceTrans = i < sliceParent.childCount ? sliceParent.GetChild(i) : Instantiate(slicePrefab).transform;            
            sliceTrans.name = (i + 1).ToString();
            sliceTrans.gameObject.SetActive(true);
            sliceTrans.SetParent(sliceParent, false);
            // Slice i is rotated 90 + angle * (i - 0.5), e.g. 67.5 for slice 0 of 8, while prize i
            // sits at angle * i.
            sliceTrans.eulerAngles = new Vector3(0, 0, 90 + angle * (i - 0.5f));
            Image image = sliceTrans.GetComponent<Image>();
            image.color = color.rgb;
            image.fillAmount = fillAmount;

            Transform prizeTrans = i < prizeParent.childCount ? prizeParent.GetChild(i) : Instantiate(prizePrefab).transform;
            prizeTrans.name = (i + 1).ToString();
            prizeTrans.gameObject.SetActive(true);
            prizeTrans.SetParent(prizeParent, false);
            prizeTrans.eulerAngles = new Vector3(0, 0, angle * i);
            RewardItem reward = prizeTrans.GetComponent<RewardItem>();
            reward.Load(BaseManager<LuckyDrawManager>.instance.luckyPrizes[i]);
        }
        // Destroy takes effect after the current frame, so childCount and the child indices stay
        // stable while this loop removes the surplus.
        for (int i = count; i < sliceParent.childCount; i++) {
            Destroy(sliceParent.GetChild(i).gameObject);
        }
        for (int i = count; i < prizeParent.childCount; i++) {
            Destroy(prizeParent.GetChild(i).gameObject);
        }
    }

    public void SpinTo(int index) {
        // The target is index slots plus whole turns. Random.Range with int arguments excludes the
        // upper bound, hence maxSpinCircles + 1. With 8 prizes, index 3 and 5 turns: 135 + 1800 =
        // 1935 degrees, which at spinSpeed 360 takes about 5.4 seconds.
        float rotateAngle = index * 360f / BaseManager<LuckyDrawManager>.instance.luckyPrizes.Length + Random.Range(minSpinCircles, maxSpinCircles + 1) * 360;
        float spinTime = rotateAngle / spinSpeed;
        spinning.Value = true;
        // The marquee interval tweens to 0.05 over the first half of the spin, then the yoyo loop
        // brings it back over the second half.
        DOTween.To(() => {
            return marquee.interval;
        }, (value) => {
            marquee.interval = value;
        }, 0.05f, spinTime / 2).SetLoops(2, LoopType.Yoyo);
        
        // FastBeyond360 lets the tween run past full turns instead of taking the shortest path.
        // spinning is cleared before onSpinComplete fires, so listeners see the wheel as stopped.
        spinRoot.DOLocalRotate(new Vector3(0, 0, -rotateAngle), spinTime, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic).OnComplete(()=>{
            spinning.Value = false;
            onSpinComplete.Invoke(index);
        });
    }
}
