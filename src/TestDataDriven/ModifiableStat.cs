/*
 * The value getter recomputes the stat on every read from baseValue and the sorted modifier list.
 * Nothing is cached, so a change to baseValue or the list shows up at once.
 */
using System.Collections.Generic;

namespace TestDataDriven
{
    /// <summary>
    /// A base value changed by StateModifiers, applied in the order StateModifier sorts them.
    /// Add adds the value; PercentMul multiplies by (100 + value) percent; neighbouring PercentAdds
    /// are summed first and then applied as one percentage.
    /// </summary>
    public class ModifiableStat
    {
        public float baseValue;

        readonly List<StateModifier> modifiers = new List<StateModifier>();

        public ModifiableStat(float baseValue)
        {
            this.baseValue = baseValue;
        }

        public float value
        {
            get
            {
                float result = baseValue;
                float percentAdd = 0f;
                for (int i = 0; i < modifiers.Count; i++)
                {
                    var modifier = modifiers[i];
                    switch (modifier.type)
                    {
                        case StateModifier.Type.Add:
                            result += modifier.value;
                            break;
                        case StateModifier.Type.PercentMul:
                            // A value of 50 multiplies by 1.5, and -100 gives zero.
                            result *= 1f + modifier.value / 100f;
                            break;
                        case StateModifier.Type.PercentAdd:
                            percentAdd += modifier.value;
                            // A run of PercentAdds ends at the end of the list or before a
                            // different type. For example, base 10 with PercentAdds 20 and 30
                            // gives 10 × 1.5 = 15, not 10 × 1.2 × 1.3 = 15.6.
                            if (i + 1 == modifiers.Count || modifiers[i + 1].type != StateModifier.Type.PercentAdd)
                            {
                                result *= 1f + percentAdd / 100f;
                                percentAdd = 0f;
                            }
                            break;
                    }
                }
                return result;
            }
        }

        public void AddModifier(StateModifier modifier)
        {
            modifiers.Add(modifier);
            // The newly added modifier is the comparer given to Sort, so it orders the whole list.
            // List.Sort is not stable, so modifiers that rank equal may swap places.
            modifiers.Sort(modifier);
        }

        public void RemoveModifier(StateModifier modifier)
        {
            // Removing an item leaves the rest in sorted order, so no re-sort is needed; removing
            // an absent modifier does nothing.
            modifiers.Remove(modifier);
        }
    }
}
