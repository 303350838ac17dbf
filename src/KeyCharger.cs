using System;

/// <summary>
/// Recharge state of the next key: progress (1 = one key) as of KeyChargeTime. Progress grows by
/// elapsed seconds times the rate multiplier over GlobalConfig.KeyRechargeSeconds.
/// </summary>
public class KeyCharger
{
	public DateTime KeyChargeTime { get; private set; }
	public float KeyChargeProgress { get; private set; }

	public KeyCharger()
	{
		Reset();
	}

	public KeyCharger(KeyCharger other)
	{
		KeyChargeTime = other.KeyChargeTime;
		KeyChargeProgress = other.KeyChargeProgress;
	}

	public void Set(long keyChargeTsMs, float keyChargeProgress)
	{
		KeyChargeTime = DateUtils.UnixMsToDateTime(keyChargeTsMs);
		KeyChargeProgress = keyChargeProgress;
	}

	/// <summary>
	/// Starts a new charge from zero at the current server time.
	/// </summary>
	public void Reset()
	{
		KeyChargeTime = ServerTime.Instance.GetCurrentTime();
		KeyChargeProgress = 0f;
	}

	public float GetKeyChargeProgress(DateTime now, float rateMultiplier)
	{
		float seconds = (float)(now - KeyChargeTime).TotalSeconds;
		return KeyChargeProgress + seconds * rateMultiplier / GameConfigHandler.Instance.Data.GlobalConfig.KeyRechargeSeconds;
	}

	public void AdvanceKeyChargeTime(DateTime targetTime, float rateMultiplier)
	{
		KeyChargeProgress = GetKeyChargeProgress(targetTime, rateMultiplier);
		KeyChargeTime = targetTime;
	}

	public void ConsumeOneCharge()
	{
		KeyChargeProgress -= 1f;
	}
}
