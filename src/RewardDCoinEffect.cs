/*
 * Specializes RewardEffect for double amounts and adds no members.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardDCoinEffect : RewardEffect<double>
{
}
