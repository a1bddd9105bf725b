// The host's scenes: what the editor would have laid out in the game's three levels, wired before
// Awake as a saved scene is. Names are the ones the scripts look up; otherwise the field's name.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Levels
{
    // GameController's panels that the game opens itself; every other one is built open.
    static readonly string[] closedPanels = { "pauseMenu1", "pauseMenu2", "gameOverMenu", "parkFinishMenu", "careerMenu", "trafficGameOver", "driftGameOver", "trafficFreeGameOver" };

    public static void Register()
    {
        // Engine.Load runs each builder while building is set, so no Awake runs until the whole
        // level exists, as with a saved scene.
        Engine.RegisterLevel(0, "Acilis", () => Make("AcilisLoading", null, typeof(AcilisLoading)));
        Engine.RegisterLevel(1, "Menu", () => Make("Admob", null, typeof(AdmobYukle), typeof(AdmobAcMenu)));
        Engine.RegisterLevel(2, "Oyun", BuildGame);
    }

    static void BuildGame()
    {
        Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
        GameObject controller = Make("GameController", null, typeof(GameController));
        controller.tag = "GameController";
        var game = controller.GetComponent<GameController>();

        // These objects are found by name, so the names must match the scripts' lookups exactly.
        foreach (string name in new[] { "KMH", "Vites", "KmhMphText", "HighSpeedText", "HighSpeedScore", "MaksimumSpeedText", "KalanCan", "QualityText", "KmhDegisText" })
            Make(name, canvas, typeof(RectTransform), typeof(Text));
        // KalanCan starts at "3".
        GameObject.Find("KalanCan").GetComponent<Text>().text = "3";
        Make("RPM", canvas, typeof(RectTransform), typeof(Image));
        Make("RPM1", canvas, typeof(RectTransform), typeof(Image));
        foreach (string name in new[] { "Repair", "Next", "Carpi2" })
            Make(name, canvas, typeof(RectTransform));
        // Every public field of GameController of type Text, Image or GameObject gets a new object
        // under the canvas, named after the field. Fields of other types are set one by one below.
        foreach (FieldInfo field in typeof(GameController).GetFields())
        {
            if (field.FieldType == typeof(Text) || field.FieldType == typeof(Image))
                field.SetValue(game, Make(field.Name, canvas, typeof(RectTransform)).AddComponent(field.FieldType));
            else if (field.FieldType == typeof(GameObject))
                field.SetValue(game, Make(field.Name, canvas, typeof(RectTransform)));
        }
        foreach (string name in closedPanels)
            ((GameObject)typeof(GameController).GetField(name).GetValue(game)).SetActive(false);
        game.gameOverMenu.AddComponent<AdmobAc>();
        // The pedals sit beside the steering groups, since tilt and wheel steering hide the buttons.
        foreach (string name in new[] { "Gaz", "Fren", "ElFreni" })
            Make(name, canvas, typeof(RectTransform), typeof(RCCUIController));
        // Sag and Sol are placed under the object in GameController's button field, which the
        // field loop has already created.
        foreach (string name in new[] { "Sag", "Sol" })
            Make(name, game.button.transform, typeof(RectTransform), typeof(RCCUIController));
        // Three parking lights are made and closed, so they start switched off.
        game.parkingYesil = Enumerable.Range(0, 3).Select(i => Make("parkingYesil" + i, canvas, typeof(RectTransform))).ToArray();
        foreach (GameObject light in game.parkingYesil)
            light.SetActive(false);
        game.yildiz = Enumerable.Range(0, 3).Select(i => Make("yildiz" + i, canvas, typeof(RectTransform), typeof(Image)).GetComponent<Image>()).ToArray();
        game.selectColor = Color.green;
        game.nonSelectColor = Color.white;
        game.careerRedColor = Color.red;
        game.geriSayim = Make("geriSayim", null, typeof(AudioSource)).GetComponent<AudioSource>();
        Make("Sound", null, typeof(AudioSource));
        Make("YolGosterici", null);
        Make("MainCamera", null, typeof(RCCCarCamera), typeof(RCCCamManager)).tag = "MainCamera";

        // The player cars are marked as prefabs, so Host.Find never returns them.
        // Engine.Instantiate builds a new GameObject for each clone and does not copy the flag, so
        // a clone can be found.
        game.cars = new[] { PlayerCar("Araba0"), PlayerCar("Araba1") };
        game.driftCars = new[] { PlayerCar("DriftAraba0"), PlayerCar("DriftAraba1") };
        // There are eight spawn points along x, at 0, 20 and so on up to 140.
        game.arabaUretmeNoktasi = Enumerable.Range(0, 8).Select(i => Make("arabaUretmeNoktasi" + i, null, new Vector3(i * 20, 0, 0)).transform).ToArray();
        // Levels 0 to 25 are built, each closed by Level.
        game.levelAc = Enumerable.Range(0, 26).Select(Level).ToArray();

        Transform traffic = Make("TrafficCarsContainer", null).transform;
        // One traffic car is placed at z 500 under the container and also carries CizikCikarma.
        Car("TrafficCar", traffic, new Vector3(0, 0, 500), typeof(CizikCikarma));

        var texts = Make("CombatTextManager", null, typeof(CombatTextManager)).GetComponent<CombatTextManager>();
        texts.textPrefab = Make("CombatText", null, typeof(RectTransform), typeof(Text), typeof(CombactText));
        // The flag is set after Make, so Find skips the CombatText template.
        texts.textPrefab.isPrefab = true;
        texts.canvasTransform = (RectTransform)canvas;
        texts.speed = 50;
        texts.direction = new Vector3(0, 1, 0);
        texts.fadeTime = 1;

        Make("Dolar", null, new Vector3(300, 0, 300), typeof(Collider), typeof(DolarKAzan)).GetComponent<DolarKAzan>().kazanilacakPara = 50;
        // A flat 2000 by 2000 trigger area sits 50 below the road.
        Make("AsagiDusme", null, new Vector3(0, -50, 0), typeof(Collider), typeof(AsagiDusme)).GetComponent<Collider>().size = new Vector3(2000, 1, 2000);
        Make("DestroyGameobject", null, typeof(DestroyGameobject)).GetComponent<DestroyGameobject>().destroySaniye = 5;
    }

    // A car: controller, body, collider, CarControl with its own brake-light material, a front-left wheel.
    static GameObject Car(string name, Transform parent, Vector3 position, params Type[] extra)
    {
        // The four car components come first, then the caller's extra types are added after them.
        GameObject car = Make(name, parent, position, new[] { typeof(RCCCarControllerV2), typeof(Rigidbody), typeof(Collider), typeof(CarControl) }.Concat(extra).ToArray());
        car.GetComponent<Collider>().size = new Vector3(2, 1.5f, 4);
        // Each car gets its own Material, so changing one car's brake light leaves the other cars
        // unchanged.
        car.GetComponent<CarControl>().frenIsik = new Material();
        // The wheel's position is the car's position plus an offset. RCCCarControllerV2 picks up
        // the first child that has a WheelCollider in its Awake.
        Make("FrontLeftWheel", car.transform, position + new Vector3(-0.8f, 0.3f, 1.3f), typeof(WheelCollider));
        return car;
    }

    // A player car prefab: mobile controls, a Parking-tagged sensor and a paint job.
    static Transform PlayerCar(string name)
    {
        GameObject car = Car(name, null, new Vector3(), typeof(Renderer), typeof(ColorChange));
        car.isPrefab = true;
        car.tag = "Player";
        car.GetComponent<RCCCarControllerV2>().mobileController = true;
        car.GetComponent<CarControl>().player = true;
        car.GetComponent<Renderer>().sharedMaterial = new Material();
        // ColorChange is given the car's own Renderer, whose fresh sharedMaterial is not shared
        // with the other player car.
        car.GetComponent<ColorChange>().rend = car.GetComponent<Renderer>();
        GameObject sensor = Make("ParkSensor", car.transform, typeof(Collider));
        // ParkGiris reacts only to a collider tagged Parking, so this sensor is what marks the
        // parking spots.
        sensor.tag = "Parking";
        sensor.GetComponent<Collider>().isTrigger = true;
        sensor.GetComponent<Collider>().size = new Vector3(2, 1, 4);
        return car.transform;
    }

    // One career and parking level, built closed: its start, finish, parking spawn and four markers.
    static GameObject Level(int number)
    {
        GameObject level = Make("levelAc" + number, null);
        // The level is closed before its children are added, so none of them is awake or active
        // until the game opens the level.
        level.SetActive(false);
        Make("CareerBaslangic", level.transform, new Vector3(0, 0, -200));
        GameObject finish = Make("CareerFinishNokta", level.transform, new Vector3(0, 0, -100), typeof(Collider), typeof(Career));
        finish.GetComponent<Collider>().isTrigger = true;
        Make("UretmeNoktasi", level.transform, new Vector3(100, 0, -200));
        for (int i = 0; i < 4; i++)
        {
            // i % 2 and i / 2 lay the markers out in a 2 by 2 grid: 0 at (100, −200), 1 at (102,
            // −200), 2 at (100, −196) and 3 at (102, −196).
            GameObject marker = Make("ParkGiris" + i, level.transform, new Vector3(100 + (i % 2) * 2, 0, -200 + i / 2 * 4), typeof(Collider), typeof(ParkGiris));
            marker.GetComponent<Collider>().isTrigger = true;
            // numara equals i, which is the marker's index 0 to 3 in hepsineGirdi.
            marker.GetComponent<ParkGiris>().numara = i;
        }
        return level;
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name, components);
        // A null parent leaves the object at the root.
        g.transform.SetParent(parent);
        return g;
    }

    static GameObject Make(string name, Transform parent, Vector3 position, params Type[] components)
    {
        GameObject g = Make(name, parent, components);
        // The position is set after parenting, so it is applied to the object already in its place
        // in the hierarchy.
        g.transform.position = position;
        return g;
    }
}
