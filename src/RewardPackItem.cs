/*
 * Fills a container with one RewardItem per reward, reusing children by index and instantiating
 * extras, and can pop the children in one after another with a callback at the end. Unlike the
 * objective pack, Load neither activates reused children nor hides surplus ones, so children past
 * the reward count keep their earlier content.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class RewardPackItem : MonoBehaviour
{
    public Transform rewardItemParent;
    public GameObject rewardItemPrefab;

    public virtual void Load(params IReward[] rewards)
    {
        Transform parent = (rewardItemParent != null) ? rewardItemParent : this.transform;
        GameObject prefab = (rewardItemPrefab != null) ? rewardItemPrefab : parent.GetChild(0).gameObject;

        for (int i = 0; i < rewards.Length; i++)
        {
            if (i < parent.childCount)
            {
                RewardItem rewardItem = parent.GetChild(i).GetComponent<RewardItem>();
                if (rewardItem != null)
                {
                    rewardItem.name = (i + 1).ToString();
                    rewardItem.Load(rewards[i]);
                }
            }
            else
            {
                RewardItem rewardItem = Instantiate(prefab).GetComponent<RewardItem>();
                if (rewardItem != null)
                {
                    rewardItem.name = (i + 1).ToString();
                    rewardItem.transform.SetParent(parent, false);
                    rewardItem.Load(rewards[i]);
                }
            }
        }
    }

    public virtual void Unload()
    {
        Transform parent = (rewardItemParent != null) ? rewardItemParent : this.transform;

        for (int i = 0; i < parent.childCount; i++)
        {
            RewardItem rewardItem = parent.GetChild(i).GetComponent<RewardItem>();
            if (rewardItem != null)
            {
                rewardItem.Unload();
            }
        }
    }

    public void PopupInOrder(float time, float interval, Action onPopup)
    {
        Transform parent = (rewardItemParent != null) ? rewardItemParent : this.transform;

        int i;
        for (i = 0; i < parent.childCount - 1; i++)
        {
            Transform item = parent.GetChild(i);
            // From() animates each item up from zero scale to its current scale, starting interval
            // times its position later.
            item.DOScale(0, time).From().SetDelay(interval * i).SetEase(Ease.OutBack);
        }
        // Only the last child carries the callback, since its delay is the largest for a positive
        // interval. With three children and interval 0.1, it starts at 0.2 and ends at 0.2 plus
        // time. With no children, i stays 0, the test fails and onPopup runs at once.
        if (i == parent.childCount - 1)
        {
            parent.GetChild(i).DOScale(0, time).From().SetDelay(interval * i).SetEase(Ease.OutBack).OnComplete(() =>
            {
                if (onPopup != null)
                    onPopup();
            });
        }
        else if (onPopup != null)
            onPopup();
    }
}
