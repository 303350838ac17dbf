using UnityEngine;

/// <summary>
/// Waits until the network is connected or the timeout passes, checking once per interval.
/// </summary>
public class TryConnectYieldInstruction : CustomYieldInstruction
{
	private NetworkManager network;
	private float interval;
	private float timeoutAt;
	private float nextCheck;

	public TryConnectYieldInstruction(NetworkManager network, float interval, float timeoutSeconds)
	{
		this.network = network;
		this.interval = interval;
		timeoutAt = Time.realtimeSinceStartup + timeoutSeconds;
		nextCheck = Time.realtimeSinceStartup + interval;
	}

	public override bool keepWaiting
	{
		get
		{
			float now = Time.realtimeSinceStartup;
			if (now >= timeoutAt)
			{
				return false;
			}
			if (now < nextCheck)
			{
				return true;
			}
			nextCheck = now + interval;
			return network.State != NetworkManager.NetworkState.Connected;
		}
	}
}
