/// <summary>A menu button that keys and the joystick can press.</summary>
public class UIButtonKeysE : UIButton
{
}
