using System.Collections;
using UnityEngine;

/// <summary>
/// Interact enables the component. While it is enabled, its Update reads input and the player is
/// frozen.
/// </summary>
public abstract class ItemInteraction : MonoBehaviour
{
    // We want them to be able to be gone after they have been interacted with
    protected bool isInteractable = true;

    protected PlayerMovement player;

    public abstract void ResetInteraction();

    protected virtual void Awake()
    {
        // Starts disabled so that subclass Update logic does not run before Interact.
        enabled = false;
    }

    public virtual void Interact(PlayerMovement player)
    {
        if (isInteractable && !player.hasFuse)
        {
            player.transform.GetChild(0).transform.eulerAngles = Vector3.zero;

            player.animator.SetTrigger("Interact");

            // player must be set before enabling, because OnEnable reads it to freeze movement.
            this.player = player;
            enabled = true;

            Debug.Log("Interacted with object: " + gameObject.name);
        }
    }

    private void OnEnable()
    {
        // handles the freezing of the player movement
        if (player != null) player.LetMove(false);
    }

    private void OnDisable()
    {
        // handles the unfreezing of the player movement and resets just if the same player pressed ESC
        if (player != null)
        {
            player.LetMove(true);
            // Clearing player means a later enable that bypasses Interact freezes nobody.
            player = null;
        }
    }

    /// <summary>
    /// Blocks interaction for time seconds, then calls ResetInteraction.
    /// </summary>
    protected IEnumerator DisableTimer(float time)
    {
        isInteractable = false;
        yield return new WaitForSeconds(time);
        isInteractable = true;
        ResetInteraction();
    }

}
