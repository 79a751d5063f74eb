/*
 * Takes the fuse the player carries. When interactable and hasFuse is set, it hides the carried
 * fuse mesh, clears hasFuse, shows the placed fuse and solves its room.
 */
using UnityEngine;
public class FuseHolder : ItemInteraction
{
    public Room room;
    public GameObject placedFuseMesh;

    public override void Interact(PlayerMovement player)
    {
        if (isInteractable && player.hasFuse)
        {
            player.transform.GetChild(0).transform.eulerAngles = Vector3.zero;

            player.animator.SetTrigger("Interact");

            player.fuseMesh.SetActive(false);
            player.hasFuse = false;

            placedFuseMesh.SetActive(true);
            room.SolveRoom();
        }
    }

    public override void ResetInteraction()
    {
    }
}
