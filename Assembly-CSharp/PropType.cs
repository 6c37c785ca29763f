/// <summary>
/// The race props by id, the same ids as EPropertyType's props.
/// </summary>
public enum PropType
{
	E_PROPTYPE_ACC = 1,
	E_PROPTYPE_ATTACK = 2,
	E_PROPTYPE_SHADOW = 3,
	E_PROPTYPE_SHIELD = 4,
}
