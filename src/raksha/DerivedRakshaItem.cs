namespace raksha {
	/// <summary>
	/// Marks a polymorphic item whose static ReadAndCreate(ProtoInput) picks the subtype from the
	/// keys present; ProtoInput.ReadObject(Type) and ReadObjects(Type) read such types through it.
	/// </summary>
	public interface DerivedRakshaItem {
	}
}
