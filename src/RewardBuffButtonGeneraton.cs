/*
 * Creates one reward button per buff id, plus extraButtonCount more, at Start. Ids from
 * totalBuffCount upward take the coin path in RewardBuffButton; with 4 buffs and 1 extra, ids 0 to
 * 4 are made.
 */
using UnityEngine;

public class RewardBuffButtonGeneraton : MonoBehaviour
{
    [SerializeField]
    private RewardBuffButton rewardBuffButtonPrefab;

    [SerializeField]
    private int extraButtonCount;

    private void Start()
    {
        for (int i = 0, count = BuffManager.totalBuffCount + extraButtonCount; i < count; i++)
        {
            var buffButton = Instantiate(rewardBuffButtonPrefab);
            buffButton.transform.SetParent(transform);
            buffButton.Init(i);
            buffButton.transform.localScale = Vector3.one;
        }
    }
}
