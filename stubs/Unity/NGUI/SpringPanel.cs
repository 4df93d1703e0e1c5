// Stands in for NGUI's SpringPanel: the component NGUI adds to a scrolled panel while it springs
// back into place. Nothing moves here, so it only marks the panel.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
}
