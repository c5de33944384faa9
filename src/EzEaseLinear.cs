/// <summary>
/// Moves from b to b+c at a constant rate, so t = d/4 gives b + c/4.
/// </summary>
public static class EzEaseLinear {
    public static float None(float t, float b, float c, float d) {
        return c * t / d + b;
    }
}
