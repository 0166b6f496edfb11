/// <summary>
/// The kind of a patch of path.
/// </summary>
public enum PathType { Straight, Left, Right }
