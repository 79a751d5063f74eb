using UnityEngine;

public class Fuse : ItemInteraction
{
    public GameObject fuse;     // the actual fuse to take
    private int pullsCount;     // the random fuse pulls the client will need to do to grab the fuse
    private int pulls;          // the pulls that the client has actually done
    public Room room;           // the room we need to solve

    protected override void Awake()
    {
        base.Awake();
        // Range(0, 6) on ints returns 0 to 5, so between 5 and 10 pulls are needed.
        pullsCount = UnityEngine.Random.Range(0, 6) + 5;
        pulls = 0;
    }

    private void Update()
    {
        // Presses count only while the component is enabled, which means after Interact.
        if (Input.GetButtonDown("Fire1"))
        {
            pulls++;
            player.animator.SetTrigger("Interact");

            if (pulls >= pullsCount)
            {
                fuse.SetActive(false);
                // Carrying the fuse blocks every interaction that checks !player.hasFuse until the
                // fuse is placed.
                player.hasFuse = true;
                SoundManager.instance.Play("Sfx_Electric");
                player.fuseMesh.SetActive(true);
                room.SolveRoom();
                // one time use script
                enabled = false;
                isInteractable = false;
            }
        }
    }

    public override void ResetInteraction()
    {
    }
}
