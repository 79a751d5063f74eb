/*
 * Starts the game once: the first interaction clears isInteractable and raises the static
 * StartGameEvent.
 */
using UnityEngine;

public class StartButton : ItemInteraction
{
    public delegate void StartGame();

    public static event StartGame StartGameEvent;
    public override void Interact(PlayerMovement player)
    {
        if (isInteractable)
        {
            player.animator.SetTrigger("Interact");
            
            Debug.Log("Interacted with object: " + gameObject.name);

            isInteractable = false;

            // Raising the event with no subscribers throws a NullReferenceException.
            StartGameEvent();
        }
    }

    public override void ResetInteraction()
    {

    }
}
