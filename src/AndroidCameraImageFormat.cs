/// <summary>
/// Android camera image format.
/// </summary>
public enum AndroidCameraImageFormat {
	/// <summary>
	/// JPG is 0, so an unset value means JPG.
	/// </summary>
	JPG = 0,
	PNG = 1
}
