/*
 * Maps horizontal drags to the runner's clamped lateral road position, and eases Unity's global
 * time scale to slow motion on release and back to normal on press. Init must run first, setting
 * the session and drag sensitivity; Tick then reads them each frame, and CleanTimescale runs
 * whenever the session is not Playing.
 */
using UnityEngine;


using com.torvinex.pangolin;
using com.torvinex.pangolin.config;
using com.torvinex.pangolin.model;
using com.torvinex.pangolin.events;

using DG.Tweening;
using torvinex.utils;

public class PlayerInputController : IInputController, ITickable
{
	
	const float kFallbackDPI = 326f; // see http://en.wikipedia.org/wiki/List_of_displays_by_pixel_density
	
	// how many pixels of movement is requried from the player (for screen of 320 DPI) to move the character by 1 inch
	float MovementPerInch; 
	
	// this is where the tap began
	float StartScreenX;
	
	// this is where the player was before the movement
	float StartModelPosition;

	bool HasTouched;

	DeviceUiScreenOrientationConfig UiConfig;

	public enum InputStates
	{
		None,
		Down,
		Up,
		Held
	}

	public readonly RoadRunner runner = new RoadRunner();
	
	public GameSessionModel GameSession { get; private set; }

	public RoadRunner Runner 
	{
		get { return this.runner; }
	}
	
	public DG.Tweening.Tweener TimescaleTween { get; private set; }

	public float ScreenDPI
	{
		get
		{
			// A non-positive Screen.dpi falls back to the constant, which avoids dividing by zero
			// in Tick.
			if (Screen.dpi <= 0)
			{
				return kFallbackDPI;
			}
			return App.DPI;
		}
	}
	
	public InputStates InputState { get; private set; }
	
	public void Init(GameSessionModel gameSession)
	{
		GameSession = gameSession;
		UiConfig = PangolinDevice.GetUIConfig().GetOrientationConfig(Screen.orientation);

		// A sensitivity of 0.5 picks the midpoint of the min and max constants, before the 1.25
		// and orientation scaling are applied.
		MovementPerInch = Mathf.Lerp(GameConstants.MinMovementPerInch, GameConstants.MaxMovementPerInch, PlayerPrefKeys.ControlSensitivityValueCached) * 1.25f;

		if (UiConfig != null)
		{
			MovementPerInch *= UiConfig.inGameInputMultiplier;
		}
	}
	
	public void Tick(float deltaTime)
	{
		if (GameSession.State != GameSessionModel.GameState.Playing)
		{			
			CleanTimescale();
			return;
		}

		InputState = InputStates.None;

		if (Input.GetMouseButtonDown(0))
		{
			InputState = InputStates.Down;

			StartScreenX = Input.mousePosition.x;
			StartModelPosition = runner.Position;

			// Killing the tween without completing it leaves the time scale where it was, so the
			// new tween eases from there to 1 over 0.2 seconds.
			if (TimescaleTween!=null)
				TimescaleTween.Kill(false);

			TimescaleTween = DOTween.To( 
					()=>Time.timeScale, 
					dt=>Time.timeScale=dt, 
					1f, 0.2f);
			TimescaleTween.timeScale = 1f;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			InputState = InputStates.Up;
			if (HasTouched)
			{
				if (TimescaleTween!=null)
					TimescaleTween.Kill(false);

				TimescaleTween = DOTween.To( 
						()=>Time.timeScale, 
						dt=>Time.timeScale=dt, 
						0.05f, 0.2f);
				TimescaleTween.timeScale = 1f;
			}
		}

		// GetMouseButton is true on the press frame too, so Held replaces Down. At 326 DPI, a 163
		// px drag from the start point is 0.5 inch, which is then multiplied by MovementPerInch.
		if (Input.GetMouseButton(0))
		{
			InputState = InputStates.Held;
			HasTouched = true;
			
			float screenX = Input.mousePosition.x;
			float inchesMoved = (screenX - StartScreenX) / ScreenDPI;	
			float dist = inchesMoved * MovementPerInch;
			
			float oldPosition = runner.Position;
			float newPosition = StartModelPosition + dist;
			newPosition = Mathf.Clamp(newPosition, -GameConstants.RoadWidth/2, GameConstants.RoadWidth/2);
			
			runner.Position = newPosition;
			// This is old minus new, so moving toward the negative edge gives a positive value.
			runner.LateralSpeed = oldPosition - runner.Position;
		}
		
		runner.Distance = (InputState != InputStates.None) ? GameSession.ActiveVehicle.Template.playerDriveDistance : 0f;
	}

	public void CleanTimescale()
	{
		if (TimescaleTween!=null)
		{
			TimescaleTween.Kill(false);
			TimescaleTween = null;
			// The time scale is reset only when a tween existed.
			Time.timeScale = 1;
		}
	}
}
