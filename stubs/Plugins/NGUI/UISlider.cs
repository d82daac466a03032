// Replaces NGUI's UISlider: a progress bar the player can drag (no dragging here), so all of it is UIProgressBar's.
public class UISlider : UIProgressBar
{
}
