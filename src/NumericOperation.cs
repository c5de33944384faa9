/*
 * Gives generic code arithmetic over int, long, float and double through one abstract class with a
 * concrete subclass per type. Default picks the subclass matching T once per closed type, so
 * callers write NumericOperation<T>.Default.Sum(a, b) without knowing T. Abs is written once on
 * top of Compare and Diff; every other operation is a one-line override using the type's own
 * operators or System.Convert.
 */
using System;
using System.Linq;
using UnityEngine;

public abstract class NumericOperation<T> : INumericOperation<T>
{
    #region static members
    /// <summary>
    /// Static initialization runs once per T; Default is null for any T other than the four handled
    /// types, so calls through it then throw.
    /// </summary>
    public static readonly NumericOperation<T> Default = GetScalarOperation();
    #endregion

    public virtual T Abs(T t)
    {
        // default(T) is zero for these types, so negatives return 0 - t: Abs(-5) is Diff(0, -5) =
        // 5.
        return this.Compare(t, default(T)) < 0 ? this.Diff(default(T), t) : t;
    }

    public abstract string ToString(T t);
    public abstract int Compare(T t1, T t2);
    public abstract T Sum(T t1, T t2);
    public abstract T Diff(T t1, T t2);
    public abstract T Divide(T t1, T t2);
    public abstract T Multiple(T t1, T t2);
    public abstract T FromDouble(double t);
    public abstract double ToDouble(T t);
    public abstract float ProgressOf(T current, T from, T to);

    private static NumericOperation<T> GetScalarOperation()
    {
        Type t = typeof(T);

        if (t == typeof(int))
        {
            // Casting through object lets a concrete IntOperation pass as NumericOperation<T>; the
            // type check above guarantees the cast holds.
            return (NumericOperation<T>)(object)(new IntOperation());
        }
        if (t == typeof(long))
        {
            return (NumericOperation<T>)(object)(new LongOperation());
        }
        if (t == typeof(float))
        {
            return (NumericOperation<T>)(object)(new FloatOperation());
        }
        if (t == typeof(double))
        {
            return (NumericOperation<T>)(object)(new DoubleOperation());
        }
        return null;
    }
}

public class IntOperation : NumericOperation<int>
{
    public override string ToString(int t)
    {
        return t.ToString();
    }

    public override int Compare(int t1, int t2)
    {
        return t1.CompareTo(t2);
    }

    public override int Sum(int t1, int t2)
    {
        return t1 + t2;
    }

    public override int Diff(int t1, int t2)
    {
        return t1 - t2;
    }

    public override int Divide(int t1, int t2)
    {
        // Integer division truncates toward zero, so 7 / 2 = 3 and -7 / 2 = -3, and a zero divisor
        // throws DivideByZeroException.
        return t1 / t2;
    }

    public override int Multiple(int t1, int t2)
    {
        return t1*t2;
    }

    public override int FromDouble(double v)
    {
        // Convert rounds to nearest with ties to even, so 2.5 becomes 2 and 3.5 becomes 4, and it
        // throws OverflowException outside int's range.
        return Convert.ToInt32(v);
    }

    public override double ToDouble(int t)
    {
        return Convert.ToDouble(t);
    }

    public override float ProgressOf(int current, int from, int to)
    {
        // Casting the numerator first forces float division: current 5 from 0 to 20 gives 0.25,
        // not 0. The result is not clamped, and from equal to to yields infinity or NaN.
        return (float)(current - from) / (to - from);
    }
}

public class LongOperation : NumericOperation<long>
{
    public override string ToString(long t)
    {
        return t.ToString();
    }

    public override int Compare(long t1, long t2)
    {
        return t1.CompareTo(t2);
    }

    public override long Sum(long t1, long t2)
    {
        return t1 + t2;
    }

    public override long Diff(long t1, long t2)
    {
        return t1 - t2;
    }

    public override long Divide(long t1, long t2)
    {
        return t1/t2;
    }

    public override long Multiple(long t1, long t2)
    {
        return t1*t2;
    }

    public override long FromDouble(double v)
    {
        return Convert.ToInt64(v);
    }

    public override double ToDouble(long t)
    {
        return Convert.ToDouble(t);
    }

    public override float ProgressOf(long current, long from, long to)
    {
        // Both differences are converted to double and divided there, then narrowed to float.
        return Convert.ToSingle((Convert.ToDouble(current - from)) / Convert.ToDouble(to - from));
    }
}

public class FloatOperation : NumericOperation<float>
{
    public override string ToString(float t)
    {
        // Formats with the current culture, so 1.5 may print as 1,5.
        return t.ToString();
    }

    public override int Compare(float t1, float t2)
    {
        return t1.CompareTo(t2);
    }

    public override float Sum(float t1, float t2)
    {
        return t1 + t2;
    }

    public override float Diff(float t1, float t2)
    {
        return t1 - t2;
    }

    public override float Divide(float t1, float t2)
    {
        return t1/ t2;
    }

    public override float Multiple(float t1, float t2)
    {
        return t1* t2;
    }

    public override float FromDouble(double v)
    {
        return Convert.ToSingle(v);
    }

    public override double ToDouble(float t)
    {
        return Convert.ToDouble(t);
    }

    public override float ProgressOf(float current, float from, float to)
    {
        // Values outside from..to extrapolate: current 30 from 0 to 20 gives 1.5.
        return ((current - from) / (to - from));
    }
}

public class DoubleOperation : NumericOperation<double>
{
    public override string ToString(double t)
    {
        return t.ToString();
    }

    public override int Compare(double t1, double t2)
    {
        return t1.CompareTo(t2);
    }

    public override double Sum(double t1, double t2)
    {
        return t1 + t2;
    }

    public override double Diff(double t1, double t2)
    {
        return t1 - t2;
    }

    public override double Divide(double t1, double t2)
    {
        return t1/ t2;
    }

    public override double Multiple(double t1, double t2)
    {
        return t1*t2;
    }

    public override double FromDouble(double v)
    {
        return v;
    }

    public override double ToDouble(double t)
    {
        return t;
    }

    public override float ProgressOf(double current, double from, double to)
    {
        return Convert.ToSingle((current - from) / (to - from));
    }
}
