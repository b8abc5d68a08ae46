/*
 * Persists the countdowns of all incubators to PlayerPrefs as one comma-joined string, restores
 * them on start, and reacts when a countdown ends. Each incubator index matches the egg button and
 * special panel of the same index in ManagerGame. A countdown that drops below zero triggers the
 * hatch once, and the hatch resets it to exactly zero. From then on, the zero check marks that egg
 * button as finished.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class IncubatorControl : MonoBehaviour
{
    char[] separator = new char[] {','};
    bool[] unlocked;

    public Sprite[] end;
    public GameObject[] incubator;

    public string savedTime;

    ManagerGame managerGame;

    // Use this for initialization
    void Start()
    {
        managerGame = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerGame>();

        // CheckEggs is "a" once times have been saved; an empty value means a first run, which
        // writes the initial times and sets the flag.
        if (PlayerPrefs.GetString("CheckEggs") == "a")
        {
            EggsTime();
        }

        if (PlayerPrefs.GetString("CheckEggs") == string.Empty)
        {
            for (int i = 0; i < incubator.Length; i++)
            {
                float time = incubator[i].GetComponent<Incubator>().currentTime;
                savedTime = savedTime + "," + time.ToString(CultureInfo.InvariantCulture);
                PlayerPrefs.SetString("SavedTime", savedTime);
            }

            PlayerPrefs.SetString("CheckEggs", "a");
        }
    }

    //Cargamos los timepos 
    void EggsTime()
    {
        savedTime = PlayerPrefs.GetString("SavedTime");

        // The string starts with a comma, so ",300,0" splits into "", "300", "0"; parsing
        // therefore starts at index 1 and writes incubator i - 1.
        string[] savedTimes = savedTime.Split(separator);

        for (int i = 1; i < savedTimes.Length; i++)
        {
            float actual = float.Parse(savedTimes[i], CultureInfo.InvariantCulture);
            incubator[i - 1].GetComponent<Incubator>().currentTime = actual;
        }
    }

    //Guardamos el tiempo que falta
    public void SavedTimeLeft()
    {
        savedTime = string.Empty;

        for (int i = 0; i < incubator.Length; i++)
        {
            float actual = incubator[i].GetComponent<Incubator>().currentTime;
            savedTime = savedTime + "," + actual.ToString(CultureInfo.InvariantCulture);
        }

        PlayerPrefs.SetString("SavedTime", savedTime);
    }

    // Update is called once per frame
    void Update()
    {
        // Times are saved every frame so the stored values stay current.
        SavedTimeLeft();

        //Comprobador de tiempos
        for (int i = 0; i < incubator.Length; i++)
        {
            if (incubator[i].GetComponent<Incubator>().currentTime == 0)
            {
                managerGame.buttonsEggs[i].GetComponent<Image>().sprite = end[i];

                managerGame.buttonsEggs[i].image.rectTransform.sizeDelta = new Vector2(120, 120); //Nuevo


                managerGame.buttonsEggs[i].interactable = false;
            }
        }

        //Comprobador de Specials
        for (int i = 0; i < incubator.Length; i++)
        {
            if (incubator[i].GetComponent<Incubator>().currentTime < 0)
            {
                UnlockedSpecial(i);
            }
        }
    }

    //Eclosionamos el huevo y desbloqueamos el pokémon
    void UnlockedSpecial(int n)
    {
        gameObject.GetComponent<AudioSource>().Play();
        managerGame.imageBtnSpecials.SetActive(true);
        managerGame.panelInfoSpecials[n].SetActive(true);

        //Nuevo
        managerGame.totalIncubator++;
        PlayerPrefs.SetInt("TotalIncubator", managerGame.totalIncubator);
        PlayerPrefs.SetString("TimeInGame", managerGame.totalTimeGame);

        // Setting the time to exactly zero stops further hatches for this slot and lets the
        // finished check take over on the next Update.
        incubator[n].GetComponent<Incubator>().currentTime = 0;


        managerGame.SpecialsSave(n);
    }
}
