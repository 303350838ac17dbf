/*
 * Steps through Frames on the renderer found in Awake. The frame index is the time since the last
 * Reset multiplied by FPS; looping wraps the index, otherwise the animation holds on the last
 * frame.
 */
using UnityEngine;

namespace View
{
	/// <summary>
	/// Flip-book animation of a SpriteRenderer's sprite at a set frame rate.
	/// </summary>
	public class SpriteAnimation : MonoBehaviour
	{
		public Sprite[] Frames = new Sprite[0];
		public float FPS = 30f;
		public bool LoopsInfinitely;

		private SpriteRenderer Renderer;
		private float Elapsed;

		protected void Awake()
		{
			Renderer = GetComponent<SpriteRenderer>();
		}

		public int GetFrameCount()
		{
			return Frames.Length;
		}

		public void SetFPS(float fps)
		{
			FPS = fps;
		}

		public void Reset()
		{
			Elapsed = 0f;
			ShowFrame(0);
		}

		protected void Update()
		{
			if (Frames.Length == 0)
			{
				return;
			}
			Elapsed += Time.deltaTime;
			// At 30 FPS, 0.5 s gives frame 15. With 10 frames that shows frame 5 when looping (15
			// % 10) and frame 9 otherwise (Min of 15 and 9).
			int frame = (int)(Elapsed * FPS);
			ShowFrame(LoopsInfinitely ? frame % Frames.Length : Mathf.Min(frame, Frames.Length - 1));
		}

		private void ShowFrame(int frame)
		{
			if (Renderer != null && frame < Frames.Length)
			{
				Renderer.sprite = Frames[frame];
			}
		}
	}
}
