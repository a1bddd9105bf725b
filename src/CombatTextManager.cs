/*
 * Spawns short-lived popup texts under a canvas. Each spawned copy of the prefab gets the shared
 * speed, direction and fade time and is handed to CombactText, which moves it, fades it and
 * destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
public class CombatTextManager : MonoBehaviour
{
    static CombatTextManager instance;

    /// <summary>
    /// Finds the scene's manager on first use and caches it. The result stays null if no manager
    /// exists.
    /// </summary>
    public static CombatTextManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<CombatTextManager>();
            }

            return instance;
        }
    }

    // Public variables
    public GameObject textPrefab;
    public RectTransform canvasTransform;

    // Text parameters
    public float speed;
    public Vector3 direction;
    public float fadeTime;

    public void CreateText(Vector3 position, string text, Color color)
    {
        GameObject tmp = (GameObject)Instantiate(textPrefab, position, Quaternion.identity); // Instantiate the object, but don't set the parent.
        // Parenting to the canvas keeps the world position passed in, such as the fixed 500, 500
        // used by callers. The scale is then reset to 1 so the canvas's own scale does not shrink
        // or grow the text.
        tmp.transform.SetParent(canvasTransform);
        tmp.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        tmp.GetComponent<CombactText>().Initialize(speed, direction, fadeTime);
        tmp.GetComponent<Text>().text = text;
        tmp.GetComponent<Text>().color = color;
    }
}
