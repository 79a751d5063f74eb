using System.Collections;
using UnityEngine;

public class Lever : ItemInteraction
{
    [Header("Room Reference")]
    public Room room;           // the room we want to solve
    public int solution;        // the solution of the lever -> [0 = right / 1 = left]
    public Transform shaft;     // the real shaft of the lever
    public float disableTime; // to edit, the length of the disable time
    private Vector3 startingShaftRot;

    protected override void Awake()
    {
        base.Awake();
        // This overwrites any value set in the Inspector. 0 means push right and 1 means push
        // left.
        solution = UnityEngine.Random.Range(0, 2);
        startingShaftRot = shaft.eulerAngles;
    }

    private void Update()
    {
        // the client must continue pressing left click to interact with the lever otherwise it gets disabled
        if (Input.GetButton("Fire1"))
        {
            // GetAxis is smoothed, so even a small value just after a key press counts as a push.
            float direction = Input.GetAxis("Horizontal"); //left => -1
                                                           //right => 1
            if (direction != 0)
            {
                SoundManager.instance.Play("Sfx_Lever");
                if (direction > 0)
                {
                    // The shaft swings 50 degrees around z from its starting rotation, positive
                    // for right and negative for left.
                    StartCoroutine(Rotate(startingShaftRot + new Vector3(0, 0, 50)));
                }
                else
                {
                    StartCoroutine(Rotate(startingShaftRot + new Vector3(0, 0, -50)));
                }
                // the client pushed the lever towards the side that solves the room
                if ((direction > 0 && solution == 0) || (direction < 0 && solution == 1))
                {
                    room.SolveRoom();
                    isInteractable = false;
                    enabled = false;
                }
                else
                {
                    Debug.Log("Start coroutine");
                    // A wrong side locks the lever for disableTime seconds. ResetInteraction then
                    // swings the shaft back to its start.
                    StartCoroutine(DisableTimer(disableTime));
                    enabled = false;
                }
            }
        }
        else enabled = false;
    }

    public override void ResetInteraction()
    {
        StartCoroutine(Rotate(startingShaftRot));
    }

    private IEnumerator Rotate(Vector3 finalRot)
    {

        // initRot is captured once, so the lerp runs from the same start and ends after 50 steps
        // (frac 0.02 × 50 = 1).
        Vector3 initRot = shaft.eulerAngles;
        int i = 0;
        float frac = 0.02f;
        while (frac * i <= 1)
        {
            shaft.eulerAngles = Vector3.Lerp(initRot, finalRot, frac * i);
            i++;
            // Each step waits at least one frame, so a swing takes about 50 frames.
            yield return new WaitForSeconds(0.008f);
        }

    }
}
