/*
 * Orbits this camera around the target at a fixed distance, turning while the left mouse button is
 * held and zooming by scaling field of view with the scroll wheel. Yaw and pitch are seeded from
 * the starting rotation in Start, then accumulated each frame. All input and repositioning pause
 * while the pointer is over UI or a UI object is selected.
 */
using UnityEngine;

public class CameraOrbit : MonoBehaviour
{
    public Transform target;
    public float distance = 5f;
    public float sensitivity = 2f;
    public float zoomSpeed = 10f; // geser mouse whell controll FOV camera (lebih besar maka pandangan makin jauh)
    public float minFOV = 15f;
    public float maxFOV = 90f;

    private float yaw;
    private float pitch;
    private Camera cam; //komponen camera

    void Start()
    {
        if (target == null)
        {
            Debug.LogError("Target not assigned in CameraOrbit script!");
            return;
        }

        // inisial kamera
        Vector3 angles = transform.eulerAngles;
        yaw = angles.y;
        pitch = angles.x;

        cam = GetComponent<Camera>(); // komponen camera
    }

    void Update()
    {
        if (!IsInteractingWithUI())
        {
            // mulai rotasi dengan mouse click kiri
            if (Input.GetMouseButton(0))
            {
                yaw += Input.GetAxis("Mouse X") * sensitivity;
                pitch -= Input.GetAxis("Mouse Y") * sensitivity;
                // Pitch stays within ±80 degrees so the camera never reaches straight above or
                // below the target.
                pitch = Mathf.Clamp(pitch, -80f, 80f); 
            }

            // mengatur orbit kamera
            Quaternion rotation = Quaternion.Euler(pitch, yaw, 0);
            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
            // Rotating (0, 0, -distance) places the camera behind the target; with pitch and yaw
            // at 0 and distance 5, it sits 5 units back along z.
            Vector3 position = rotation * negDistance + target.position;
            transform.position = position;
            transform.LookAt(target);

            // FOV camera
            float scroll = Input.GetAxis("Mouse ScrollWheel");
            if (scroll != 0.0)
            {
                // Zoom is multiplicative: with zoomSpeed 10 and scroll 0.1, FOV is multiplied by
                // about 1.26.
                cam.fieldOfView *= Mathf.Pow(zoomSpeed, scroll);
                cam.fieldOfView = Mathf.Clamp(cam.fieldOfView, minFOV, maxFOV);
            }
        }
    }

    bool IsInteractingWithUI() //utk mengecek apakan masih di UI atau tidak
    {
        if (UnityEngine.EventSystems.EventSystem.current == null)
        {
            return false;
        }

        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            return true;
        }

        // A selected UI element also blocks camera input, even when the pointer is elsewhere.
        if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != null)
        {
            return true;
        }
        
        return false;
    }
}
