/// <summary>
/// How a left/right picker is laid out: in a row or in a column.
/// </summary>
public enum POS_TYPE
{
    HORIZONTAL,
    VERTICAL
}
