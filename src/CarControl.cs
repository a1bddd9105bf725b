/*
 * Drives the player's dashboard and money scoring on top of an RCC vehicle controller. Awake
 * caches the speed, gear and RPM widgets and the per-mode speed texts chosen by
 * MenuController.modeSec; Start hides the bonus texts and reads the saved steering scheme. Update
 * forwards on-screen input, refreshes the gauges and, in Traffic and Free, probes sideways for
 * close passes. Time spent at high speed and each close pass are paid into the GameController's
 * yuksekHizPara and yakinGecmePara. Collisions set a contact flag that blocks close-pass pay and,
 * in Crash mode, cost lives.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;
using TouchControlsKit;
using UnityEngine.UI;

public class CarControl : MonoBehaviour
{
    private RCCCarControllerV2 carControl; // Main RCC Player Vehicle.
    private RCCUIController gaz; // This class holds UI control values such as Gas, Brake etc.
    private RCCUIController fren;
    private RCCUIController sag;
    private RCCUIController sol;
    private RCCUIController elFreni;

    /// <summary>
    /// Steering scheme: 0 uses the Sag and Sol buttons, 1 uses device tilt, and 2 uses the touch
    /// wheel plus the Horizontal axis. With a mobile controller, Start replaces the inspector value
    /// with the saved one.
    /// </summary>
    public int oynamaSekli;
    public bool player;
    private Image rpm;
    private Image rpm1;
    private Text kmh;
    private Text vites;
    private Text kmhMphGosterge;
    private Text highSpeedText;
    private Text highSpeedScoreText;
    private Text maksimumSpeedText;

    public bool oyunBaslar;
    public Material frenIsik;

    /// <summary>
    /// Unit choice: 0 is km/h and 1 is miles. With any other value the speed text is never written.
    /// </summary>
    private int kilometre;
    public bool kalkan;
    /// <summary>
    /// Lives for Crash mode. Each unshielded hit removes one.
    /// </summary>
    public int kalanGuc = 3;
    /// <summary>
    /// Set on collision enter and cleared on any exit, so with two contacts the first exit already
    /// clears it. While it is set, close passes pay nothing.
    /// </summary>
    private bool carpma ;
    public LayerMask obstacleLayers = -1;
    public float highSpeed;
    /// <summary>
    /// Cooldown gate for close-pass pay: it closes on an award and reopens 0.6 s later in
    /// YakindanGecPuan.
    /// </summary>
    private bool yakindanGecPuan = true;
    //Side Raycast
    public int wideRayLength = 3;
    void Awake()
    {
        carControl = GetComponent<RCCCarControllerV2>();
        //Aracin Controllerlarini acmadim eger benim aracim ise ders mobil yada bilgisayar akailiyo1 bu sekilde bakiyoruz 
        if (player)
        {
            // Dashboard widgets are found by object name only for the player car, so these objects
            // must exist in the scene when Awake runs.
            rpm = GameObject.Find("RPM").GetComponent<Image>();
            rpm1 = GameObject.Find("RPM1").GetComponent<Image>();
            kmh = GameObject.Find("KMH").GetComponent<Text>();
            vites = GameObject.Find("Vites").GetComponent<Text>();
            kmhMphGosterge = GameObject.Find("KmhMphText").GetComponent<Text>();
            kilometre = ObscuredPrefs.GetInt("Kilometre");

            if (MenuController.modeSec == "Traffic" || MenuController.modeSec == "Free")
            {
                highSpeedText = GameObject.Find("HighSpeedText").GetComponent<Text>(); // Trafic modundaki en yüksek Hız için aradım gösterim için 
                highSpeedScoreText = GameObject.Find("HighSpeedScore").GetComponent<Text>(); //hız koruyunca artih gösterme için aradım
                maksimumSpeedText = GameObject.Find("MaksimumSpeedText").GetComponent<Text>();

            }
            else if (MenuController.modeSec == "Career")
            {
                // Career deactivates the speed widgets instead of caching them, which leaves these
                // fields unset. ArabaHiz touches them only in Free, Traffic and Drift.
                GameObject.Find("MaksimumSpeedText").SetActive(false); //karierde hız gosterimleri yok kapattim
                GameObject.Find("HighSpeedText").SetActive(false);
                GameObject.Find("HighSpeedScore").SetActive(false);
            }
            else if (MenuController.modeSec == "Drift")
            {
                highSpeedText = GameObject.Find("HighSpeedText").GetComponent<Text>(); // Trafic modundaki en yüksek Hız için aradım gösterim için 
                highSpeedScoreText = GameObject.Find("HighSpeedScore").GetComponent<Text>(); //hız koruyunca artih gösterme için aradım
                maksimumSpeedText = GameObject.Find("MaksimumSpeedText").GetComponent<Text>();
            }


            // Sets the unit label from the saved unit choice.
            if (kilometre == 0)
            {
                kmhMphGosterge.text = "KM/H";
            }
            else if (kilometre == 1)
            {
                kmhMphGosterge.text = "MP/H";
            }
        }






    }


    // Use this for initialization
    void Start()
    {
        // The speed texts are looked up only for the player's car.
        if (player && (MenuController.modeSec == "Free" || MenuController.modeSec == "Traffic"))
        { // Trafic modundaki en yüksek Hız için aradım gösterim için 
            // Both bonus texts start hidden, and ArabaHiz shows them only while the car stays
            // above the bonus speed.
            highSpeedText.enabled = false;
            highSpeedScoreText.enabled = false;
        }
        else if (player && MenuController.modeSec == "Drift")
        {
            highSpeedText.enabled = false;
            highSpeedScoreText.enabled = false;
        }

        // Without a mobile controller, oynamaSekli keeps whatever value was set on the component.
        if (carControl.mobileController) // Mobil için yapilan kumandanin fren dongme kullan dongme seçimi örn eger fren yolurms fren çalisir
        {
            oynamaSekli = ObscuredPrefs.GetInt("OynamaSekli");
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (player) //Player ise hizi gösterebiy
        {
            // On-screen input is forwarded only for a mobile controller, and only after oyunBaslar
            // is set.
            if (carControl.mobileController && oyunBaslar) //Mobil kontrolu olan arabaya veriyio
            {

                ArabaControl();
            }
            ArabaHiz();

            if (MenuController.modeSec == "Traffic" || MenuController.modeSec == "Free")
            {
                FixedRaycasts();
            }
        }

        // Brake light intensity follows brakeLightInput except while reversing, when the material
        // keeps its last value. This runs for every car, not only the player's.
        if (!carControl.reversing)
        {
            frenIsik.SetFloat("_Intensity", carControl.brakeLightInput);
        }
    }

    //Gosterge hiz hesaplamalari
    void ArabaHiz()
    {
        //Kilometre 0 eger mil ise kilimetreyi mile ceviriyoruz
        if (kilometre == 0)
        {
            // Speed is truncated, so 87.9 shows as 87.
            kmh.text = "" + (int)carControl.speed;
        }
        else if (kilometre == 1)
        {
            // Converts to miles: 100 shows as 62.
            kmh.text = "" + (int)(carControl.speed * 0.62f);
        }


        // A front-left wheel rpm of -10 or less is read as rolling backward and shows R. Gear 0 is
        // displayed as 1.
        if (carControl.FrontLeftWheelCollider.rpm > -10)
        {
            if (carControl.currentGear == 0)
            {
                vites.text = "1";
            }
            else
            {
                vites.text = "" + carControl.currentGear;
            }
        }
        else
        {
            vites.text = "R";
        }



        // Drift also tracks the top speed but uses a lower bonus threshold below.
        if (MenuController.modeSec == "Free" || MenuController.modeSec == "Traffic" || MenuController.modeSec == "Drift")
        {
            //En yüksek hizi tutuyoruz
            if (ObscuredPrefs.GetFloat("MaxSpeed") < carControl.speed && carControl.speed > 100)
            {

                // A record needs a speed above 100 and above the stored MaxSpeed. The record text
                // shows only on frames that raise the record, so it hides as soon as the speed
                // stops climbing.
                ObscuredPrefs.SetFloat("MaxSpeed", carControl.speed);
                maksimumSpeedText.gameObject.SetActive(true);

            }
            else
            {
                maksimumSpeedText.gameObject.SetActive(false);
            }
            //trafic modunda hizi koruyunca parasi artiyo

            if (carControl.speed > 120 && (MenuController.modeSec == "Free" || MenuController.modeSec == "Traffic"))
            {

                highSpeedText.enabled = true;
                highSpeedScoreText.enabled = true;
                // highSpeed counts seconds spent above 120, so after 2.5 s the score text reads
                // 2.5.
                highSpeed += Time.deltaTime;
                highSpeedScoreText.text = "" + Math.Round(highSpeed, 2);



                //oyun bittikten sonra yuksek hiz puanini normal game controller deki highSpeedNakit deger ataniyo ve en üstede dolar artiyo en sonda hepsi birleyip yazdiriyor
                if (GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().trafficGameOver.activeSelf)
                {

                    // While the game-over panel is active, the counted seconds are paid into
                    // yuksekHizPara one-to-one and the counter restarts.
                    GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().yuksekHizPara += highSpeed;
                    highSpeed = 0;
                    highSpeedText.enabled = false;
                    highSpeedScoreText.enabled = false;
                }


            }
            else if (carControl.speed > 100 && MenuController.modeSec == "Drift")
            {

                // Drift uses the same timer, with a threshold of 100.
                highSpeedText.enabled = true;
                highSpeedScoreText.enabled = true;
                highSpeed += Time.deltaTime;
                highSpeedScoreText.text = "" + Math.Round(highSpeed, 2);



                //oyun bittikten sonra yuksek hiz puanini normal game controller deki highSpeedNakit deger ataniyo ve en üstede dolar artiyo en sonda hepsi birleyip yazdiriyor
                if (GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().trafficGameOver.activeSelf)
                {

                    GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().yuksekHizPara += highSpeed;
                    highSpeed = 0;
                    highSpeedText.enabled = false;
                    highSpeedScoreText.enabled = false;
                }


            }
            else
            {
                // Falling under the threshold also banks the time. Because highSpeed is zeroed
                // here, later frames below the threshold add 0.
                GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().yuksekHizPara += highSpeed;
                highSpeed = 0;
                highSpeedText.enabled = false;
                highSpeedScoreText.enabled = false;

            }
        }

        // The needle rotation is divided by 95 to give a fill amount, so 47.5 fills half of both
        // RPM images.
        rpm.fillAmount = carControl.RPMNeedleRotation / 95;
        rpm1.fillAmount = carControl.RPMNeedleRotation / 95;
    }

    void FixedRaycasts()
    {
        // Casts two rays, 75 degrees either side of forward and wideRayLength long, to look for
        // obstacles beside the car.
        Vector3 fwd = transform.TransformDirection(new Vector3(0, 0, 1));
        // The probe height comes from the front-left wheel's world position, while x and z come
        // from the car's local position.
        Vector3 sensorStartPos = new Vector3(transform.localPosition.x, carControl.FrontLeftWheelCollider.transform.position.y, transform.localPosition.z);

        RaycastHit hit;

        // A hit pays only above speed 80, with no contact and the gate open. Because the first
        // award closes the gate, the two rays cannot both pay in one frame.
        if (Physics.Raycast(sensorStartPos, Quaternion.AngleAxis(75, transform.up) * fwd, out hit, wideRayLength, obstacleLayers) && carControl.speed > 80 && !carpma && yakindanGecPuan)
        {
            if (yakindanGecPuan)
            {
                // The coroutine is started by its name string, so the method must keep the name
                // YakindanGecPuan.
                StartCoroutine("YakindanGecPuan");
                yakindanGecPuan = false;
            }
            YandanGecisEkle();
        }



        if (Physics.Raycast(sensorStartPos, Quaternion.AngleAxis(-75, transform.up) * fwd, out hit, wideRayLength, obstacleLayers) && carControl.speed > 80 && !carpma && yakindanGecPuan)
        {
            if (yakindanGecPuan)
            {
                StartCoroutine("YakindanGecPuan");
                yakindanGecPuan = false;
            }
            YandanGecisEkle();
        }

    }
    private void YandanGecisEkle()
    {
        // Shows a $100 popup at a fixed screen point and adds 100 to yakinGecmePara, the same
        // total that DolarKAzan pickups pay into.
        CombatTextManager.Instance.CreateText(new Vector3(500, 500, 0), "$100", Color.white);
        GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().yakinGecmePara += 100;
    }
    private void ArabaControl()
    {
        // Relies on gaz, fren and elFreni having been bound by OynamaSekli. Scheme 0 also relies
        // on sag and sol.
        carControl.gasInput = gaz.input;
        carControl.brakeInput = fren.input;
        // The handbrake is all or nothing: input above 0.1 engages it fully, and anything at or
        // below 0.1 releases it.
        if (elFreni.input > 0.1f)
        {
            carControl.handbrakeInput = 1;
        }
        else if (elFreni.input < 0.9f)
        {
            carControl.handbrakeInput = 0;
        }

        if (oynamaSekli == 0)
        {
            // Right minus left gives a value from -1 to 1. Holding both buttons cancels to 0.
            carControl.steerInput = sag.input - sol.input;
        }
        else if (oynamaSekli == 1)
        {
            // Tilt is doubled, so a sideways acceleration of 0.5 gives a steer input of 1.
            carControl.steerInput = Input.acceleration.x * 2;
        }
        else if (oynamaSekli == 2)
        {
            // The touch wheel and the Horizontal axis are added together. Scheme values outside 0
            // to 2 leave steerInput untouched.
            carControl.steerInput = TCKInput.GetAxis("steeringWheel", "Horizontal") + Input.GetAxis("Horizontal");
        }
    }
    IEnumerator YakindanGecPuan()
    {
        yield return new WaitForSeconds(0.6f);
        yakindanGecPuan = true;
    }

    //Carpisma surdukce yakin gecis parasi yok; Crash modunda her carpisma bir can goturur, kalkan varken gitmez
    private void OnCollisionEnter(Collision collision)
    {
        // Set before any mode check, so a collision of any car, in any mode, blocks close-pass
        // pay.
        carpma = true;

        // Lives are spent only on the player car after the start, without kalkan, and in Crash
        // play of Traffic or Free. With the default of 3, the third hit calls GameOver.
        if (player && oyunBaslar && !kalkan && MenuController.timeAndCrash == "Crash" && (MenuController.modeSec == "Traffic" || MenuController.modeSec == "Free"))
        {
            kalanGuc--;
            GameObject.Find("KalanCan").GetComponent<Text>().text = "" + kalanGuc;

            if (kalanGuc <= 0)
            {
                GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().GameOver();
            }
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        carpma = false;
    }

    public void RepairNow()
    {
        carControl.repairNow = true;
    }

    public void OynamaSekli()
    {
        if (player)
        {
            // Binds the on-screen controls by object name. Sag and Sol are bound only for scheme
            // 0, so oynamaSekli must hold its final value before this runs.
            gaz = GameObject.Find("Gaz").GetComponent<RCCUIController>();
            fren = GameObject.Find("Fren").GetComponent<RCCUIController>();
            elFreni = GameObject.Find("ElFreni").GetComponent<RCCUIController>();

            if (oynamaSekli == 0)
            {
                sag = GameObject.Find("Sag").GetComponent<RCCUIController>();
                sol = GameObject.Find("Sol").GetComponent<RCCUIController>();
            }
        }
    }
    public void KilometreDegis()
    {
        if (kilometre == 0)
        {
            kilometre = 1; //mil degeri
            GameObject.Find("KmhDegisText").GetComponent<Text>().text = "MP/H";
            kmhMphGosterge.text = "MP/H";
        }
        else if (kilometre == 1)
        {
            kilometre = 0; //km degeri
            GameObject.Find("KmhDegisText").GetComponent<Text>().text = "KM/H";
            kmhMphGosterge.text = "KM/H";
        }

        // Saved so that the next Awake starts in the chosen unit. The speed number switches on the
        // next ArabaHiz call.
        ObscuredPrefs.SetInt("Kilometre", kilometre);

    }





}
