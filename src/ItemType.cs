/// <summary>
/// Item kinds; by declaration order Key is 0, Picture is 1 and Drawing is 2.
/// </summary>
public enum ItemType
{
	Key,
	Picture,
	Drawing
}
