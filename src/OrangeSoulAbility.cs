using UnityEngine;

public class OrangeSoulAbility : MonoBehaviour
{
    /// <summary>
    /// Set by Level.StartLevel for soul 4.
    /// </summary>
    public static bool shouldSpin;
}
