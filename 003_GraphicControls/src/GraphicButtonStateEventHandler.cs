/*
 * Defines the four display states and the handler type for state echoes.
 */
namespace GraphicControls
{
    public enum eButtonState { Normal, Disabled, Over, Pressed };
    public delegate void GraphicButtonStateChangedHandler(object sender, GraphicButtonStateEventArgs e);
}
