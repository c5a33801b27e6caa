/// <summary>
/// UIScaler subclass adding nothing; the boot scene sets its ads frame height.
/// </summary>
public class CommonUIScaler : UIScaler {
}
