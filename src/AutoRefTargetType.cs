/// <summary>
/// Where an [AutoRef] field's reference is found; Self is the field's own GameObject.
/// </summary>
public enum AutoRefTargetType
{
    Self,
}
