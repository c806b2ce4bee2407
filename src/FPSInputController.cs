using UnityEngine;

/// <summary>
/// The player's shoot and zoom inputs, which the on-screen buttons call through UIController.
/// </summary>
public class FPSInputController : MonoBehaviour {

    public static FPSInputController Instance;
    public Gun gun;
    public Camera fpsCamera;
    public float zoomFieldOfView = 30;

    float normalFieldOfView;
    bool zoomed;

    void Awake()
    {
        Instance = this;
        normalFieldOfView = fpsCamera.fieldOfView;
    }

    public void OnShoot()
    {
        gun.Shoot();
    }

    /// <summary>
    /// Switches the camera between its own field of view and the zoomed one.
    /// </summary>
    public void OnZoom()
    {
        zoomed = !zoomed;
        fpsCamera.fieldOfView = zoomed ? zoomFieldOfView : normalFieldOfView;
    }
}
