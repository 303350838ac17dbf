using System.Collections.Generic;
using UnityEngine;

namespace Util
{
	/// <summary>
	/// Counts frames and their durations while enabled; GetStats gives the frame count and the
	/// average, lowest and highest frame rate since the last Reset.
	/// </summary>
	public class FramerateRecorder : MonoBehaviour
	{
		private int frames;
		private float totalTime;
		private float minFps = float.MaxValue;
		private float maxFps;

		public void Reset()
		{
			frames = 0;
			totalTime = 0f;
			minFps = float.MaxValue;
			maxFps = 0f;
		}

		void Update()
		{
			float delta = Time.unscaledDeltaTime;
			if (delta <= 0f) return;
			frames++;
			totalTime += delta;
			minFps = Mathf.Min(minFps, 1f / delta);
			maxFps = Mathf.Max(maxFps, 1f / delta);
		}

		public Dictionary<string, object> GetStats()
		{
			return new Dictionary<string, object> {
				{ "frames", frames },
				{ "avg", totalTime > 0f ? frames / totalTime : 0f },
				{ "min", frames > 0 ? minFps : 0f },
				{ "max", maxFps },
			};
		}
	}
}
