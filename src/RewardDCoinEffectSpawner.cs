/// <summary>
/// Specializes RewardEffectSpawner for double amounts and adds no members.
/// </summary>
public class RewardDCoinEffectSpawner : RewardEffectSpawner<double>
{
}
