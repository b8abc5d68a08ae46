using UnityEngine;

public class GiftEffect : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Turns 1.5 degrees about -Z per frame, so the spin rate follows the frame rate.
        gameObject.transform.Rotate(Vector3.back * 1.5f);
    }
}
