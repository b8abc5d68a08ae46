/*
 * Runs the catch-and-collect loop. Start restores saved progress from PlayerPrefs, or seeds it on
 * first run, and rebuilds the creature, egg and incubator buttons from comma-joined index strings.
 * It also preloads banner, interstitial and rewarded-video ads. Each frame, Update counts down a
 * random timer until the creature object go appears, updates hint text, arms the ball on a tap,
 * pushes menu flags into Animators and refreshes counters and shop buttons. Catched records a
 * capture, shows an ad and calls posiciono to choose the next creature. Shop and video-reward
 * paths change money or stock and write it to PlayerPrefs at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class ManagerGame : MonoBehaviour {

	/// <summary>
	/// Seconds left before the current creature appears. Update counts it down only while timeCount
	/// is true and fondo is inactive.
	/// </summary>
	private float timeCreate;
	
	/// <summary>
	/// Total play seconds, added to each frame and mirrored as text in totalTimeGame for the
	/// "TimeInGame" key.
	/// </summary>
	private float timeInGame;
	
	/// <summary>
	/// Countdown to activating the gift. It starts at 30–60 s and only decreases while both gift
	/// and fondo are inactive.
	/// </summary>
	public  float timeCreateGift;

	/// <summary>
	/// GiftPos keeps sampling until the gift's distance from the world origin lies between minDist
	/// and maxDist.
	/// </summary>
	public float minDist;
	public float maxDist;

	/// <summary>
	/// One third of timeCreate. Update compares the countdown with it and with twice it to pick one
	/// of three hint messages.
	/// </summary>
	public float changeMsj;
	
	/// <summary>
	/// Index into dinos and into the "Pixelmon"+i save keys for the creature now on screen.
	/// posiciono sets it and Catched credits it.
	/// </summary>
	private int numberEnemy;

	/// <summary>
	/// Egg index chosen by OpenPanelEggs and used by YesPanelEggs.
	/// </summary>
	private int eggsSelected;
	
	/// <summary>
	/// Sum of all saved per-creature capture counts, recomputed by DinosCatched.
	/// </summary>
	private int hunter;

	/// <summary>
	/// Number of entries in the specials list, recounted by SpecialsCatched.
	/// </summary>
	private int specialHunter;
	
	public int totalIncubator;

	public int pixelballsCount;

	public int money;

	public int pricePixelballs;

	public int priceIncubator;
	
	
	/// <summary>
	/// Stored as comma-prefixed indices such as ",3,7". Splitting gives ["", "3", "7"], which is
	/// why every reader loop starts at 1.
	/// </summary>
	private string specials;

	/// <summary>
	/// Same comma-prefixed format as specials, under the "Eggs" key.
	/// </summary>
	private string eggs;

	/// <summary>
	/// Same comma-prefixed format, under "InIncubators". It lists the eggs placed in incubators.
	/// </summary>
	private string inIncubator;
	
	/// <summary>
	/// While true, Update pins the ball to PocketBall.pokePos and shrinks go toward it.
	/// </summary>
	public bool inAnim;

	/// <summary>
	/// Checked when the countdown reaches zero to decide whether go is shown.
	/// </summary>
	public bool waitCatch;

	public bool cameraApproach;
	
	/// <summary>
	/// Turned on by posiciono and off once timeCreate reaches zero.
	/// </summary>
	private bool timeCount;

	/// <summary>
	/// This and the following panel flags are only set by the UI methods below. Update copies them
	/// into Animator bools every frame.
	/// </summary>
	private bool inMenu;

	private bool inSpecials;

	private bool inPokedinos;
	
	private bool inEggs;

	private bool inShop;

	private bool inHelp;

	private bool inInfo;

	private bool inPanelIncubator;

	/// <summary>
	/// Separate from inSpecials. It drives animSpecials for the special info pages.
	/// </summary>
	private bool specialsOn;

	/// <summary>
	/// Set by the rewarded callback and consumed by the close callback, so money is added once per
	/// finished video.
	/// </summary>
	private bool videoComplete;

	public Transform posCentro;

	public Transform posDerecha;

	public Transform posIzquierda;

	private bool rayHit;
	
	private string[] listSpecials;

	private string[] listEggs;

	private string[] listIncubator;

	public Text morePocketBall;

	public Text consola;

	public Text incubatorText;

	public Text incubatorTextInGame;

	public Text pixelballsTextInGame;

	public Text moneyTextInGame;

	public Text pixelmonHunter;

	public Text pricePixelballsText;

	public Text priceIncubatorText;

	public Text incubatorTextInShop;

	public Text pixelballsTextInShop;

	public Text moneyTextInShop;

	public Text videoText;

	public GameObject pokeball;

	public GameObject go;
	
	public GameObject gift;
	
	public GameObject videoReward;

	public GameObject mainCamera;

	public GameObject fondo;

	public GameObject imageBtnPokedinos;

	public GameObject imageBtnEggs;

	public GameObject imageBtnSpecials;

	public GameObject imagePanelEggs;

	public GameObject imagePanelEndEgg;

	public GameObject imagePanelEndDino;

	public GameObject inGame;

	/// <summary>
	/// One button per creature. Index i matches the "Pixelmon"+i key and panelInfo[i].
	/// </summary>
	public GameObject[] buttons;

	public GameObject[] panelInfo;

	public GameObject[] panelInfoSpecials;

	/// <summary>
	/// Indexed by egg number, the same as buttonsEggs.
	/// </summary>
	public GameObject[] incubatorImage;
	
	public Button[] buttonsSpecials;

	public Button[] buttonsEggs;

	public Button btnBuyPixelballs;

	public Button btnBuyIncubator;
	
	/// <summary>
	/// Its length bounds numberEnemy, and its textures are applied to go.
	/// </summary>
	public Sprite[] dinos;
		
	public Animator animPanelMenu;

	public Animator animMenuPokedinos;

	public Animator animMenuEggs;

	public Animator animMenuSpecials;

	public Animator animMenuShop;

	public Animator animHelp;

	public Animator animInfo;

	public Animator animIncubator;

	public Animator animSpecials;

	private IncubatorControl incubatorControl;
	
	public string totalTimeGame;
	
	public string zoneId;

	public string UnityAdsID;

	public string adUnitIdBanner;

	public string adUnitIdInterestitial;

	public string adUnitIdVideo;
	
	BannerView bannerView;

	InterstitialAd interstitial;

	AdRequest requestInterestitial;

	RewardBasedVideoAd rewardBasedVideo;

	char[] separator = new char[] {','};
	
	void Start()
	{
		// Stops the overlay Image from catching UI pointer raycasts.
		inGame.GetComponent<Image>().raycastTarget = false;
		
		// Get a reference to the incubator control
		incubatorControl = GameObject.FindGameObjectWithTag("Code").GetComponent<IncubatorControl>();

		// Tiempo para capturar un pokemon
		timeCreate = UnityEngine.Random.Range(5f,20f);

		// tiempo de intervalo para los msj en pantalla
		changeMsj = timeCreate/3f;

		// Iniciamos las Variables
		inGame.SetActive(true);
		// The menu Animator opens on launch, and go will be shown when the first countdown ends.
		inMenu = true;
		waitCatch = true;
		pokeball.SetActive(false);
		go.SetActive(false);
		imageBtnEggs.SetActive(false);
		imageBtnPokedinos.SetActive(false);
		imageBtnSpecials.SetActive(false);
		gift.SetActive(false);
		timeCount = false;
		timeCreateGift = UnityEngine.Random.Range(30f, 60f);
		morePocketBall.enabled = false;
		// While fondo is active, neither the creature countdown nor the gift countdown runs.
		fondo.SetActive(true);

		// Se deshabilitan todos los pokemons no obtenidos de la lista especials
		for (int i=0;i<buttonsSpecials.Length;i++)
		{
			// Every entry starts locked. SpecialsCatched and GiftedEggs below unlock the saved
			// ones.
			buttonsSpecials[i].interactable = false;
		}


		// Se deshabilitan todos los pokemons no obtenidos de la lista eggs
		for (int i=0;i<buttonsEggs.Length;i++)
		{
			buttonsEggs[i].interactable = false;
		}
		
		// Se deshabilitan los huevos que estan empollando
		for (int i=0;i<incubatorImage.Length;i++)
		{
			incubatorImage[i].SetActive(false);
		}

		// Buscamos y mostramos si hay pokemons obtenidos de la lista de especiales y huevos
		
		if (PlayerPrefs.GetString ("Specials") != null)
		{
			// Each saved entry after the leading comma must parse as an int and index
			// buttonsSpecials, or int.Parse or the array access throws.
			SpecialsCatched(); 
		}

	     // Buscamos y mostramos si hay recompensas de huevos obtenidos en el juego
		
		if (PlayerPrefs.GetString ("Eggs") != null)
		{
			GiftedEggs(); 
		}
	    
		// Se buscan y cargan si hay huevos en la incubadora
		
	    if (PlayerPrefs.GetString ("InIncubators") != null)
		{
			IncubatorEggs(); 
		}

		// Se buscan y cargan si hay pokeballs, huevos en incubadora, tiempo que le toma encontrar un pokemon. en caso contrario
		// estaremos comenzando un nuevo juego y se inicia con unos valores
		
		if(PlayerPrefs.GetString("Check") == "a")
		{
			// The "Check" value "a" marks a save that already exists, so counters are read back
			// from their keys.
			pixelballsCount = PlayerPrefs.GetInt("PocketBall");
			
			totalIncubator = PlayerPrefs.GetInt("TotalIncubator");
				
			totalTimeGame = PlayerPrefs.GetString("TimeInGame");

			hunter = PlayerPrefs.GetInt("Hunter");

			money = PlayerPrefs.GetInt("Money");

			timeInGame = float.Parse(totalTimeGame);
		}
		// GetString returns an empty string for a missing key, so a fresh install takes this
		// branch: 10 balls, 1 incubator, 100 money.
		if (PlayerPrefs.GetString("Check") == string.Empty)
		{
			// Creamos el primer juego y sus variables
			
			pixelballsCount = 10;
			totalIncubator = 1;
			timeInGame = 0f;
			totalTimeGame = timeInGame.ToString ();
			money = 100;

			// Salvamos estas variables
			
			PlayerPrefs.SetString("Check","a");
			PlayerPrefs.SetInt("PocketBall",pixelballsCount);
			PlayerPrefs.SetInt("TotalIncubator",totalIncubator);
			PlayerPrefs.SetString("TimeInGame", totalTimeGame);
			PlayerPrefs.SetInt("Money", money);
			
			// Creamos y guardamos los pokemons iniciales
			
			for (int i=0; i< buttons.Length; i++)
			{
				// Zeroes every creature count so DinosCatched finds a key for each button.
				PlayerPrefs.SetInt("Pixelmon" + i,0);
			}
			
			hunter = 0;
            specialHunter = 0;
		}
		// Recomputes hunter from the per-creature counts, replacing the value read from "Hunter".
		DinosCatched();
		priceIncubatorText.text = priceIncubator.ToString();
		pricePixelballsText.text = pricePixelballs.ToString();
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize(UnityAdsID);
		}
		// Creates the banner at the top. HandleOnAdFailedToLoad is attached to retry a failed
		// load.
		bannerView = new BannerView(adUnitIdBanner, AdSize.SmartBanner, AdPosition.Top);
		AdRequest requestBanner = new AdRequest.Builder().Build();
		bannerView.LoadAd(requestBanner);
		bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;	
		
		// The interstitial is preloaded so Catched can show it at once. AdmobOnAdClosed then
		// replaces it.
		interstitial = new InterstitialAd(adUnitIdInterestitial);
		requestInterestitial = new AdRequest.Builder().Build();
		interstitial.LoadAd(requestInterestitial);
		interstitial.OnAdClosed += AdmobOnAdClosed;	
		
		// Handlers are attached to the shared rewarded-video instance before its first load.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
	    rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;   
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		RequestRewardedVideo();
		bannerView.Show();
		videoComplete = false;

		// Gives the gift its content and position. posiciono then picks the first creature and
		// starts the countdown.
		gift.GetComponent<Gift>().SelectGift();
		GiftPos();
		StartCoroutine(posiciono());
	}
	
	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// Destroys the failed banner and loads a new one. Only the banner made in Start has this
		// handler attached, so this retry runs once.
		bannerView.Destroy();
		bannerView = new BannerView(adUnitIdBanner, AdSize.SmartBanner, AdPosition.Top);
		AdRequest requestBanner = new AdRequest.Builder().Build();
		bannerView.LoadAd(requestBanner);
	}

	private void RequestRewardedVideo()
	{
		AdRequest requestVideo = new AdRequest.Builder().Build();		
		// Loads into the shared rewarded-video instance under adUnitIdVideo.
		rewardBasedVideo.LoadAd(requestVideo, adUnitIdVideo);
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		videoReward.SetActive(false);
		// Money is added only if HandleRewardBasedVideoRewarded fired first. Closing without a
		// reward just hides the panel.
		if(videoComplete)
		{
			money += 100;
			PlayerPrefs.SetInt("Money", money);
			videoComplete = false;
			moneyTextInShop.GetComponentInParent<Animation>().Play();
		}
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		// Removing before adding keeps exactly one subscription of each handler on the shared
		// instance. The next video is then preloaded.
		rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;   
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		RequestRewardedVideo();
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
	    videoReward.SetActive(false);
		// Only marks completion. The 100 money is added when the video closes.
		videoComplete = true;
	}

	void Update ()
	{
		pixelmonHunter.text = hunter.ToString();
		
		timeInGame += Time.deltaTime;
		totalTimeGame = timeInGame.ToString();
		// Saves when the running time modulo 10 is at most 0.05. That is the first 0.05 s of each
		// 10 s window: about three frames at 60 fps, and possibly none when frames are longer than
		// 0.05 s.
		if(timeInGame % 10f <= 0.05f)
		{
		PlayerPrefs.SetString("TimeInGame", totalTimeGame);
		}
		//activare o desactivar animaciones
		animPanelMenu.SetBool ("MenuOn", inMenu);
		animMenuPokedinos.SetBool ("PokedinosOn", inPokedinos);
		animMenuEggs.SetBool ("EggsOn", inEggs);
		animIncubator.SetBool ("IncubatorOn", inPanelIncubator);
		animMenuSpecials.SetBool ("SpecialsOn", inSpecials);
		animMenuShop.SetBool("ShopOn", inShop);
		animHelp.SetBool("HelpOn", inHelp);
		animInfo.SetBool("InfoOn", inInfo);
		animSpecials.SetBool("SpecialsOn", specialsOn);
		if(!gift.activeInHierarchy && !fondo.activeInHierarchy)
		{
			// The gift appears once this reaches zero. Activating it stops the countdown.
			timeCreateGift -= Time.deltaTime;
			if(timeCreateGift<0f)
			{
				gift.SetActive(true);
			}
		}
		// tiempo para encontrar un pokemon
		if(timeCount && !fondo.activeInHierarchy)
		{
			// Pauses while fondo is active, for example while the menu is open.
			timeCreate -= Time.deltaTime;
		}
		
		// textos de avisos de donde se encuentra el pokemon
		if(timeCreate >= changeMsj*2)
		{
			// Example: timeCreate 12 gives changeMsj 4. Values of 8 and above search, 4 up to 8
			// say near, above 0 say a few steps, and 0 or below prompts to collect.
			consola.text = "Searching pixelmons...";
		} else if (timeCreate >= changeMsj && timeCreate < changeMsj*2)
		{
			consola.text = "There's a pixelmon very near here...";
		} else if (timeCreate < changeMsj && timeCreate > 0f)
		{
			consola.text = "Follow just a few steps more ...";
		} else if (timeCreate <= 0f)
		{
			consola.text = "Add it to your collection!";
			// Stops the countdown. This branch runs every frame while timeCreate stays at or below
			// zero, so later changes to waitCatch show or hide go.
			timeCount = false;
			if(waitCatch)
			{
				go.SetActive(true);
			} else {
				go.SetActive(false);
			}
		}
		
		//Test para version raton en unity
		if (Input.GetMouseButtonDown(0))
		{
			// Mouse path: a click on an object named "Collider" activates the ball.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if(hit.transform.name == "Collider")
				{
					pokeball.SetActive(true);
				}
			}
		}
		
		// Cuando apretamos la pantalla en el sitio correcto se lanza la pokeball
		
		if(Input.touchCount == 1)
		{
			// Reacts only to the first frame of a single-finger touch. Multi-touch is ignored.
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Ray rayTouch = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hitTouch = new RaycastHit();
				rayHit = Physics.Raycast(rayTouch, out hitTouch);
				// Arms the ball only when the ray hits the ball object itself.
				if (rayHit && pokeball == hitTouch.transform.gameObject)
				{
					pokeball.GetComponent<PocketBall>().ready = true;
				}
			}

		}
		
		// animacion al devolver la pokeball
		
		if (inAnim)
		{
			pokeball.transform.position = pokeball.GetComponent<PocketBall>().pokePos;
			// Shrinks go by 0.01 per frame. From 0.03 it takes about four frames before x scale
			// drops below zero and go is hidden. posiciono restores the scale.
			if(go.transform.localScale.x >= 0)
			{
				go.transform.position = Vector3.MoveTowards(go.transform.position, pokeball.GetComponent<PocketBall>().pokePos, 2f * Time.deltaTime);
				go.transform.localScale -= new Vector3(0.01f, 0.01f, 0.01f);
			}else{
				go.SetActive(false);
			}
		}
		
		// Turns the creature and the gift to face the camera.
		go.transform.LookAt(mainCamera.transform.position);
	    gift.transform.LookAt(mainCamera.transform.position);

		pixelballsTextInGame.text = pixelballsCount.ToString();
		pixelballsTextInShop.text = pixelballsCount.ToString();
		// Counters turn red at zero or below, and the buy-more prompt appears when no balls are
		// left.
		pixelballsTextInGame.color = pixelballsCount <= 0 ? Color.red : Color.white;
		pixelballsTextInShop.color = pixelballsCount <= 0 ? Color.red : Color.white;
		morePocketBall.enabled = pixelballsCount<=0;
		incubatorText.text = "X " + totalIncubator;
		incubatorTextInGame.text = totalIncubator.ToString();
		incubatorTextInShop.text = totalIncubator.ToString();
		incubatorTextInShop.color = totalIncubator <= 0 ? Color.red : Color.white;
		incubatorText.color = totalIncubator <= 0 ? Color.red : Color.white;
		moneyTextInGame.text = money.ToString();
		moneyTextInShop.text = money.ToString();
		moneyTextInShop.color = money <= 0 ? Color.red : Color.white;
		moneyTextInGame.color = money <= 0 ? Color.red : Color.white;
		// The buy methods do not check money themselves. These interactable flags are the only
		// guard on purchases.
		btnBuyPixelballs.interactable = money >= pricePixelballs;
		btnBuyIncubator.interactable = money >= priceIncubator;

	}
	
	
	// Mostrar y desbloquear los pokemons capturados
	
	void DinosCatched()
	{
		//controlo cuantos pokemons tengo
		 hunter = 0;
		 // For each creature, labels the button with its saved count. A count of 1 or more gives
		 // full colour and makes it clickable; otherwise the button is dimmed to half-transparent
		 // black and locked. All counts are summed into hunter and saved.
		 for (int i=0; i<buttons.Length; i++)
		 {
		 	buttons[i].GetComponentInChildren<Text>().text = "x " + PlayerPrefs.GetInt("Pixelmon" + i);
		 	if(PlayerPrefs.GetInt("Pixelmon" + i) >=1)
		 	{
				buttons[i].GetComponentInChildren<Text>().enabled = true;
				buttons[i].GetComponent<Image>().color = new Color(1f,1f,1f,1f);
			 	buttons[i].GetComponent<Button>().interactable = true;
		 	} else
			{
				buttons[i].GetComponentInChildren<Text>().enabled = false;
				buttons[i].GetComponent<Image>().color = new Color(0f,0f,0f,0.5f);
				buttons[i].GetComponent<Button>().interactable = false;
			}
		 	hunter += PlayerPrefs.GetInt("Pixelmon" + i);
		 }
		PlayerPrefs.SetInt("Hunter",hunter);
	}

	// Pasos para la funcion OnMouseDown() y devolver la pokeball
	
	public void Catched()
	{
		// Restablecemos las variables para un nuevo pokemon salvaje y msj que aparecen mientras lo buscas
	    timeCreate = UnityEngine.Random.Range(10f,40.0f);
		// Later creatures take 10–40 s. Example: 30 gives changeMsj 10.
		changeMsj = timeCreate/3;
		consola.text = "Perfect !!!you have a new cubemon";
		consola.GetComponent<AudioSource>().Play();
		
		//controlo cuantos pokemons tengo
		
		  int captures = PlayerPrefs.GetInt("Pixelmon" + numberEnemy);
		  // Increments and saves the count for the creature that was on screen. DinosCatched then
		  // refreshes the buttons and hunter.
		  captures ++;
		
		  // Salvo el pokemon capturado
		
		  PlayerPrefs.SetInt("Pixelmon" + numberEnemy, captures);
		
		  // Muestro los pokemon que tengo capturados
		  DinosCatched();
 
		  // Salvo el tiempo que llevo jugado
		  
		  PlayerPrefs.SetString("TimeInGame", totalTimeGame);

		// Escondo la pokeball
		
		pokeball.SetActive(false);
		
		// pop anuncio admob/unity Ads

		if(interstitial.IsLoaded())
		{
			// Prefers a loaded AdMob interstitial, whose close handler replaces it. Otherwise it
			// shows Unity Ads if ready, else it reloads AdMob and initializes Unity Ads again.
			interstitial.Show();
		} 
		else if (Advertisement.IsReady())
		{
			Advertisement.Show();
			// Each replacement interstitial needs AdmobOnAdClosed attached again.
			interstitial.Destroy();
			interstitial = new InterstitialAd(adUnitIdInterestitial);
			requestInterestitial = new AdRequest.Builder().Build();
			interstitial.LoadAd(requestInterestitial);
			interstitial.OnAdClosed += AdmobOnAdClosed;
		} else
		{
			interstitial.Destroy();
			interstitial = new InterstitialAd(adUnitIdInterestitial);
			requestInterestitial = new AdRequest.Builder().Build();
			interstitial.LoadAd(requestInterestitial);
			interstitial.OnAdClosed += AdmobOnAdClosed;
			if(Advertisement.isSupported)
			{
				Advertisement.Initialize(UnityAdsID);
			}
		}
		// A count of exactly 1 means this is the first capture of the creature: its info page
		// opens and the collection badge is shown.
		if (PlayerPrefs.GetInt("Pixelmon" + numberEnemy) == 1)
		{
			OpenInfo (numberEnemy);
			imageBtnPokedinos.SetActive(true);
		}
		// Picks the next creature and restarts the countdown.
		StartCoroutine(posiciono());
	}
	

	void AdmobOnAdClosed(object sender, EventArgs args)
	{
		// Replaces the closed interstitial with a freshly loaded one and reattaches this handler,
		// so the next capture can show an ad.
		interstitial.Destroy();
		interstitial = new InterstitialAd(adUnitIdInterestitial);
		requestInterestitial = new AdRequest.Builder().Build();
		interstitial.LoadAd(requestInterestitial);
		interstitial.OnAdClosed += AdmobOnAdClosed;		
		checkAchievements();
	}
	
	void checkAchievements()
	{
	}
	
	public IEnumerator posiciono() 
	{
		
		// Restores the scale that the return animation shrank.
		go.transform.localScale = new Vector3(0.03f,0.03f,0.03f);
		// The upper bound is exclusive, so numberEnemy is in 0 to dinos.Length - 1.
		numberEnemy = UnityEngine.Random.Range(0, dinos.Length);
		go.GetComponentInChildren<MeshRenderer>().material.mainTexture = dinos[numberEnemy].texture;
		// All work happens before the first yield, so StartCoroutine runs it straight away within
		// the caller's frame.
		timeCount = true;
	
		yield return 0;
	}
	
	
	// Salvamos los pokemons que se capturan 
	public void SpecialsSave(int n)
	{
		// Appends without checking for duplicates. A repeated n is stored twice, and
		// SpecialsCatched counts it twice in specialHunter.
		specials = specials + "," + n;
		PlayerPrefs.SetString("Specials", specials);
		SpecialsCatched ();
	}
	
	// Cargamos los pokemon capturados de la lista especiales
	
	void SpecialsCatched()
	{
		// Re-reads the whole saved list, unlocks each listed button and counts the entries.
		specialHunter = 0;
		specials = PlayerPrefs.GetString("Specials");
		listSpecials = specials.Split(separator);
		for(int i=1; i<listSpecials.Length;i++)
		{
			int num = int.Parse(listSpecials[i]);
			buttonsSpecials[num].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			buttonsSpecials[num].interactable = true;
			specialHunter++;
		}
		checkAchievements();
	}
	
	public void GiftPos()
	{

		// Rejection sampling: x and z are drawn in ±maxDist at camera height. Because that height
		// also counts toward the distance, the loop ends only if some sampled point lies within
		// minDist..maxDist.
		gift.transform.position = new Vector3(UnityEngine.Random.Range(-maxDist,maxDist), 
		                                       mainCamera.transform.position.y,
		                                       UnityEngine.Random.Range(-maxDist,maxDist));
		float dist = Vector3.Distance(gift.transform.position, Vector3.zero);

		while(Mathf.Abs(dist)< minDist || Mathf.Abs(dist)> maxDist)
		{
			gift.transform.position = new Vector3(UnityEngine.Random.Range(-maxDist,maxDist), 
			                                       mainCamera.transform.position.y,
			                                       UnityEngine.Random.Range(-maxDist,maxDist));
			dist = Vector3.Distance(gift.transform.position, Vector3.zero);
		}

		// The same 0.03 scale posiciono gives the creature.
		gift.transform.localScale = new Vector3 (0.03f,0.03f,0.03f);
	}

	// Se cargan las ganancias de huevo recompensados
	
	void GiftedEggs()
	{
		// Unlocks every egg button listed in the saved string. It also fills eggs, which EggCatch
		// then reads.
		eggs = PlayerPrefs.GetString("Eggs");		
		listEggs = eggs.Split(separator);
		for(int i=1; i<listEggs.Length;i++)
		{
			int num = int.Parse(listEggs[i]);
			buttonsEggs[num].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			buttonsEggs[num].interactable = true;
		}
	}
	
	// Captura de los huevos del juego y el guardado
	
	public void EggCatch(int n)
	{
		// Scans the current list so an egg already owned is not added or unlocked twice.
		bool owned = false;
		listEggs = eggs.Split(separator);
		for(int i=1;i<listEggs.Length;i++)
		{	
			if(n == int.Parse(listEggs[i]))
			{
				owned = true;
			}
		}
		if(!owned)
		{
		eggs = eggs + "," + n.ToString();
		PlayerPrefs.SetString("Eggs", eggs);
		buttonsEggs[n].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		buttonsEggs[n].interactable = true;
		// Shows the badge on the eggs menu button. Pokedinos, Specials and Eggs clear their own
		// badge when opened.
		imageBtnEggs.SetActive(true);
		}
		
	}
	
	// Control de los huevos que hay en la incubadora
	
	void IncubatorEggs()
	{
		inIncubator = PlayerPrefs.GetString("InIncubators");		
		listIncubator = inIncubator.Split(separator);
		for(int i=1; i<listIncubator.Length;i++)
		{
			// Each listed egg shows its incubator image and gets a 70x70 full-colour button, as
			// YesPanelEggs sets it.
			int num = int.Parse(listIncubator[i]);
			incubatorImage[num].SetActive(true);
			buttonsEggs[num].image.rectTransform.sizeDelta = new Vector2(70,70);
			buttonsEggs[num].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
		}
	}
	
	// Activación de las ventanas Menu Principal, Help , Pokedinos, Especiales, Huevos, Tienda
	
	public void Menu(bool menuOn)
	{
		inMenu = menuOn;
		// Reshows the background and banner only when opening the menu from play.
		if(inMenu && !fondo.activeInHierarchy)
		{
			fondo.SetActive(true);
		    bannerView.Show();
		}
	}
	
	public void Play()
	{
		inMenu = false;
		// Hiding fondo lets both countdowns in Update run.
		fondo.SetActive(false);
		bannerView.Hide();
	}
	
	public void Help(bool helpOn)
	{
		inHelp = helpOn;
	}

	public void Pokedinos(bool pokedinosOn)
	{
		// Opening the collection clears its new-capture badge.
		inPokedinos = pokedinosOn;
		if(inPokedinos)
		{
			imageBtnPokedinos.SetActive(false);
		}
	}
	
	// Activacion de las paginas info de los Pokedinos
	
	public void CloseInfo(int n)
	{
		// The parameter is ignored. The info panel GameObjects stay active, and only the Animator
		// flag changes.
		inInfo = false;
	}

	public void OpenInfo(int n)
	{		
		// Deactivates every info page so only page n is left active.
		for (int i=0; i<panelInfo.Length; i++)
		{
			panelInfo[i].SetActive(false);
		}
		panelInfo[n].SetActive(true);
		inInfo = true;
	}
	
	// Activacion de las paginas info de los Pokedinos especiales
	
	public void Specials(bool specialsOn)
	{
		inSpecials = specialsOn;
		if(inSpecials)
		{
			imageBtnSpecials.SetActive(false);
		}
	}
	
	public void CloseInfoSpecials(int n)
	{
		// Deactivates every special page and lowers the Animator flag.
		for (int i=0; i<panelInfoSpecials.Length; i++)
		{
			panelInfoSpecials[i].SetActive(false);
		}
		specialsOn = false;
	}
	
	public void OpenInfoSpecials(int n)
	{
		for (int i=0; i<panelInfoSpecials.Length; i++)
		{
			panelInfoSpecials[i].SetActive(false);
		}
		panelInfoSpecials[n].SetActive(true);
		specialsOn = true;
	}
	
	// Activacion de las paginas info de los Huevos
	
	public void Eggs(bool eggsOn)
	{
		inEggs = eggsOn;
		if(inEggs)
		{
			imageBtnEggs.SetActive(false);
		}
	}
	
	public void OpenPanelEggs(int n)
	{
		// A button whose sprite equals incubatorControl.end[n] counts as hatched: the result panel
		// shows the egg and the special with the same index, and the button locks. Otherwise the
		// egg is offered for incubation only if an incubator is free. With zero incubators nothing
		// happens.
		if(buttonsEggs[n].GetComponent<Image>().sprite == incubatorControl.end[n])
		{
			imagePanelEndEgg.GetComponent<Image>().sprite = buttonsEggs[n].GetComponent<Image>().sprite;
			imagePanelEndDino.GetComponent<Image>().sprite = buttonsSpecials[n].GetComponent<Image>().sprite;
			buttonsEggs[n].interactable = false;
		}else{
			if(totalIncubator>=1)
			{
				eggsSelected = n;
				imagePanelEggs.GetComponent<Image>().sprite = buttonsEggs[eggsSelected].image.sprite;
				inPanelIncubator = true;
			}

		}
		
	}
	
	public void YesPanelEggs()
	{
		// Marks the selected egg as incubating, adds it to the saved list and uses up one
		// incubator.
		buttonsEggs[eggsSelected].image.rectTransform.sizeDelta = new Vector2(70,70);
		incubatorImage[eggsSelected].SetActive(true);
		inIncubator = inIncubator + "," + eggsSelected.ToString();
		PlayerPrefs.SetString("InIncubators", inIncubator);
		inPanelIncubator = false;
		totalIncubator --;
		PlayerPrefs.SetInt("TotalIncubator", totalIncubator);
	}
	
	public void ClosePanelEggs()
	{
		inPanelIncubator = false;
	}

	public void ClosePanelEndIncubator()
	{

	}

	public void BuyPixelballs()
	{
		pixelballsTextInShop.GetComponentInParent<Animation>().Play();
		// Adds 5 balls for one price and saves both values.
		pixelballsCount = pixelballsCount + 5;
		money = money - pricePixelballs;
		PlayerPrefs.SetInt("PocketBall",pixelballsCount);
		PlayerPrefs.SetInt("Money",money);
	}

	public void BuyIncubator()
	{
		incubatorTextInShop.GetComponentInParent<Animation>().Play();
		// Adds one incubator and saves both values.
		totalIncubator=totalIncubator+1;
		money -= priceIncubator;
		PlayerPrefs.SetInt("TotalIncubator",totalIncubator);
		PlayerPrefs.SetInt("Money",money);
	}

	public void Shop(bool shopOn)
	{
		inShop = shopOn;
	}

	public void VideoMoney()
	{
		// Shows the AdMob rewarded video when one is loaded. Otherwise it falls back to Unity Ads,
		// with an empty zoneId turned into null, and requests a new AdMob video.
		if(rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show(); 
		} else
		{
			if (string.IsNullOrEmpty(zoneId))
			{
				zoneId = null;
			}
			
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show(zoneId, options);
			rewardBasedVideo = RewardBasedVideoAd.Instance;
			// Same handler reset as in HandleRewardBasedVideoClosed, so each handler stays
			// attached once.
			rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;   
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			RequestRewardedVideo();
		}
	}

	public void VideoNo()
	{
		videoReward.SetActive(false);
	}
	
	void HandleShowResult (ShowResult result)
	{
		// A finished Unity Ads video pays 100 here. A skipped or failed one shows the retry panel
		// with a matching message.
		switch(result)
		{
		case ShowResult.Finished:
			money += 100;
			PlayerPrefs.SetInt("Money", money);
			break;
		case ShowResult.Skipped:
			videoText.text = "Video was skipped. Retry?";
			videoReward.SetActive(true);
			break;
		case ShowResult.Failed:
			videoText.text = "Video failed to show. Retry?";
			videoReward.SetActive(true);
			break;
		}
	}		
}
