using com.torvinex.eventbus;

/// <summary>
/// What profile components need from the profile that owns them.
/// </summary>
public interface IPlayerProfile
{
	EventBus EventBus { get; }
	void MarkDirty();
	void MarkDirty(bool forceSave, bool needsSendingSoon);
}
