using UnityEngine;

/// <summary>
/// The menu's choice, carried into the game scene through static fields.
/// </summary>
public class MenuController : MonoBehaviour
{
    public static string modeSec;       // Traffic, Free, Drift, Career, Parking
    public static string timeAndCrash;  // Time ya da Crash
    public static int carNumber;
    public static int careerLevel;
    public static int parkingLevel;
}
