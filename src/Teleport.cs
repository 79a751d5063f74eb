/*
 * Moves whatever enters its trigger to the destination, raised by height and with z set to 0, and
 * copies the destination rotation to its first child. For a player, it also freezes movement for
 * duration seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Teleport : MonoBehaviour
{
    public Transform Destination;
    public float duration;
    public float height;
    public void OnTriggerEnter(Collider other)
    {
        other.transform.position = new Vector3(Destination.transform.position.x,
                                               Destination.transform.position.y + height, 0);
        // The entering object must have a child, or GetChild(0) throws.
        other.transform.GetChild(0).transform.rotation = Destination.transform.rotation;
        if (other.CompareTag("Player")) StartCoroutine(ExitTeleport(duration));
    }
    public IEnumerator ExitTeleport(float duration)
    {
        // Only a player entering starts this, and the one frozen is the first object found tagged
        // Player.
        GameObject playerObject = GameObject.FindWithTag("Player");

        playerObject.GetComponent<PlayerMovement>().enabled = false;
        yield return new WaitForSeconds(duration);
        playerObject.GetComponent<PlayerMovement>().enabled = true;
    }
}
