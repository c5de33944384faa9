/// <summary>
/// Specializes RewardEffect for int amounts and adds no members.
/// </summary>
public class RewardDiamondEffect : RewardEffect<int>
{
}
