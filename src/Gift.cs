/*
 * Handles a tappable gift object whose prize is rolled ahead of time and applied when the player
 * taps the gift or presses Jump. SelectGift picks an item (pixelballs, money or an incubator).
 * When some egg buttons are not white, it may instead pick one of those eggs, with odds that
 * depend on how many there are. TakeGift credits the prize through ManagerGame, saves the counts
 * to PlayerPrefs and asks ManagerGame to place the next gift. Close rolls a new prize and hides
 * the prize panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gift : MonoBehaviour
{
    /// <summary>
    /// Holds the prize kind 0 to 3 (one ball, three balls, money, incubator), or the egg button
    /// index when eggGift is set.
    /// </summary>
    int actualGift;
    int actualMoney;
    /// <summary>
    /// Number of egg buttons whose image colour is not white, refilled by CheckEggsComplete.
    /// </summary>
    int missingEggs;

    float currentAlphaGift;

    public Sprite[] giftSprites;
    public Sprite openGift;
    public Sprite closeGift;

    public Text giftText;
    public Image realGiftImage;

    public GameObject panelGift;

    bool rayHit;
    bool catchedGift;
    bool eggGift;
    bool giftSelected;
    
    ManagerGame managerGame;

    // Use this for initialization
    void Start()
    {
        // The gift starts out showing the texture of the closed sprite.
        gameObject.GetComponentInChildren<Renderer>().material.mainTexture = closeGift.texture;
        managerGame = GameObject.FindGameObjectWithTag("Code").GetComponent<ManagerGame>();
        panelGift.SetActive(false);

        catchedGift = false;
    }

    //Comprobamos cuantos huevos faltan por completar
    void CheckEggsComplete()
    {
        missingEggs = 0;
        for (int i = 0; i < managerGame.buttonsEggs.Length; i++)
        {
            //Comprobar los que no son blancos
            if (managerGame.buttonsEggs[i].GetComponent<Image>().color != Color.white)
            {
                missingEggs++;
            }
        }
    }

    
    //Seleccionamos lo que nos tocará en el regalo
    public void SelectGift()
    {
        // missingEggs must be fresh before choosing between the plain table and the egg tables.
        CheckEggsComplete();

        if (missingEggs == 0)
        {
            Debug.Log("Sin huevo");
            // Random.Range with ints excludes the upper bound, so random runs from 1 to 99 and the
            // bands below cover every value.
            int random = Random.Range(1, 100);
            if (random < 40)
            {
                actualGift = 0; //Pokeballs
                giftText.text = "You win 1 PixelBall";
            }
            if (random >= 40 && random < 70)
            {
                actualGift = 1; //Pokeballs
                giftText.text = "You win 3 Pixelballs";
            }

            if (random >= 70 && random < 95)
            {
                actualGift = 2; //Pixelbills
                // This is an integer range, so the amount is 5 to 19.
                actualMoney = Random.Range(5, 20);
                giftText.text = "You win " + actualMoney + " pixelbills!!";
            }


            if (random >= 95 && random < 100)
            {
                actualGift = 3; //Incubator
                giftText.text = "You have 1 Incubator more!!";
            }

            realGiftImage.sprite = giftSprites[actualGift];
        }
        else
        {
            Debug.Log("Con huevo");

            // Reset first so an egg from an earlier roll does not carry into this one.
            eggGift = false;

            int random = Random.Range(1, 100);

            // Odds depend on the non-white egg count: more than 6 puts the egg band at 65 to 97
            // (33 values), 3 to 6 puts it at 75 to 97, and 1 or 2 puts it at 85 to 97.
            if (missingEggs > 6)
            {
                Debug.Log("Mas huevos");
                if (random < 25)
                {
                    actualGift = 0; //Pokeballs
                    giftText.text = "You win 1 Pocket Ball";
                }
                if (random >= 25 && random < 45)
                {
                    actualGift = 1; //Pokeballs
                    giftText.text = "You win 3 Pocket Balls";
                }

                if (random >= 45 && random < 65)
                {
                    actualGift = 2; //Pixelbills
                    actualMoney = Random.Range(20, 40);
                    giftText.text = "You win " + actualMoney + " pixelbills!!";
                }

                // This is checked before the egg band, but the bands do not overlap, so the order
                // does not change the result.
                if (random >= 98 && random < 100)
                {
                    actualGift = 3; //Incubator
                    giftText.text = "You have 1 Incubator more!!";
                }

                if (random >= 65 && random < 98)
                {
                    //Huevo
                    eggGift = true;
                }
            }
            else if (missingEggs <= 6 && missingEggs >= 3)
            {
                Debug.Log("Mas o menos huevos");
                if (random < 25)
                {
                    actualGift = 0; //Pokeballs
                    giftText.text = "You win 1 Pocket Ball";
                }
                if (random >= 25 && random < 45)
                {
                    actualGift = 1; //Pokeballs
                    giftText.text = "You win 3 Pocket Balls";
                }

                if (random >= 45 && random < 75)
                {
                    actualGift = 2; //Pixelbills
                    actualMoney = Random.Range(20, 40);
                    giftText.text = "You win " + actualMoney + " pixelbills!!";
                }

                if (random >= 98 && random < 100)
                {
                    actualGift = 3; //Incubator
                    giftText.text = "You have 1 Incubator more!!";
                }

                if (random >= 75 && random < 98)
                {
                    //Huevo
                    eggGift = true;
                }
            }
            else
            {
                Debug.Log("Menos Huevos");
                if (random < 30)
                {
                    actualGift = 0; //Pokeballs
                    giftText.text = "You win 1 Pocket Ball";
                }
                if (random >= 30 && random < 65)
                {
                    actualGift = 1; //Pokeballs
                    giftText.text = "You win 3 Pocket Balls";
                }

                if (random >= 65 && random < 85)
                {
                    actualGift = 2; //Pixelbills
                    actualMoney = Random.Range(10, 30);
                    giftText.text = "You win " + actualMoney + " pixelbills!!";
                }

                if (random >= 98 && random < 100)
                {
                    actualGift = 3; //Incubator
                    giftText.text = "You have 1 Incubator more!!";
                }

                if (random >= 85 && random < 98)
                {
                    //Huevo
                    eggGift = true;
                }
            }

            if (!eggGift)
            {
                // Item prizes use giftSprites indexed by kind, so the array needs at least four
                // entries.
                realGiftImage.sprite = giftSprites[actualGift];
            }
            else
            {
                giftText.text = "Great!! You win a Pixelmon Egg!!";
                // Draws indices until it hits a button that is not white; missingEggs is above
                // zero here, so at least one such button exists.
                actualGift = Random.Range(0, managerGame.buttonsEggs.Length);

                while (managerGame.buttonsEggs[actualGift].GetComponent<Image>().color == Color.white)
                {
                    actualGift = Random.Range(0, managerGame.buttonsEggs.Length);
                }

                // The prize image reuses the sprite of the chosen egg button.
                realGiftImage.sprite = managerGame.buttonsEggs[actualGift].image.sprite;
                giftSelected = true;
            }
        }
    }


    // Update is called once per frame
    void Update()
    {
        // A single touch in its first frame is cast into the scene, and only a hit on this gift
        // object collects it.
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                rayHit = Physics.Raycast(ray, out hit);

                if (rayHit && gameObject == hit.transform.gameObject)
                {
                    panelGift.SetActive(true);
                    TakeGift();

                    // Deactivating the gift stops Update, so it is collected once per activation.
                    gameObject.SetActive(false);
                }
            }
        }

        // The Jump button collects the gift without any raycast.
        if (Input.GetButton("Jump"))
        {
            panelGift.SetActive(true);
            TakeGift();

            gameObject.SetActive(false);
        }
    }

    //Funcion para recoger el regalo
    void TakeGift()
    {
        // eggGift decides how actualGift is read: as a prize kind, or as an egg index passed to
        // EggCatch.
        if (!eggGift)
        {
            if (actualGift == 0)
            {
                managerGame.pixelballsCount++;
                PlayerPrefs.SetInt("PocketBall", managerGame.pixelballsCount);
            }
            else if (actualGift == 1)
            {
                managerGame.pixelballsCount += 3;
                PlayerPrefs.SetInt("PocketBall", managerGame.pixelballsCount);
            }
            else if (actualGift == 2)
            {
                managerGame.money += actualMoney;
                PlayerPrefs.SetInt("Money", managerGame.money);
            }
            else if (actualGift == 3)
            {
                managerGame.totalIncubator++;
                PlayerPrefs.SetInt("TotalIncubator", managerGame.totalIncubator);
            }
        }
        else
        {
            managerGame.EggCatch(actualGift);
            eggGift = false;
        }

        // Sets a new random value from 80 to 120 for ManagerGame's gift timer before GiftPos is
        // called.
        managerGame.timeCreateGift = Random.Range(80f, 120f);
        managerGame.GiftPos();
        actualMoney = 0;
    }

    public void Close()
    {
        // The prize is rolled when the panel closes, so the next collection applies it.
        SelectGift();
        panelGift.SetActive(false);
    }
}
