using UnityEngine;

/// <summary>
/// Moves the player along the floor and hands Fire1 to the item whose trigger the player stands in.
/// An item in use freezes the player with LetMove(false) until it is disabled.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public Animator animator;
    public GameObject fuseMesh;     // the fuse shown in the player's hands
    public bool hasFuse;
    public float speed = 5f;

    private bool canMove = true;
    private ItemInteraction item;   // the item whose trigger the player stands in

    public void LetMove(bool value)
    {
        canMove = value;
    }

    private void Update()
    {
        // ESC leaves the item in use, its OnDisable lets the player move again
        if (Input.GetKeyDown(KeyCode.Escape) && item != null)
        {
            item.enabled = false;
        }

        if (canMove)
        {
            transform.position += Vector3.right * (Input.GetAxisRaw("Horizontal") * speed * Time.deltaTime);

            if (Input.GetButtonDown("Fire1") && item != null)
            {
                item.Interact(this);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        ItemInteraction entered = other.GetComponent<ItemInteraction>();
        if (entered != null)
        {
            item = entered;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<ItemInteraction>() == item)
        {
            item = null;
        }
    }
}
