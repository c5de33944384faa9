/// <summary>
/// Which kind of global number a script works on: an int (ObservableProperty&lt;int&gt;) or a
/// big number (ObservableProperty&lt;double&gt;).
/// </summary>
public enum NumberType
{
    Integer,
    BigNumber
}
