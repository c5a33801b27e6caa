/// <summary>
/// Curves understood by GalvelioActionCare.GetEaseFlow; Linear is the default value.
/// </summary>
public enum GalvelioEaseMode {
	Linear,
	CubicOut,
}
