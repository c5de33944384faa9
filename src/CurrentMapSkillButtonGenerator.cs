/*
 * Fills this object at Start with one SkillButton per skill name of the current map, in array
 * order.
 */
using UnityEngine;

public class CurrentMapSkillButtonGenerator : MonoBehaviour
{
    [SerializeField]
    private SkillButton skillButtonPrefab;

    private void Start()
    {
        for (int i = 0; i < BaseManager<CurrentMapFarmFactorySkillManager>.instance.skillNames.Length; i++)
        {
            var skillButton = Instantiate(skillButtonPrefab);
            skillButton.transform.SetParent(transform);
            skillButton.Init(BaseManager<CurrentMapFarmFactorySkillManager>.instance.skillNames[i]);
            // SetParent keeps world scale by default, so local scale is reset after parenting.
            skillButton.transform.localScale = Vector3.one;
        }
    }
}
