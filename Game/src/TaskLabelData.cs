/// <summary>
/// The quest marks over the NPCs of the map.
/// </summary>
public class TaskLabelData
{
	/// <summary>
	/// Takes every quest mark off the NPCs.
	/// </summary>
	public void ClearLabels()
	{
		if (DisplayMap.mLayerMid == null)
		{
			return;
		}
		foreach (DisplayPixesObject obj in DisplayMap.mLayerMid.Objects())
		{
			DisplayObjectPlayer npc = obj as DisplayObjectPlayer;
			if (npc != null && npc.mObjectType == 500 && npc.Npc_flags != null)
			{
				npc.Npc_flags.gameObject.SetActive(false);
			}
		}
	}
}
