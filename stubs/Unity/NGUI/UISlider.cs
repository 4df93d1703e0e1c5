// Stands in for NGUI's UISlider: a bar the player drags to choose a value from 0 to 1.
public class UISlider : UIProgressBar
{
}
