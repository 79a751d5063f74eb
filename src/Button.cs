/*
 * Runs one button of a three-button sequence puzzle. A press locks the button, passes its index to
 * the shared ButtonSequence and lights its optional LightButton. ResetInteraction unlocks the
 * button and restores the light.
 */
using UnityEngine;
public class Button : ItemInteraction
{
    [SerializeField]
    private ButtonSequence seq = null;

    [SerializeField]
    public int index;

    public LightButton lightButton;

    public override void Interact(PlayerMovement player)
    {
        if (isInteractable && !player.hasFuse)
        {
            player.transform.GetChild(0).transform.eulerAngles = Vector3.zero;

            player.animator.SetTrigger("Interact");

            Debug.Log("Interacted with object: " + gameObject.name);

            SoundManager.instance.Play("Sfx_Button");

            // Locking the button first means further presses are ignored until the sequence calls
            // ResetInteraction after a wrong order.
            isInteractable = false;
            seq.InsertAnswer(index);
            if (lightButton != null)
            {
                lightButton.ButtonPressed();
            }
        }
    }

    public override void ResetInteraction()
    {
        isInteractable = true;
        if (lightButton != null)
        {
            lightButton.ButtonReset();
        }
    }
}
