using UnityEngine;

public class EffectInfoPoke : MonoBehaviour
{
    public float scrollSpeed;
    public float tileSizeX;
    public int dir;

    private Vector3 startPosition;

    // Use this for initialization
    void Start()
    {
        startPosition = transform.position; //Utilizamos la posicion inicial del objeto

        // Overwrites any Inspector value with 0 or 1, since the integer upper bound is exclusive.
        dir = Random.Range(0, 2);
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Offset wraps into [0, tileSizeX); e.g. speed 2, tile 5, time 3 gives 6, wrapped to 1.
        float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeX); //repetir el efecto

        //Movimiento en el Eje X
        if (dir == 0)
        {
            transform.position = new Vector3(startPosition.x + newPosition,
                GetComponentInParent<Transform>().position.y, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(startPosition.x - newPosition,
                GetComponentInParent<Transform>().position.y, transform.position.z);
        }
    }
}
