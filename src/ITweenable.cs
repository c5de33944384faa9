/// <summary>
/// Arithmetic a tween needs on a value type: the change from start to end, and the value at a
/// time between 0 and 1 from the start and that change.
/// </summary>
public interface ITweenable<T>
{
    T Diff(T start, T end);

    T Lerp(T start, T diff, float time);
}
