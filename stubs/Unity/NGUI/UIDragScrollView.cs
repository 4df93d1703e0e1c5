// Stands in for NGUI's UIDragScrollView: put on a widget, a drag that starts on it moves the
// scroll view it belongs to. The stand-in has no drag input, so it only marks the widget.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
