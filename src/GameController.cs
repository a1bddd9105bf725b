/*
 * Runs one driving session for the mode chosen in MenuController (Free, Traffic, Drift, Career or
 * Parking). Awake spawns the player car and sets the mode's timer UI, and Start then finds that
 * car by its "Player" tag to apply the saved sound, effect, ABS, ASR and control-scheme settings.
 * Each frame, Update counts time and sideways slip into reward totals or drives the Career or
 * Parking timer. Game-over, finish and ad-reward methods turn those totals into score, stars and
 * money stored under the "ToplamPara" key through ObscuredPrefs. Time.timeScale and
 * AudioListener.volume are global, so pause, game over and continue change them and the menu
 * methods put them back.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameController : MonoBehaviour
{


	/// <summary>
	/// Four flags summed by Parking; the car counts as parked only when the sum is 4. This class
	/// only zeroes them (in Awake, Parking mode) and reads them.
	/// </summary>
	public static int[] hepsineGirdi = new int[4];



 		/// <summary>
 		/// Indexed by MenuController.carNumber for every mode except Drift, which uses driftCars
 		/// with the same index.
 		/// </summary>
 		public Transform[] cars;			// normal araclar
		public Transform[] driftCars;   	// drift araclari
		Transform secilenAraba;			// secilen araba

		/// <summary>
		/// Free picks among indices 0–7 and Traffic and Drift among 0–4, so Free needs at least
		/// eight entries.
		/// </summary>
		public Transform[] arabaUretmeNoktasi;	//arabanýn ilk baslayacagi pozisyon



		public GameObject tilt;
		public GameObject button;
		public GameObject steer;
		public GameObject pauseMenu1;
		public GameObject pauseMenu2;
		public GameObject gameOverMenu;
		public Image direksiyon;


		int oynamaSekli;
		string modeSec;
		/// <summary>
		/// Either "Time" or "Crash"; it decides whether a Traffic or Free run ends on a countdown
		/// and whether a continue adds time or health.
		/// </summary>
		string timeAndCrash;

		public Image buttonImage;
		public Image tiltImage;
		public Image steerImage;
		public Image musicChechImage;
		public Image effectChechImage;

		public Color selectColor;
		public Color nonSelectColor;
		public Color careerRedColor;

		AudioSource gameSound;

		int ses;
		int effect;
		int abs;
		int asr;
				

		public Text careerTimeKalan;
		public Text careerKazanilanPara;
		public Text reklamGosterText;
		public Text driftScoreText;

		//ekstra para kazanma durumlarý
		public float timePara;
		/// <summary>
		/// Gains 3 per frame of sideways slip in Free and Traffic and 1 per frame in Drift. Game
		/// over divides it by 3 or 2 for the score but pays it in full as money.
		/// </summary>
		public float driftPara;
		public float eklenenDriftPara;
		public float checkPara;
		public float yakinGecmePara;
		public float yuksekHizPara;
		public Image asrAcikKapali;
		public Image absAcikKapali;

		GameObject yolGosterici;
		Transform careerHedef;
		/// <summary>
		/// Career countdown in seconds; Awake replaces the default 30 with 33 for levels 1–12 and
		/// 26 for levels 13–24.
		/// </summary>
		float careerTime = 30f;
		bool careerParaEkle = true;

		float raceTime;
		float raceArabalarFark;

		/// <summary>
		/// Parking countdown; the seconds left at the finish set the reward (×40) and the stars.
		/// </summary>
		float parkKalanTimer = 20f;
		/// <summary>
		/// Seconds the car has stayed fully inside the parking spot; it must pass 2 to finish and
		/// goes back to 0 when the car leaves.
		/// </summary>
		float parkGirdiTimer;
		public GameObject parkFinishMenu;
		public Image[] yildiz;
		/// <summary>
		/// Sized 25, so level indices must stay in 0–24.
		/// </summary>
		int[] parkingYildizSayisi = new int[25];
		int[] careerYildizSayisi = new int[25];
		public Text parkKazanilanPara;
		public Text parkKalanZaman;

		/// <summary>
		/// True while a Career or Parking attempt can still finish; cleared on success so the
		/// finish code runs only once.
		/// </summary>
		bool oyunAcik = false;

		int parkingAcilacakLevel;
		public GameObject[] parkingYesil;

		/// <summary>
		/// Remaining seconds for timed Traffic/Free runs and Drift; continuing after game over adds
		/// 90.
		/// </summary>
		float kalanZaman = 90f;

		public GameObject careerMenu;

		public GameObject[] levelAc;

		public Text ucIkiBirGo;
		public AudioSource geriSayim;

		public GameObject trafficAcilis;

		/// <summary>
		/// Update only runs CareerCalis or Parking while this is true; Start sets it for those
		/// modes, and game over or finishing clears it.
		/// </summary>
		public bool oyunBiter;

		public GameObject trafficGameOver;
		public GameObject driftGameOver;
		public GameObject trafficFreeGameOver;

		bool gameOverAcikKapali = true;

		public GameObject ikiyleCarpButton;
		public GameObject ikiyleCarpButtonCareer;

		public Text totalDistanceScore;
		public Text driftScore;
		public Text closeOvertakesScore;
		public Text kmhScore;
		public Text totalDistanceMoney;
		public Text driftMoney;
		public Text closeOvertakesMoney;
		public Text kmhMoney;
		public Text totalMoney;

		public Text totalDistanceScore2;
		public Text driftScore2;
		public Text kmhScore2;
		public Text totalDistanceMoney2;
		public Text driftMoney2;
		public Text kmhMoney2;
		public Text totalMoney2;

		GameObject trafficOyunAcikkenKapatma;

		int qualityScore;
		public float score;
		public float score2;
		public Text finishScoreText;
		public Text finishScoreText2;
		public Text finishScore;
		public Text finishScore2;

		public Text kalanZamanText;
		public Text kalanZamanObj;

		/// <summary>
		/// Awake reads the mode and spawns the car before any Start runs, so Start can find the car
		/// by the "Player" tag.
		/// </summary>
		float timeSaymaDegeri;

	    void Awake()
		{
			modeSec = MenuController.modeSec;
			timeAndCrash = MenuController.timeAndCrash;

			// A null mode means the scene started without the menu setting it, so Traffic is used
			// and written back for other code that reads it.
			if (modeSec == null) {
				modeSec = "Traffic";
				MenuController.modeSec = modeSec;
			}

			if (modeSec == "Free")
			{
				// Random.Range with int arguments leaves out the upper bound, so this picks a
				// spawn point from 0 to 7.
				int secilenNokta = Random.Range(0, 8);
				secilenAraba = Instantiate(cars[MenuController.carNumber], arabaUretmeNoktasi[secilenNokta].position, arabaUretmeNoktasi[secilenNokta].rotation) as Transform;
				trafficAcilis.SetActive(false);
			}
			else if (modeSec == "Traffic")
			{
				int secilenNokta = Random.Range(0, 5);
				secilenAraba = Instantiate(cars[MenuController.carNumber], arabaUretmeNoktasi[secilenNokta].position, arabaUretmeNoktasi[secilenNokta].rotation) as Transform;
				trafficAcilis.SetActive(true);
			}
			else if (modeSec == "Drift")
			{
				int secilenNokta = Random.Range(0, 5);
				secilenAraba = Instantiate(driftCars[MenuController.carNumber], arabaUretmeNoktasi[secilenNokta].position, arabaUretmeNoktasi[secilenNokta].rotation) as Transform;
				trafficAcilis.SetActive(false);
			}
			else if (modeSec == "Career")
			{

				// Level 0 is treated as level 1, so the first Career run enables levelAc[1].
				if (MenuController.careerLevel == 0) {

					MenuController.careerLevel = 1;
				}

				levelAc[MenuController.careerLevel].SetActive (true);
				careerHedef = GameObject.Find("CareerFinishNokta").transform;

				//text acýkapa
				reklamGosterText.enabled = true;
				reklamGosterText.text = string.Empty;


				// Career spawns at the scene object "CareerBaslangic" and not at a random point,
				// and the result is not kept in secilenAraba.
				Instantiate(cars[MenuController.carNumber], GameObject.Find("CareerBaslangic").transform.position, GameObject.Find("CareerBaslangic").transform.rotation);
				trafficAcilis.SetActive(true);

				// Levels above 24 match neither branch and keep the 30-second default.
				if (MenuController.careerLevel <= 12) {

					careerTime = 33;
				} 

				else if (MenuController.careerLevel <= 24 && MenuController.careerLevel > 12) {

					careerTime = 26;
				}
			}

			else if (modeSec == "Parking")
			{
				levelAc[MenuController.parkingLevel].SetActive(true);

				// Static flags outlive scene reloads, so they are zeroed here to stop a parked
				// state from a previous attempt from carrying over.
				parkKalanTimer = 20f;
				hepsineGirdi [0] = 0;
				hepsineGirdi [1] = 0;
				hepsineGirdi [2] = 0;
				hepsineGirdi [3] = 0;
				Instantiate(cars[MenuController.carNumber], GameObject.Find("UretmeNoktasi").transform.position, GameObject.Find("UretmeNoktasi").transform.rotation);

			}



		// Parking leaves these two labels as the scene set them; Career shows them and the other
		// modes hide them.
		if (modeSec == "Career") {
		
			kalanZamanText.gameObject.SetActive(true);
			kalanZamanObj.gameObject.SetActive(true);
		} else if (modeSec != "Parking") {

			kalanZamanText.gameObject.SetActive(false);
			kalanZamanObj.gameObject.SetActive(false);
		}

			yolGosterici = GameObject.Find ("YolGosterici");
			// The saved control scheme is applied right away, since OynamaSekli also passes it to
			// the car's CarControl.
			oynamaSekli = ObscuredPrefs.GetInt("OynamaSekli");
			OynamaSekli();
		
		
		}


	void Start()
		{
			// Time.timeScale is global and survives a scene load, so a reload after pause (0) or
			// game over (near 0) would stay frozen without this reset.
			Time.timeScale = 1f;

			oyunAcik = true;
		    // Input stays locked until the mode decides: Free, Drift and Traffic unlock it below
		    // at once, while Parking and Career wait for "GO!" in GeriSayim.
		    GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar = false;
			pauseMenu1.SetActive(false);
			ucIkiBirGo.gameObject.SetActive (false);

			// For all four settings, 0 means on and 1 means off.
			ses = ObscuredPrefs.GetInt("Ses");
			effect = ObscuredPrefs.GetInt("Effect");
			abs = ObscuredPrefs.GetInt("Abs");
			asr = ObscuredPrefs.GetInt("Asr");

			if (GameObject.Find ("Sound") != null) 
			{
				gameSound = GameObject.Find ("Sound").GetComponent<AudioSource> ();
				SesAyari();
			}

			EffectAyari();
			AbsAyariDegis();
			AsrAyariDegis();
			

			if (modeSec == "Free" || modeSec == "Drift" || modeSec == "Traffic")
			{
				reklamGosterText.gameObject.SetActive(true);
				GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar = true;
			
				trafficGameOver.SetActive (false);
				driftGameOver.SetActive (false);
				trafficFreeGameOver.SetActive (false);

				trafficOyunAcikkenKapatma = GameObject.Find("TrafficCarsContainer");

				reklamGosterText.text = string.Empty;

				// The ad loop starts unless the stored "ReklamKapat" value equals 19003.
				if (ObscuredPrefs.GetInt ("ReklamKapat") != 19003) {
				StartCoroutine ("ReklamAc");
				}

				if (modeSec == "Free")
				{
				trafficOyunAcikkenKapatma.SetActive (false);
				}

				if (modeSec == "Drift")
				{
				driftScoreText.enabled = true;

				trafficOyunAcikkenKapatma.SetActive (false);
				GameObject.Find("Repair").SetActive(false);
				yolGosterici.SetActive(false);
				}
				else
				{
				yolGosterici.SetActive(false);
				}
			}

			else if (modeSec == "Parking") 
			{
			
			reklamGosterText.gameObject.SetActive(true);
			yolGosterici.SetActive(false);
			// Parking and Career set oyunBiter here, but Update only runs their logic once
			// GeriSayim has also set oyunBaslar at "GO!".
			StartCoroutine ("GeriSayim");
			oyunBiter = true;
			}
		
			else if (modeSec == "Career")
			{
				yolGosterici.SetActive(false);
				StartCoroutine ("GeriSayim");
				oyunBiter = true;
			}
	}


		void Update()
		{
			// The player car is looked up by tag again on every frame, not cached.
			if (modeSec == "Career" && GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar && oyunBiter)
			{
			    CareerCalis();
			}

			else if (modeSec == "Free" || modeSec == "Traffic")
			{
				if (GameObject.Find("Gaz").GetComponent<RCCUIController>().input > 0.1f)
				{
				}

				timePara += Time.deltaTime;
				// Sideways slip is the size of the rigidbody velocity along the car's right axis.
				// For example, moving at 10 m/s at about 30° to the heading gives about 5 > 3, so
				// that frame counts as drifting.
				float sidewaysSlipFree = Mathf.Abs (Vector3.Dot (secilenAraba.gameObject.GetComponent<Rigidbody> ().velocity, secilenAraba.right));


				// Slip stops counting once the game-over panel is up, so the frozen end state adds
				// nothing.
				if (sidewaysSlipFree > 3 && !trafficFreeGameOver.activeSelf) {
				
				driftPara += 3;

				}

			}

			else if (modeSec == "Drift")
			{
				if (GameObject.Find("Gaz").GetComponent<RCCUIController>().input > 0.1f)
				{
				}

			timePara += Time.deltaTime;
			float sidewaysSlipDrift = Mathf.Abs (Vector3.Dot (secilenAraba.gameObject.GetComponent<Rigidbody> ().velocity, secilenAraba.right));


			if (sidewaysSlipDrift > 3.5f && !driftGameOver.activeSelf) {
					
				driftPara += 1;

			}

			// Drift shows the raw per-frame count, while the final Drift score halves it.
			driftScoreText.text = string.Empty + (int)driftPara;
			}

			else if (modeSec == "Parking" && GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar && oyunBiter)
			{
			this.Parking ();
			}

			// Zamanli Traffic/Free kosulari ve Drift: kalan zaman bitince oyun bir kez biter; devam edilince eklenen 90 sn'den yeniden sayar
			if ((modeSec == "Drift" || (timeAndCrash == "Time" && (modeSec == "Traffic" || modeSec == "Free"))) && !trafficGameOver.activeSelf)
			{
				kalanZaman -= Time.deltaTime;

				if (kalanZaman <= 0)
				{
					kalanZaman = 0;
					GameOver();
				}
			}
		}


		/// <summary>
		/// Starting countdown for Career and Parking: "3" (with a sound when effects are on), then
		/// "2", "1", "GO!" about 0.9, 0.7 and 0.7 seconds apart; "GO!" unlocks the car and the
		/// label hides 0.75 s later.
		/// </summary>
		IEnumerator GeriSayim()
		{
			ucIkiBirGo.gameObject.SetActive (true);
			ucIkiBirGo.text = string.Empty;

			yield return new WaitForSeconds (0.1f);

			ucIkiBirGo.text = "3";

			if (effect == 0) {
				geriSayim.Play ();
			}

			yield return new WaitForSeconds(0.9f);

			ucIkiBirGo.text = "2";

			yield return new WaitForSeconds(0.7f);

			ucIkiBirGo.text = "1";

			yield return new WaitForSeconds(0.7f);

			ucIkiBirGo.color = Color.green;
			ucIkiBirGo.text = "GO!";

			GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar = true;

			yield return new WaitForSeconds(0.75f);

			ucIkiBirGo.gameObject.SetActive (false);

		}


		/// <summary>
		/// Loads an interstitial, waits 90 s, shows a three-second "AD IN" countdown, shows the ad,
		/// then starts itself again after 3 s. WaitForSeconds uses scaled time, so while paused
		/// (timeScale 0) this loop is frozen.
		/// </summary>
		IEnumerator ReklamAc()
		{
			reklamGosterText.text = string.Empty;
			GoogleMobileAd.LoadInterstitialAd();
			yield return new WaitForSeconds(90f);

			reklamGosterText.text = "AD IN 3..";

			yield return new WaitForSeconds(1f);

			reklamGosterText.text = "AD IN 2..";

			yield return new WaitForSeconds(1f);

			reklamGosterText.text = "AD IN 1..";

			yield return new WaitForSeconds(1f);

			reklamGosterText.text = string.Empty;

			GoogleMobileAd.ShowInterstitialAd();

			yield return new WaitForSeconds(3f);

			StartCoroutine ("ReklamAc");
		}

		private void SesAyari()
		{
			// 0 means music on at volume 0.25, with its check mark shown; any other value mutes
			// it.
			if (ses == 0) 
			{
				musicChechImage.enabled = true;
				gameSound.volume = 0.25f;
			}
			else
			{
				musicChechImage.enabled = false;
				gameSound.volume = 0f;
			}
		}


	/// <summary>
	/// Called from Update each frame while a Career attempt is running: points the guide arrow at
	/// the finish, counts down and shows the time as an int.
	/// </summary>
	void CareerCalis()
	{
		if (oyunAcik) {
		yolGosterici.transform.LookAt (careerHedef);

			// The timer only goes down while it is still ≥ 0, so it stops one frame's delta below
			// zero and the check below stays true.
			if (careerTime >= 0) {
				careerTime -= Time.deltaTime;
			}

			if (careerTime <= 5) {

				kalanZamanText.color = Color.red;
			}

			kalanZamanText.text = string.Empty + (int)careerTime;

		}

		// Clearing oyunBiter stops Update from calling this again, so the game-over menu opens
		// once.
		if (careerTime <= 0) 
		{
			gameOverMenu.SetActive (true);
			kalanZamanText.enabled = false;
			oyunBiter = false;
		}
	}

	/// <summary>
	/// Career finish: unlocks the next level if this one was the highest unlocked, then pays 20
	/// coins per second left. For example, 4.2 s left pays 84 coins and gives 2 stars (≥3 and
	/// &lt;5).
	/// </summary>
	public void CareerBitis()
	{
		reklamGosterText.enabled = false;
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<RCCCarCamera> ().enabled = false;

		if(MenuController.careerLevel >= ObscuredPrefs.GetInt("CareerAc")) 
		{
			ObscuredPrefs.SetInt("CareerAc",MenuController.careerLevel +1);
		}

		careerMenu.SetActive (true);
		careerTimeKalan.text = string.Empty + (int)careerTime;
		careerKazanilanPara.text = string.Empty + (int)(careerTime * 20);

		ObscuredPrefs.SetFloat ("ToplamPara", ObscuredPrefs.GetFloat("ToplamPara") + (careerTime * 20));

		// Stars: ≥5 s gives 3, 3–5 s gives 2, 1.5–3 s gives 1, and 0–1.5 s gives 0. At ≤ 0 no
		// branch runs, so the fresh array saves 0 and the star images stay as they were.
		if (careerTime >= 5) 
		{
			yildiz[0].enabled = true;
			yildiz[1].enabled = true;
			yildiz[2].enabled = true;

			careerYildizSayisi[MenuController.careerLevel] = 3;
		}

		else if (careerTime < 5 && careerTime >= 3) 
		{
			yildiz[0].enabled = true;
			yildiz[1].enabled = true;
			yildiz[2].enabled = false;

			careerYildizSayisi[MenuController.careerLevel] = 2;
		}

		else if (careerTime < 3 && careerTime >= 1.5) 
		{
			yildiz[0].enabled = true;
			yildiz[1].enabled = false;
			yildiz[2].enabled = false;

			careerYildizSayisi[MenuController.careerLevel] = 1;
		}

		else if (careerTime < 1.5 && careerTime >  0) 
		{
			yildiz[0].enabled = false;
			yildiz[1].enabled = false;
			yildiz[2].enabled = false;

			careerYildizSayisi[MenuController.careerLevel] = 0;
		}

		ObscuredPrefs.SetInt ("CareerYildiz" + MenuController.careerLevel.ToString(), careerYildizSayisi[MenuController.careerLevel]);

		// Both flags are cleared so CareerCalis stops ticking and cannot raise the time-out menu
		// after the finish.
		oyunAcik = false;
		oyunBiter = false;

	}


		/// <summary>
		/// Watching an ad pays careerTime × 20 a second time, so the total is 40× and the label
		/// shows that. The button is hidden so it can't pay again; nothing happens if no ad is
		/// ready.
		/// </summary>
		public void CareerBitisCarpiIki()
		{
			if (Advertisement.IsReady ()) {

			Advertisement.Show();
			ObscuredPrefs.SetFloat ("ToplamPara", ObscuredPrefs.GetFloat("ToplamPara") + (careerTime * 20f));
			careerKazanilanPara.text = string.Empty + (int)(careerTime * 40f);
			ikiyleCarpButtonCareer.SetActive (false);
		}

	}

	/// <summary>
	/// Reloading the scene runs Awake again, which enables the level object for the new
	/// careerLevel.
	/// </summary>
	public void CareerNext()
	{
		MenuController.careerLevel += 1;
		Application.LoadLevel(Application.loadedLevel);
	}


	public void ParkingGameOver()
	{
		oyunBiter = false;
		gameOverMenu.SetActive (true);
		// Scale 0 freezes physics and every WaitForSeconds until a menu button resets it.
		Time.timeScale = 0f;
		GameObject.FindGameObjectWithTag ("Player").GetComponent<CarControl> ().oyunBaslar = false;
	}

	/// <summary>
	/// Ends Free, Traffic or Drift: shows the shared panel plus the mode's own panel, nearly
	/// freezes time, mutes audio, pays the money and may save a best score.
	/// </summary>
	public void GameOver()
	{
		trafficGameOver.SetActive (true);

		if(modeSec == "Drift") {

		driftGameOver.SetActive (true);

		} else {
		
		trafficFreeGameOver.SetActive (true);
		}

		oyunBiter = false;
		// Time is slowed almost to a stop rather than set to 0, so ParayiCarpZaman's scaled waits
		// still run out. Each 0.00000005 s wait at this scale takes about 0.5 real seconds.
		Time.timeScale = 0.0000001f;
		AudioListener.volume = 0;
		StartCoroutine ("ParayiCarpZaman");


		if (modeSec == "Traffic" || modeSec == "Free") {

		// Traffic/Free example: driftPara 30, timePara 60, yuksekHizPara 10, yakinGecmePara 200
		// gives money 30 + 120 + 50 + 200 = 400 and score 10 + 60 + 10 + 200 = 280.
		driftScore.text = string.Empty + (int)(driftPara / 3);
		totalDistanceScore.text = string.Empty + System.Math.Round (timePara, 2);
		kmhScore.text = string.Empty + System.Math.Round (yuksekHizPara, 2);
		closeOvertakesScore.text = string.Empty + yakinGecmePara / 100;

		driftMoney.text = string.Empty + (int)(driftPara);
		totalDistanceMoney.text = string.Empty + (int)(timePara *2);
		kmhMoney.text = string.Empty + (int)(yuksekHizPara *5);
		closeOvertakesMoney.text = string.Empty + (int)(yakinGecmePara);
		totalMoney.text = string.Empty + (int)(driftPara+(timePara*2)+(yuksekHizPara*5)+yakinGecmePara);

		score = (driftPara / 3) + timePara + yuksekHizPara + yakinGecmePara;
		
		finishScore.text = string.Empty+(int)score;

		// Best scores are kept per mode and per Time/Crash type; the conditions don't overlap, so
		// at most one record is updated.
		if (score > ObscuredPrefs.GetFloat ("BestScoreFree") && modeSec == "Free" && timeAndCrash == "Crash") {
			
			finishScoreText.text = "Best Score";
			ObscuredPrefs.SetFloat ("BestScoreFree", score);
		}

		else if (score > ObscuredPrefs.GetFloat ("BestScoreTraffic") && modeSec == "Traffic" && timeAndCrash == "Crash") {
			
			finishScoreText.text = "Best Score";
			ObscuredPrefs.SetFloat ("BestScoreTraffic", score);
		}

		else if (score > ObscuredPrefs.GetFloat ("BestScoreTrafficTime") && modeSec == "Traffic" && timeAndCrash == "Time") {
			
			finishScoreText.text = "Best Score";
			ObscuredPrefs.SetFloat ("BestScoreTrafficTime", score);
		}

		else if (score > ObscuredPrefs.GetFloat ("BestScoreFreeTime") && modeSec == "Free" && timeAndCrash == "Time") {
			
			finishScoreText.text = "Best Score";
			ObscuredPrefs.SetFloat ("BestScoreFreeTime", score);
		}


		GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar = false;

		if (modeSec == "Traffic" || modeSec == "Free") {

				ObscuredPrefs.SetFloat ("ToplamPara", ObscuredPrefs.GetFloat("ToplamPara") + (driftPara+(timePara*2)+(yuksekHizPara*5)+yakinGecmePara));
		}

		} 

		else if (modeSec == "Drift") {

		// Drift scores drift at half of driftPara, where Traffic/Free use a third.
		driftScore2.text = string.Empty + (int)(driftPara/2);
		totalDistanceScore2.text = string.Empty + System.Math.Round (timePara, 2);
		kmhScore2.text = string.Empty + System.Math.Round (yuksekHizPara, 2);

		driftMoney2.text = string.Empty + (int)(driftPara);
		totalDistanceMoney2.text = string.Empty + (int)(timePara *2);
		kmhMoney2.text = string.Empty + (int)(yuksekHizPara *5);
		// The Drift total includes yakinGecmePara, although no Drift label shows it.
		totalMoney2.text = string.Empty + (int)(driftPara+(timePara*2)+(yuksekHizPara*5)+yakinGecmePara);
	
		score = (driftPara / 2) + timePara + yuksekHizPara + yakinGecmePara;
		finishScore2.text = string.Empty+(int)score;

		if (score > ObscuredPrefs.GetFloat ("BestScoreDrift") && modeSec == "Drift") {
			
			finishScoreText2.text = "Best Score";
			ObscuredPrefs.SetFloat ("BestScoreDrift", score);
		}

		GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar = false;

		ObscuredPrefs.SetFloat ("ToplamPara", ObscuredPrefs.GetFloat("ToplamPara") + (driftPara+(timePara*2)+(yuksekHizPara*5)+yakinGecmePara));
		}
	}

	/// <summary>
	/// After an ad, pays the same total again, so the shown total doubles; it does nothing if no ad
	/// is ready.
	/// </summary>
	public void ParayiIkiyleCarp()
	{

		if (Advertisement.IsReady ()) {

		Advertisement.Show();
		ikiyleCarpButton.SetActive (false);

		ObscuredPrefs.SetFloat ("ToplamPara", ObscuredPrefs.GetFloat("ToplamPara") + (driftPara+(timePara*2)+(yuksekHizPara*5)+yakinGecmePara));
		
		if(modeSec == "Drift")
				totalMoney2.text = string.Empty + (int)(2*(driftPara+(timePara*2)+(yuksekHizPara*5)+yakinGecmePara));
		else
				totalMoney.text = string.Empty + (int)(2*(driftPara+(timePara*2)+(yuksekHizPara*5)+yakinGecmePara));
		
		}

	}

	public void ParayiIkiyleCarpKapat()
	{
		ikiyleCarpButton.SetActive (false);

	}

	public Image parayiIkiyleCarpGeriSayim;

	/// <summary>
	/// Drains the double-money button's timer fill from 1.0 to 0.1 in ten steps and then hides the
	/// button. At GameOver's time scale each step takes about 0.5 s, about 5 s in all.
	/// </summary>
	IEnumerator ParayiCarpZaman()
	{
		parayiIkiyleCarpGeriSayim.fillAmount = 1f; yield return new WaitForSeconds (0.00000005f);
		parayiIkiyleCarpGeriSayim.fillAmount = 0.9f; yield return new WaitForSeconds (0.00000005f);
		parayiIkiyleCarpGeriSayim.fillAmount = 0.8f; yield return new WaitForSeconds (0.00000005f);
		parayiIkiyleCarpGeriSayim.fillAmount = 0.7f; yield return new WaitForSeconds (0.00000005f);
		parayiIkiyleCarpGeriSayim.fillAmount = 0.6f; yield return new WaitForSeconds (0.00000005f);
		parayiIkiyleCarpGeriSayim.fillAmount = 0.5f; yield return new WaitForSeconds (0.00000005f);
		parayiIkiyleCarpGeriSayim.fillAmount = 0.4f; yield return new WaitForSeconds (0.00000005f);
		parayiIkiyleCarpGeriSayim.fillAmount = 0.3f; yield return new WaitForSeconds (0.00000005f);
		parayiIkiyleCarpGeriSayim.fillAmount = 0.2f; yield return new WaitForSeconds (0.00000005f);
		parayiIkiyleCarpGeriSayim.fillAmount = 0.1f; yield return new WaitForSeconds (0.00000005f);

		ParayiIkiyleCarpKapat ();

	}

	/// <summary>
	/// Continue after an ad: timed runs and Drift get 90 more seconds and crash runs get 2 more
	/// health, then the panels close and a shielded countdown starts.
	/// </summary>
	public void OyunaKaldiginYerdenDevam()
	{
		if (Advertisement.IsReady ()) {

		Advertisement.Show();
		AudioListener.volume = 1f;

		// Update stops counting only while trafficGameOver is active, so closing it below restarts
		// the countdown from the added 90 s.
		if (timeAndCrash == "Time" || modeSec == "Drift") {
			kalanZaman += 90f;
		} else {
		GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().kalanGuc+=2;
		GameObject.Find("KalanCan").GetComponent<Text>().text = "2";
		}

		trafficGameOver.SetActive (false);
		driftGameOver.SetActive (false);
		trafficFreeGameOver.SetActive (false);

		GameObject.FindGameObjectWithTag ("Player").GetComponent<CarControl> ().kalkan = true;
		// At scale 0.001, GeriSayimIki's waits of 0.0009 and 0.0007 take about 0.9 and 0.7 real
		// seconds, the same pace as the starting countdown.
		Time.timeScale = 0.001f;

		StartCoroutine ("GeriSayimIki");

		}

	}

	IEnumerator GeriSayimIki()
	{
		ucIkiBirGo.gameObject.SetActive (true);
		ucIkiBirGo.text = string.Empty;

		yield return new WaitForSeconds (0.0001f);

		ucIkiBirGo.text = "3";

		if (effect == 0) {
		geriSayim.Play();
		}

		yield return new WaitForSeconds(0.0009f);

		ucIkiBirGo.text = "2";

		yield return new WaitForSeconds(0.0007f);

		ucIkiBirGo.text = "1";

		yield return new WaitForSeconds(0.0007f);

		ucIkiBirGo.color = Color.green;
		ucIkiBirGo.text = "GO!";

		GameObject.FindGameObjectWithTag("Player").GetComponent<CarControl>().oyunBaslar = true;
		// Normal speed comes back at "GO!", so the later 0.75 s and 3 s waits are real seconds;
		// kalkan is cleared only after those 3 s.
		Time.timeScale = 1;


		yield return new WaitForSeconds(0.75f);

		ucIkiBirGo.gameObject.SetActive (false);

		yield return new WaitForSeconds(3f);

		GameObject.FindGameObjectWithTag ("Player").GetComponent<CarControl> ().kalkan = false;
	}

	public void KilometreMph()
	{
		GameObject.FindGameObjectWithTag ("Player").GetComponent<CarControl> ().KilometreDegis ();
	}

	/// <summary>
	/// Called each frame in Parking mode until the car parks or the time runs out.
	/// </summary>
	void Parking()
	{
		if (oyunAcik) {
		
			// The timer only goes down while it is still ≥ 0, so it ends just below zero and the
			// else branch at the bottom opens the game-over screen.
			if (parkKalanTimer >= 0) {
			parkKalanTimer -= Time.deltaTime;
			}

			reklamGosterText.text = string.Empty + (int)parkKalanTimer;

			if (parkKalanTimer <= 5) {
			
				reklamGosterText.color = Color.red;
			}
		}

		else {
		
			reklamGosterText.text = string.Empty;
		}


		int girdimiGirmedimiKontrol = hepsineGirdi [0]+hepsineGirdi[1]+hepsineGirdi[2]+hepsineGirdi[3];

		if (parkKalanTimer > 0) {
			// Green markers light at more than 0, 1 and 2 seconds parked; the finish needs more
			// than 2 seconds, and leaving the spot resets the timer and the markers.
			if (girdimiGirmedimiKontrol == 4) {

				parkGirdiTimer += Time.deltaTime;

				if (parkGirdiTimer > 0) {
				
					parkingYesil [0].SetActive (true);

					if (parkGirdiTimer > 1) {
					
						parkingYesil [1].SetActive (true);

						if (parkGirdiTimer > 2) {
						
							parkingYesil [2].SetActive (true);
						}
					}
				}

				if (parkGirdiTimer > 2 && oyunAcik) {

					parkFinishMenu.SetActive (true);
					GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<RCCCarCamera> ().enabled = false;

					// Example: 12.6 s left pays 504 coins and gives 3 stars; the star thresholds
					// are the same as in Career.
					float parkKazanilacakPara = parkKalanTimer * 40;

					parkKalanZaman.text = string.Empty + (int)parkKalanTimer;
					parkKazanilanPara.text = string.Empty + (int)parkKazanilacakPara;

					ObscuredPrefs.SetFloat ("ToplamPara", ObscuredPrefs.GetFloat("ToplamPara") + parkKazanilacakPara);

					// Unlocks the next level only when this one is the highest unlocked and at
					// most 24. Otherwise the "Next" button is hidden, which also happens when
					// replaying an earlier level.
					if (MenuController.parkingLevel >= ObscuredPrefs.GetInt ("ParkingAc") && MenuController.parkingLevel <= 24) {

								ObscuredPrefs.SetInt ("ParkingAc", MenuController.parkingLevel+1);
							} else {
								
							GameObject.Find("Next").SetActive(false);
							}


						 	if (parkKalanTimer >= 5) {
								
								yildiz[0].enabled = true;
								yildiz[1].enabled = true;
								yildiz[2].enabled = true;

								parkingYildizSayisi[MenuController.parkingLevel] = 3;
							}

							else if (parkKalanTimer < 5 && parkKalanTimer >= 3) {

								yildiz[0].enabled = true;
								yildiz[1].enabled = true;
								yildiz[2].enabled = false;

								parkingYildizSayisi[MenuController.parkingLevel] = 2;
							}

							else if (parkKalanTimer < 3 && parkKalanTimer >= 1.5f) {

								yildiz[0].enabled = true;
								yildiz[1].enabled = false;
								yildiz[2].enabled = false;

								parkingYildizSayisi[MenuController.parkingLevel] = 1;
							}

							else if (parkKalanTimer < 1.5 && parkKalanTimer >  0) {

								yildiz[0].enabled = false;
								yildiz[1].enabled = false;
								yildiz[2].enabled = false;

								parkingYildizSayisi[MenuController.parkingLevel] = 0;
							}

							ObscuredPrefs.SetInt ("ParkingYildiz" + MenuController.parkingLevel.ToString (), parkingYildizSayisi[MenuController.parkingLevel]);

							// Clearing both flags stops Update from calling Parking again and
							// stops this finish block from repeating.
							oyunAcik = false;
							oyunBiter = false;
						} 
					} else {

						parkGirdiTimer = 0f;
						parkingYesil [2].SetActive (false);
						parkingYesil [1].SetActive (false);
						parkingYesil [0].SetActive (false);
					}


				
			} else {

				ParkingGameOver ();
				
			}
		}


	/// <summary>
	/// After an ad, pays the parking reward a second time and hides the "Carpi2" button.
	/// </summary>
	public void ParkingCarpiIki()
	{
		if (Advertisement.IsReady ()) {

		Advertisement.Show();

		float parkKazanilacakPara = parkKalanTimer * 40;
		ObscuredPrefs.SetFloat ("ToplamPara", ObscuredPrefs.GetFloat("ToplamPara") + parkKazanilacakPara);

		GameObject.Find ("Carpi2").SetActive (false);
		}

	}

	/// <summary>
	/// 0 turns on car effects with fixed pitch and volume ranges and shows the check mark; other
	/// values set all eight limits to 0 and set effectKapali.
	/// </summary>
	void EffectAyari()
	{
		if (effect == 0) 
		{
			effectChechImage.enabled = true;

			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().minEngineSoundPitch = 0.75f;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxEngineSoundPitch = 1.55f;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().minEngineSoundVolume = 0.05f;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxEngineSoundVolume = 0.75f;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxGearShiftingSoundVolume = 0.3f;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxCrashSoundVolume = 0.23f;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxWindSoundVolume = 0.27f;
			GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().maxBrakeSoundVolume = 0.32f;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().effectKapali = false;
		}

		else
		{
			effectChechImage.enabled = false;

			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().minEngineSoundPitch = 0;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().maxEngineSoundPitch = 0;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().minEngineSoundVolume = 0;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().maxEngineSoundVolume = 0;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().maxGearShiftingSoundVolume = 0;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().maxCrashSoundVolume = 0;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().maxWindSoundVolume = 0;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().maxBrakeSoundVolume = 0;
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().effectKapali = true;
		}
	}

	/// <summary>
	/// ABS and ASR follow the same rule as effects: 0 turns the assist on and shows its indicator.
	/// </summary>
	void AbsAyariDegis()
	{
		if (abs == 0) 
		{
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2>().ABS = true;
			absAcikKapali.enabled = true;
		}

		else 
		{
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2>().ABS = false;
			absAcikKapali.enabled = false;
		}
	}

	void AsrAyariDegis()
	{
		if (asr == 0) 
		{
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2>().ASR = true;
			asrAcikKapali.enabled = true;
		}

		else 
		{
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2>().ASR = false;
			asrAcikKapali.enabled = false;
		}
	}

	public void ParkingNext()
	{
		MenuController.parkingLevel +=1;
		Application.LoadLevel(Application.loadedLevel);
	}

	public void RepairNowButon()
	{
		GameObject.FindGameObjectWithTag ("Player").GetComponent<CarControl> ().RepairNow ();
	}

	public void KameraDegis()
	{
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<RCCCamManager> ().ChangeCamera ();
	}

	/// <summary>
	/// 0 shows button controls, 1 tilt and 2 the steering wheel, and highlights the matching menu
	/// image; any other value changes no UI but is still passed to the car.
	/// </summary>
	void OynamaSekli()
	{
		if (oynamaSekli == 0)
		{
			button.SetActive (true);
			tilt.SetActive (false);
			steer.SetActive (false);
			direksiyon.enabled = false;

			buttonImage.color = selectColor;
			tiltImage.color = nonSelectColor;
			steerImage.color = nonSelectColor;

			oynamaSekli = 0;
		}

		else if (oynamaSekli == 1) 
		{
			button.SetActive (false);
			tilt.SetActive (true);
			steer.SetActive (false);
			direksiyon.enabled = false;

			buttonImage.color = nonSelectColor;
			tiltImage.color = selectColor;
			steerImage.color = nonSelectColor;

			oynamaSekli = 1;
		}

		else if (oynamaSekli == 2)
		{
			steer.SetActive (true);
			direksiyon.enabled = true;
			button.SetActive (false);
			tilt.SetActive (false);

			buttonImage.color = nonSelectColor;
			tiltImage.color = nonSelectColor;
			steerImage.color = selectColor;

			oynamaSekli = 2;
		}

		GameObject.FindGameObjectWithTag ("Player").GetComponent<CarControl> ().oynamaSekli = oynamaSekli;
		GameObject.FindGameObjectWithTag ("Player").GetComponent<CarControl> ().OynamaSekli ();
	}

	public void PauseMenu()
	{
		pauseMenu1.SetActive (true);
		pauseMenu2.SetActive (false);
		AudioListener.volume = 0;
		Time.timeScale = 0;

		// The label shows the saved speed unit; KilometreMph switches it on the car.
		if (ObscuredPrefs.GetInt ("Kilometre") == 0) 
		{
			GameObject.Find ("KmhDegisText").GetComponent<Text>().text = "KM/H";
		}
		else if (ObscuredPrefs.GetInt ("Kilometre") == 1) 
		{
			GameObject.Find ("KmhDegisText").GetComponent<Text>().text = "MP/H";
		}

		// In Parking the method returns here, so the quality label is not updated.
		if (modeSec == "Parking") {
			return;
		}
	
		qualityScore = ObscuredPrefs.GetInt("QualityScore");

		if (qualityScore == 1) {
			GameObject.Find ("QualityText").GetComponent<Text> ().text = "Low";
		} else if (qualityScore == 2) {
			GameObject.Find ("QualityText").GetComponent<Text> ().text = "Medium";
		} else if (qualityScore == 0) {
			GameObject.Find ("QualityText").GetComponent<Text> ().text = "High";
		}
	}


	/// <summary>
	/// Time scale and volume are reset because both are global and would stay paused or muted in
	/// the loaded scene.
	/// </summary>
	public void MainMenu()
	{
		Time.timeScale = 1;
		Application.LoadLevel (0);
		AudioListener.volume = 1;
	}

	public void RestartMenu()
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
		AudioListener.volume = 1;
	}

	public void ResumeMenu()
	{
		Time.timeScale = 1;
		GameObject.FindGameObjectWithTag ("Player").GetComponent<CarControl>().oyunBaslar = true;

		pauseMenu1.SetActive (false);
		pauseMenu2.SetActive (false);
		AudioListener.volume = 1;
	}

	/// <summary>
	/// The toggles here and below switch between 0 and 1 only, apply the change, then save it; any
	/// other stored value stays as it is.
	/// </summary>
	public void SesAc()
	{
		if (ses == 0) 
		{
			ses = 1;
		}

		else if (ses == 1) 
		{
			ses = 0;
		}

		SesAyari();
		ObscuredPrefs.SetInt("Ses", ses);
	}

	public void EffectAc()
	{
		if (effect == 0) 
		{
			effect = 1;
		}

		else if (effect == 1) 
		{
			effect = 0;
		}

		EffectAyari ();
		ObscuredPrefs.SetInt("Effect", effect);
	}

	public void AbsAc()
	{
		if (abs == 0) 
		{
			abs = 1;
		}

		else if (abs == 1) 
		{
			abs = 0;
		}

		AbsAyariDegis ();
		ObscuredPrefs.SetInt("Abs", abs);
	}

	public void AsrAc()
	{
		if (asr == 0) 
		{
			asr = 1;
		}

		else if (asr == 1) 
		{
			asr = 0;
		}

		AsrAyariDegis ();
		ObscuredPrefs.SetInt("Asr", asr);
	}

	/// <summary>
	/// Called from the menu with 0, 1 or 2; the value is saved first so the next scene load uses
	/// it, then applied.
	/// </summary>
	public void OynamaSekliSec(int oynamaNumara)
	{
		oynamaSekli = oynamaNumara;

		ObscuredPrefs.SetInt ("OynamaSekli", oynamaSekli);
		OynamaSekli ();
	}

	/// <summary>
	/// Cycles the saved setting High (0) → Low (1) → Medium (2) → High, applying the matching
	/// QualityLevel and label.
	/// </summary>
	public void QualityButton()
	{
		qualityScore = ObscuredPrefs.GetInt("QualityScore");

		if (qualityScore == 0) {
			 
			QualitySettings.currentLevel = QualityLevel.Simple;
			qualityScore = 1;
			GameObject.Find ("QualityText").GetComponent<Text> ().text = "Low";
		} else if (qualityScore == 1) {
		
			QualitySettings.currentLevel = QualityLevel.Good;
			qualityScore = 2;
			GameObject.Find ("QualityText").GetComponent<Text> ().text = "Medium";
		} else if (qualityScore == 2) {
		
			QualitySettings.currentLevel = QualityLevel.Fantastic;
			qualityScore = 0;
			GameObject.Find ("QualityText").GetComponent<Text> ().text = "High";
		}


		ObscuredPrefs.SetInt ("QualityScore", qualityScore);
	}

}
