/*
 * Drives an orbiting camera from mouse input. Awake publishes the component as the shared Instance
 * and takes the ExampleCharacterCamera on the same object. SetOrbital turns the mode on and hands
 * that camera a target. From then on, LateUpdate forwards the raw mouse deltas and the scroll
 * value to UpdateWithInput every frame. While NeedOrbital is false, no input reaches the camera.
 */
using KinematicCharacterController.Examples;
using UnityEngine;

public class OrbitalCamera : MonoBehaviour
{
    public static OrbitalCamera Instance;
    public bool NeedOrbital { get; private set; }

    private Vector3 m_vectorLook;

    private ExampleCharacterCamera _characterCamera;

    private const string MouseXInput = "Mouse X";
    private const string MouseYInput = "Mouse Y";
    private const string MouseScrollInput = "Mouse ScrollWheel";

    [SerializeField] private string MouseXInputMobile;
    [SerializeField] private string MouseYInputMobile;

    [SerializeField] private string ScrollMobilePlus;
    [SerializeField] private string ScrollMobileMinus;

    public void Awake()
    {
        Instance = this;
        _characterCamera = GetComponent<ExampleCharacterCamera>();

        // The camera starts with an empty ignore list, whatever entries the prefab carried.
        _characterCamera.IgnoredColliders.Clear();
    }

    private void LateUpdate()
    {
        if(NeedOrbital)
            HandleCameraInput();
    }


    private void HandleCameraInput()
    {
        float mouseLookAxisUp = Input.GetAxisRaw(MouseYInput);
        float mouseLookAxisRight = Input.GetAxisRaw(MouseXInput);
        Vector3 lookInputVector = new Vector3(mouseLookAxisRight, mouseLookAxisUp, 0f);

        // Прокрутка колесика мыши
        float scrollInput = -Input.GetAxis(MouseScrollInput);

        // Update camera
        m_vectorLook = lookInputVector;
        _characterCamera.UpdateWithInput(Time.deltaTime, scrollInput, lookInputVector);
    }

    public void SetOrbital(bool value, Transform followTransform)
    {
        NeedOrbital = value;

        // Turning the mode off leaves the earlier follow target set on the camera.
        if(value)
        _characterCamera.SetFollowTransform(followTransform);
    }
}
