using UnityEngine;

public static class EzRandom
{
    /// <summary>
    /// Picks an index with a likelihood in proportion to its chance: { 1, 3 } gives 1 three times
    /// in four. Returns -1 when no chance is above zero.
    /// </summary>
    public static int Roll(float[] chances)
    {
        float total = 0f;
        foreach (float chance in chances) total += chance;
        float roll = Random.value * total;
        int last = -1;
        for (int i = 0; i < chances.Length; i++)
        {
            if (chances[i] <= 0f) continue;
            if (roll < chances[i]) return i;
            roll -= chances[i];
            last = i;
        }
        // Random.value may be 1, which lands past the end.
        return last;
    }
}
