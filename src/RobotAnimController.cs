using UnityEngine;

public class RobotAnimController : Singleton<RobotAnimController>
{
    [SerializeField] Animator animator;

    void Start()
    {
        BuffManager.instance.GetBuffEffect(Buffs.RobotBuff).AddObserver(OnDogBuffEffectChange);
        OnDogBuffEffectChange(BuffManager.instance.GetBuffEffect(Buffs.RobotBuff).Value);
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
