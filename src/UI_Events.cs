/// <summary>
/// Declares three UI callback delegate types that take no arguments and return nothing.
/// </summary>
public delegate void ButtonSelectionCallback ();


public delegate void ChapterEntryCallback ();


public delegate void DataAnimatorCallback ();
