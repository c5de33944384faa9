/*
 * Debug panel: buttons grant coins, spawn an animal and reset current-map skill levels to 0
 * through SetFakeSkillLevel. Text fields show touch and animal counts every 15 frames and the
 * frame rate every frame.
 */
using Beebyte.Obfuscator;
using UnityEngine;
using UnityEngine.UI;

public class TestUi : MonoBehaviour
{
    [SerializeField] Vector3 initPos;
    [SerializeField] Text touchCountText;
    [SerializeField] Text animalCountText;
    [SerializeField] Text fpsText;
    [SerializeField] private double addCoinAmount;
    int maxRefreshInterval = 15;

    int refreshRemain = 0;

    string[] fpsTexts;

    [SkipRename]
    public void OnClickedAddCoinButton()
    {
        DataManager.instance.GainCoins(addCoinAmount, "Cheat");
    }

    [SkipRename]
    public void OnClickedAddAnimalButton()
    {
        Animal newAnimal = AnimalPool.instance.Create();
        // Offsets initPos by a random unit direction from insideUnitCircle, converted by XZV3 and
        // with Y set to 0.
        newAnimal.transform.position = initPos + Random.insideUnitCircle.normalized.XZV3().NewY(0);
    }

    [SkipRename]
    public void CleanAllSkill()
    {
        for (int i = 0; i < CurrentMapFarmFactorySkillManager.instance.skillNames.Length; i++)
        {
            CurrentMapFarmFactorySkillManager.instance.SetFakeSkillLevel(CurrentMapFarmFactorySkillManager.instance.skillNames[i], 0);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.black;
        Gizmos.DrawSphere(initPos, 1f);
    }

    void Update()
    {
        if (--refreshRemain <= 0)
        {
            refreshRemain = maxRefreshInterval;
            touchCountText.text = "手指:" + Input.touchCount;
            Animal[] animals = AnimalPool.instance.GetComponentsInChildren<Animal>(false);
            animalCountText.text = "羊:" + animals.Length;
        }
        // Reads strings prebuilt in Awake instead of formatting each frame; the rate is 1 over the
        // unscaled frame time, clamped to 0-99, so a 0.004 s frame shows 99.
        fpsText.text = fpsTexts[Mathf.Clamp((int)(1 / Time.unscaledDeltaTime), 0, 99)];
    }

    void Awake()
    {
        fpsTexts = new string[100];
        for (int i = 0; i < fpsTexts.Length; i++)
        {
            fpsTexts[i] = "FPS:" + i;
        }
    }

}
