/// <summary>
/// Arithmetic on a numeric type T, for code that is generic over int, long, float and double.
/// </summary>
public interface INumericOperation<T>
{
    T Abs(T t);
    string ToString(T t);
    int Compare(T t1, T t2);
    T Sum(T t1, T t2);
    T Diff(T t1, T t2);
    T Divide(T t1, T t2);
    T Multiple(T t1, T t2);
    T FromDouble(double t);
    double ToDouble(T t);
    float ProgressOf(T current, T from, T to);
}
