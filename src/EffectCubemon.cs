using UnityEngine;

public class EffectCubemon : MonoBehaviour
{
    private float t = 0f;

    // Update is called once per frame
    void Update()
    {
        //Destruir el gameObject al transcurrir x tiempo
        t += Time.deltaTime;

        // Self-destructs after four seconds of accumulated scaled game time.
        if (t >= 4)
        {
            Destroy(gameObject);
        }
    }
}
