using UnityEngine;

/// <summary>
/// The map of the NPCs, on the game object; the game reaches it through GameMsgReceive.mNpcMap.
/// </summary>
public class NpcMap : MonoBehaviour
{
}
