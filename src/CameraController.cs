using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController instance;
    public Vector3 resetVector;
    private bool lerping = false;
    public Transform endMarker;
    public float speed = 1.0F;
    private float startTime;
    private float journeyLength;
    public Camera cam;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        if (lerping)
        {
            // Progress grows with time since the first ActivateLerp; journeyLength is measured from
            // resetVector, not the current position.
            float distCovered = (Time.time - startTime) * speed;
            float fracJourney = distCovered / journeyLength;
            // Z is pinned to -10 so only x and y move.
            transform.position = Vector3.Lerp(new Vector3(transform.position.x, transform.position.y, -10), new Vector3(endMarker.position.x, endMarker.position.y, -10), fracJourney);
            // Zooms in by 0.5 per frame down to size 5; Reset restores 8.
            if (cam.orthographicSize > 5)
            {
                cam.orthographicSize -= 0.5f;
            }
            // Stops within one unit of the marker rather than at exact arrival.
            if (Vector3.Distance(new Vector3(transform.position.x, transform.position.y, -10), new Vector3(endMarker.position.x, endMarker.position.y, -10)) < 1f)
            {
                lerping = false;
            }
        }
    }

    public void ActivateLerp()
    {
        // The levels call this every frame of the over state; the start time is kept from the first call.
        if (lerping)
        {
            return;
        }
        lerping = true;
        startTime = Time.time;
        journeyLength = Vector3.Distance(resetVector, endMarker.position);
    }

    public void Reset()
    {
        lerping = false;
        cam.orthographicSize = 8;
        transform.position = resetVector;
    }
}
