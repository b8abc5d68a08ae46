using UnityEngine;

public class Effect : MonoBehaviour
{
    private Transform pokeball;

    // Use this for initialization
    void Start()
    {
        // An object tagged Pokeball must exist at Start; this effect then tracks its position
        // every frame.
        pokeball = GameObject.FindGameObjectWithTag("Pokeball").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.position = pokeball.position;
    }
}
