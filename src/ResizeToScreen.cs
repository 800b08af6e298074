using UnityEngine;

/// <summary>
/// Sits on the ActivateKillBound box and fits it to the visible screen, so walls arm as they come on
/// screen.
/// </summary>
public class ResizeToScreen : MonoBehaviour
{
    public static float aspectRatio;
    /// <summary>
    /// Half the visible width in world units.
    /// </summary>
    public static float width;

    public Camera cam;

    private void Awake()
    {
        aspectRatio = (float)Screen.height / Screen.width;
        width = cam.orthographicSize / aspectRatio;
        transform.localScale = new Vector3(width * 2, cam.orthographicSize * 2, 1);
    }
}
