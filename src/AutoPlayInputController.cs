/*
 * Drives the road runner instead of a player: once the session is Playing, each Tick moves the
 * input state from None or Up to Down and then to Held, and while Held sweeps the runner across
 * the road.
 */
using Pangolin;
using UnityEngine;

// An input controller that steers automatically, without player input
public class AutoPlayInputController : IInputController , ITickable {
	readonly RoadRunner runner = new RoadRunner ();

	public AutoPlayInputController () {}

	#region IInputController implementation

	public GameSessionModel GameSession { get; private set; }

	/// <summary>
	/// Must run before Tick, which reads GameSession.State.
	/// </summary>
	public void Init (GameSessionModel gameSession) {
		GameSession = gameSession;
		InputState = PlayerInputController.InputStates.None;

	}

	public RoadRunner Runner {
		get { return runner; }
	}

	public void Tick ( float deltaTime ) {
		if ( GameSession.State != GameSessionModel.GameState.Playing ) {
			return;
		}

		if ( InputState == PlayerInputController.InputStates.None || InputState == PlayerInputController.InputStates.Up ) {
			InputState = PlayerInputController.InputStates.Down;
		} else if ( InputState == PlayerInputController.InputStates.Down ) {
			InputState = PlayerInputController.InputStates.Held;
		}

		if ( InputState == PlayerInputController.InputStates.Held ) {
			// Swings between plus and minus RoadStart with a period of about 6.28 seconds of
			// Time.time; at time 0 the target is 0.
			var targetPosition = Mathf.Sin ( Time.time ) * -GameConstants.RoadStart;

			// Direct input
			var lastPosition = Runner.Position;

			Runner.Position = targetPosition;
			// Previous minus new position, so a move toward larger positions gives a negative
			// lateral speed.
			Runner.LateralSpeed = lastPosition - Runner.Position;


		}

	}

	public PlayerInputController.InputStates InputState { get; private set; }

	public void CleanTimescale() {

	}
	
	#endregion
}
