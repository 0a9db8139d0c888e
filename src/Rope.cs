using UnityEngine;

/// <summary>
/// Marks the claw's rope; it has no behaviour of its own.
/// </summary>
public class Rope : MonoBehaviour
{
}
