using UnityEngine;

public class PocketBall : MonoBehaviour
{
    public bool ready;
    public Vector3 pokePos;
    public float speed;

    Vector3 startPos;

    ManagerGame managerGame;

    // Use this for initialization
    void Start()
    {
        managerGame = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerGame>();
        startPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Sin pokeballs no se lanza
        if (ready && managerGame.pixelballsCount <= 0)
        {
            ready = false;
        }

        // La pokeball vuela hacia el pokemon; al llegar se gasta y empieza la captura
        if (ready)
        {
            Vector3 target = managerGame.go.transform.position;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);

            if (Vector3.Distance(transform.position, target) == 0f)
            {
                ready = false;
                pokePos = transform.position;
                managerGame.pixelballsCount--;
                PlayerPrefs.SetInt("PocketBall", managerGame.pixelballsCount);
                managerGame.inAnim = true;
            }
        }

        // ManagerGame ya escondio el pokemon: devolvemos la pokeball
        if (managerGame.inAnim && !managerGame.go.activeSelf)
        {
            managerGame.inAnim = false;
            transform.position = startPos;
            managerGame.Catched();
        }
    }
}
