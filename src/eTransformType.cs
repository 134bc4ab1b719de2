/// <summary>
/// The stage a warehouse case is at: cut, fried or packed.
/// </summary>
public enum eTransformType
{
	Cutted,
	Fried,
	Packed
}
