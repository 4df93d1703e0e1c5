using UnityEngine;

/// <summary>
/// The quest mark over an NPC: "accept" when it has a quest to give, "complete" when a quest can
/// be handed in. The caller hides the object when there is neither.
/// </summary>
public class NpcFlags : MonoBehaviour
{
	public void npcFlagAccept()
	{
		Show("accept");
	}

	public void npcFlagComlete()
	{
		Show("complete");
	}

	void Show(string mark)
	{
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if (sprite != null)
		{
			sprite.SetSprite(mark);
		}
		gameObject.SetActive(true);
	}
}
