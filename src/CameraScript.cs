/*
 * Turns the camera with the device gyroscope and shows the live device camera feed on a plane's
 * material.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public GameObject webCameraPlane;

    // Use this for initialization
    void Start()
    {
        // Only on mobile/no editor
        if (Application.isMobilePlatform)
        {
            // Parents the camera to an object tilted 90 degrees about X, so the local gyro
            // rotation set in Update is relative to that tilt.
            GameObject cameraParent = new GameObject("camParent");
            cameraParent.transform.position = transform.position;
            transform.parent = cameraParent.transform;
            cameraParent.transform.Rotate(Vector3.right, 90);
        }

        // Enable gyroscopic
        Input.gyro.enabled = true;
        // Start camera
        WebCamTexture cam = new WebCamTexture();
        webCameraPlane.GetComponent<MeshRenderer>().material.mainTexture = cam;
        cam.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // Negating z and w turns the gyro's right-handed attitude into Unity's left-handed frame.
        Quaternion gyroQuaternions = new Quaternion(Input.gyro.attitude.x, Input.gyro.attitude.y,
            -Input.gyro.attitude.z, -Input.gyro.attitude.w);
        transform.localRotation = gyroQuaternions;
    }
}
