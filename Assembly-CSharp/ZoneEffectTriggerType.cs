/// <summary>
/// When a zone starts the effect its template names.
/// </summary>
public enum ZoneEffectTriggerType
{
	Enter,
}
