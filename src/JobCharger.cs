using System;

/// <summary>
/// Recharge state of the next mission slot: progress (1 = one job) as of JobChargeTime. Progress
/// grows by elapsed seconds times the rate multiplier over GlobalConfig.JobRechargeSeconds.
/// </summary>
public class JobCharger
{
	public DateTime JobChargeTime { get; private set; }
	public float JobChargeProgress { get; private set; }

	public JobCharger()
	{
		Reset();
	}

	public JobCharger(JobCharger other)
	{
		JobChargeTime = other.JobChargeTime;
		JobChargeProgress = other.JobChargeProgress;
	}

	public void Set(long jobChargeTsMs, float jobChargeProgress)
	{
		JobChargeTime = DateUtils.UnixMsToDateTime(jobChargeTsMs);
		JobChargeProgress = jobChargeProgress;
	}

	/// <summary>
	/// Starts a new charge from zero at the current server time.
	/// </summary>
	public void Reset()
	{
		JobChargeTime = ServerTime.Instance.GetCurrentTime();
		JobChargeProgress = 0f;
	}

	public float GetJobChargeProgress(DateTime now, float rateMultiplier)
	{
		float seconds = (float)(now - JobChargeTime).TotalSeconds;
		return JobChargeProgress + seconds * rateMultiplier / GameConfigHandler.Instance.Data.GlobalConfig.JobRechargeSeconds;
	}

	public void AdvanceJobChargeTime(DateTime targetTime, float rateMultiplier)
	{
		JobChargeProgress = GetJobChargeProgress(targetTime, rateMultiplier);
		JobChargeTime = targetTime;
	}

	public void ConsumeOneCharge()
	{
		JobChargeProgress -= 1f;
	}
}
