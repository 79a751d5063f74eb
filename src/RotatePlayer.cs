/*
 * Turns the object to face right (yaw 90) or left (yaw 270) from the raw horizontal axis, easing
 * the turn with SmoothDampAngle. With no input it keeps its current heading.
 */
using UnityEngine;

public class RotatePlayer : MonoBehaviour
{
    public float turnSmoothTime = 0.2f;
    private float turnSmoothVelocity;
    private void Start()
    {
        
    }
    
    private void Update()
    {
        Vector2 input = new Vector2(Input.GetAxisRaw("Horizontal"), 0);
        Vector2 inputDir = input.normalized;
        Move(inputDir);
    }

    private void Move(Vector2 inputDir)
    {
        if (inputDir != Vector2.zero)
        {
            float targetRotation = inputDir.x > 0 ? 90 : 270;
            transform.eulerAngles = (Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, GetModifiedSmoothTime(turnSmoothTime)));
        }
    }

    private float GetModifiedSmoothTime(float smoothTime)
    {
        // Passes the smooth time through unchanged.
        return smoothTime;
    }
}
