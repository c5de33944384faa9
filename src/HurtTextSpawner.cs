/*
 * Takes a HurtText from the pool and sets it to show the damage.
 */
using UnityEngine;

public class HurtTextSpawner : EzPool<HurtText, HurtTextSpawner>
{
    public HurtText Spawn(Vector3 position, float damage)
    {
        HurtText hurtText = Create();
        hurtText.Init(position, damage);
        return hurtText;
    }
}
