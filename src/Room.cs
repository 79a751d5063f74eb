/*
 * Tracks one puzzle room. BreakRoom marks it unsolved and starts a flicker in the unsolved color.
 * SolveRoom stops the flicker, switches its lights to the solved color and fires RoomSolvedEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class Room : MonoBehaviour
{

    [Header("Light Colors")]
    public Color unsolvedColor = Color.red;

    public Color solvedColor = Color.white;

    public UnityEvent RoomBrokenEvent;

    public UnityEvent RoomSolvedEvent;

    public UnityEvent RoomErrorEvent;

    public Light roomLight;

    [Header("Light Intensity")]
    public float high = 120; 

    public float low = 50;

    private float timer;

    private bool intensity = false;

    public bool IsSolved {get; private set;}

    public void SolveRoom()
    {
        // Disabling the component stops Update, so the light keeps whatever intensity it last had.
        enabled = false;
        ChangeLightColor(solvedColor);
        IsSolved = true;
        RoomSolvedEvent.Invoke();
    }

    public void BreakRoom()
    {
        enabled = true;
        ChangeLightColor(unsolvedColor);
        roomLight.enabled = true;
        IsSolved = false;
        RoomBrokenEvent.Invoke();
    }

    private void Update()
    {
        // Switches between high and low about every 0.5 seconds, one full cycle per second.
        if (timer < 0.5f)
        {
            timer += Time.deltaTime;
        }
        else
        {
            intensity = !intensity;
            roomLight.intensity = intensity ? high : low;
            timer = 0f;
        }
    }

    private void ChangeLightColor(Color color)
    {
        roomLight.color = color;
        // Also tints the material of the first child of the light's parent through the
        // Light_mat_color shader property.
        roomLight.transform.parent.GetChild(0).GetComponent<Renderer>().material.SetColor("Light_mat_color", color);
    }
}
