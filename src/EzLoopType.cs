/// <summary>
/// How a tween with several loops runs each one after the first.
/// </summary>
public enum EzLoopType
{
    RestartFromBeginning,
    PingPong
}
