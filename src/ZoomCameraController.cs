using UnityEngine;

/// <summary>
/// Closes the orthographic camera in on the active vehicle: over duration seconds the view
/// shrinks by the zoom factor and centres on the vehicle.
/// </summary>
public class ZoomCameraController : ICameraController
{
	private readonly GameSessionModel GameSession;
	private readonly Camera Camera;
	private readonly float Zoom;
	private readonly float Duration;

	private readonly float StartSize;
	private readonly Vector3 StartPos;
	private float Elapsed;

	public ZoomCameraController(GameSessionModel gameSession, Camera camera, float zoom, float duration)
	{
		GameSession = gameSession;
		Camera = camera;
		Zoom = zoom;
		Duration = duration;

		StartSize = Camera.orthographicSize;
		StartPos = Camera.transform.position;
	}

	public void LateTick(float deltaTime)
	{
		if (Camera == null || GameSession == null || GameSession.ActiveVehicle == null)
		{
			return;
		}

		Elapsed += deltaTime;
		float t = Duration > 0f ? Mathf.Clamp01(Elapsed / Duration) : 1f;

		RoadRunner runner = GameSession.ActiveVehicle.Runner;
		Vector3 target = new Vector3(runner.Position, runner.Distance, StartPos.z);
		Camera.transform.position = Vector3.Lerp(StartPos, target, t);
		Camera.orthographicSize = Mathf.Lerp(StartSize, StartSize / Zoom, t);
	}
}
