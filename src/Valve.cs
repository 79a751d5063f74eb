/*
 * Solves its room when the player holds Fire1 for interactionTime seconds, spinning the valve and
 * animating the player meanwhile. Letting go resets the valve, the timer and the sound, and ends
 * the interaction.
 */
using UnityEngine;

public class Valve : ItemInteraction
{
    public Room room;
    public Transform valve;

    public float interactionTime = 5f;
    private float timer = 0f;
    public float turningSpeed = 60f;

    protected override void Awake()
    {
        base.Awake();
    }

    private void Update()
    {
        // To solve the room you need to keep pressing left click for some seconds
        // if you let go of mouse0 the timer resets
        if (Input.GetButton("Fire1"))
        {

            timer += Time.deltaTime;
            // With the defaults, 5 seconds at 60 degrees per second turns the valve 300 degrees
            // before the room is solved.
            if (timer >= interactionTime)
            {
                room.SolveRoom();
                isInteractable = false;
                player.animator.SetBool("isValveRotating", false);
                enabled = false;
            }
            else
            {
                valve.Rotate(Vector3.forward, turningSpeed * Time.deltaTime);
                player.animator.SetBool("isValveRotating", true);
            }
        }
        else
        {
            player.animator.SetBool("isValveRotating", false);
            ResetInteraction();
            // Disabling runs the base OnDisable, which lets the player move again and forgets the
            // player.
            enabled = false;
        }
    }

    public override void ResetInteraction()
    {
        SoundManager.instance.Stop("Sfx_Valve");
        valve.eulerAngles = new Vector3(0, 0, 0);
        timer = 0f;
    }

    public override void Interact(PlayerMovement player)
    {
        if (isInteractable && !player.hasFuse)
        {
            player.transform.GetChild(0).transform.eulerAngles = Vector3.zero;

            player.animator.SetBool("isValveRotating", true);
            SoundManager.instance.Play("Sfx_Valve");
            this.player = player;
            // The player must be stored first, because the base OnEnable, run here, freezes only a
            // stored player until the valve is disabled.
            this.enabled = true;

            Debug.Log("Interacted with object: " + gameObject.name);
        }
    }
}
