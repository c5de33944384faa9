/// <summary>
/// Where a target moving along a path faces.
/// </summary>
public enum EzLookAtType
{
    None,
    TargetTransform
}
