/// <summary>
/// The parameterless callback type of CustomWindow's onShowInComplete event, raised from
/// showInComplete.
/// </summary>
public delegate void CustomWindowEvent ();
