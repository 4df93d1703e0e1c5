using UnityEngine;

/// <summary>
/// The panel that shows another player's status and equipment.
/// </summary>
public class OtherPlayerStatus : MonoBehaviour
{
}
