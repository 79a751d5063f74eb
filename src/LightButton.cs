/*
 * Lights the button's light while the player stands in its trigger, turns it to pressedColor when
 * pressed, and on reset briefly flashes it brighter before switching it off.
 */
using System.Collections;
using UnityEngine;

public class LightButton : MonoBehaviour
{
    public Color pressedColor;
    private float resetTime = 0.5f;
    private bool buttonPressed;

    void Start()
    {
        buttonPressed = false;
    }
    private void OnTriggerExit(Collider other)
    {
        // While the button is pressed, walking away leaves the light on.
        if (!buttonPressed && other.CompareTag("Player"))
        {
            GetComponentInChildren<Light>().enabled = false;
        }    
    }
    private void OnTriggerEnter(Collider other)
    {
        if (!buttonPressed && other.CompareTag("Player"))
        {
            GetComponentInChildren<Light>().enabled = true;
        }
    }

    public void ButtonPressed()
    {
        buttonPressed = true;
        GetComponentInChildren<Light>().enabled = true;
        GetComponentInChildren<Light>().color = pressedColor;
    }

    public void ButtonReset()
    {
        buttonPressed = false;
        StartCoroutine(ResetCoroutine());
    }

    /// <summary>
    /// Raises intensity by 50 for about resetTime (0.5 s), checking every 0.125 s. It then turns
    /// the light off and removes the same 50, so intensity returns to its earlier value.
    /// </summary>
    private IEnumerator ResetCoroutine()
    {
        float startTime = Time.time;
        Light myLight = GetComponentInChildren<Light>();
        myLight.enabled = true;
        myLight.intensity += 50;

        while (Time.time < startTime + resetTime)
        {
            yield return new WaitForSeconds(resetTime / 4);
        }

        myLight.enabled = false;
        myLight.intensity -= 50;
    }
}
