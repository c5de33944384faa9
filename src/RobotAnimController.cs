/*
 * Sets the animator's work flag on while the dog buff effect is above zero, applying the current
 * value at start and following later changes.
 */
using UnityEngine;

public class RobotAnimController : Singleton<RobotAnimController>
{
    [SerializeField] Animator animator;

    void Start()
    {
        BuffManager.instance.GetBuffEffect(BuffManager.dogBuff).AddObserver(OnDogBuffEffectChange);
        OnDogBuffEffectChange(BuffManager.instance.GetBuffEffect(BuffManager.dogBuff).Value);
    }

    void OnDogBuffEffectChange(float value)
    {
        SetAnim(value > 0);
    }

    private void SetAnim(bool on)
    {
        animator.SetBool("work", on);
    }
}
