/*
 * Turns a press on this UI element into an input value that ramps toward 1 while held and back
 * toward 0 after release, shrinking the element while pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RCCUIController : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{

    [HideInInspector] public float input = 0f;

    private bool pressing = false;
    public float sensitivity = 3f;

    public void OnPointerDown(PointerEventData eventData)
    {

        pressing = true;

    }

    public void OnPointerUp(PointerEventData eventData)
    {

        pressing = false;

    }


    void Update()
    {

        if (pressing)
        {

            GetComponent<RectTransform>().localScale = new Vector3(.9f, .9f);
            // With sensitivity 3, input climbs from 0 to 1 in about a third of a second; the
            // checks below keep it within 0 to 1.
            input += Time.deltaTime * sensitivity;

        }
        else
        {
            input -= Time.deltaTime * sensitivity;
            GetComponent<RectTransform>().localScale = new Vector3(1f, 1f);
        }

        if (input < 0)
            input = 0f;

        if (input > 1)
            input = 1f;

    }

}
