/// <summary>
/// Real applies an operation; Fake only checks what the result would be.
/// </summary>
public enum OpTypes
{
	Real,
	Fake,
}
