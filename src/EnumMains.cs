/// <summary>
/// Two serializable enums: camera view modes and car direction states.
/// </summary>
[System.Serializable]
public enum CameraViews
{
	Normal,
	TopView,
	FrontView
}

[System.Serializable]
public enum CarDirection
{
	Right,
	Left,
	Normal,
	Static,
}
