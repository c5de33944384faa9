/// <summary>
/// Progress toward a target: init is the starting value, current the value now, target the value to reach.
/// </summary>
public interface IObjective
{
    double init { get; }
    double current { get; }
    double target { get; }
    ObservableProperty<bool> completed { get; }
    ObservableProperty<float> progress { get; }
    void Reset();
}
