/*
 * Each late tick, slides an orthographic camera sideways after the active vehicle's runner and
 * widens its view while zoom is active. Both offsets are applied to the position and size the
 * camera had at construction. ZoomValue eases toward 0 when the vehicle's template or buffs
 * request zoom, and toward 1 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using com.torvinex.pangolin.config;
using Logic.RaceBoost;

public class FixedCameraController : ICameraController, ILateTickable {

    private Camera Camera;
    private GameSessionModel GameSession;

    private float StartZoom;
    private Vector3 StartPos;

    private float MoveRatio;
    private float ZoomValue;
    private float ZoomVelocity;
    private Vector3 MoveVelocity;
    private DeviceUiScreenOrientationConfig UiConfig;

    public FixedCameraController(GameSessionModel gameSession, Camera camera, DeviceUiConfig uiConfig = null) {
        this.GameSession = gameSession;
        this.Camera = camera;

        StartZoom = Camera.orthographicSize;
        StartPos = Camera.transform.position;

        ZoomValue = 1f;
        MoveRatio = 0.25f;
        UiConfig = PangolinDevice.GetUIConfig().GetOrientationConfig(Screen.orientation);
    }

    public void LateTick(float deltaTime) {
        // The controller does nothing until a vehicle with buffs and a runner exists.
        if (GameSession == null || GameSession.ActiveVehicle == null ||
          GameSession.ActiveVehicle.Buffs == null || GameSession.ActiveVehicle.Runner == null) return;
        if (Camera == null) return;
        
        ZoomValue = Mathf.SmoothDamp(ZoomValue, (GameSession.ActiveVehicle.Template.zoom || GameSession.ActiveVehicle.Buffs.Zoom ? 0f : 1f), ref ZoomVelocity, 0.3f);
        // This equals MoveRatio × (1 − ZoomValue): 0.25 when fully zoomed and 0 when not, so the
        // orthographic size ranges from 1× to 1.25× of the start size, plus any device orientation
        // zoom.
        float extraSizeRatio = MoveRatio - ZoomValue * MoveRatio;
        if(UiConfig != null) {
            extraSizeRatio += UiConfig.inGameCameraZoom;
        } 

        // This equals MoveRatio × ZoomValue, so with zoom off the camera follows 0.25 of the
        // runner's X, and with zoom fully on it stays at the start X.
        float followFactor = MoveRatio - (1f - ZoomValue) * MoveRatio;
        float cameraX = GameSession.ActiveVehicle.Runner.Position;

        Camera.transform.position = Vector3.SmoothDamp(Camera.transform.position, StartPos + new Vector3(cameraX * followFactor, 0, 0), ref MoveVelocity, 0.15f);

        Camera.orthographicSize = StartZoom * (1f + extraSizeRatio);
    }
}
