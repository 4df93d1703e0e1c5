// Stands in for NGUI's UIPanel: the clipped area its widgets are drawn in, and its alpha.
// Nothing is drawn, so the clip region is only kept.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;
	public Vector2 clipSoftness;
}
