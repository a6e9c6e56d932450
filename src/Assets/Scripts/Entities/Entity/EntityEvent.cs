/// <summary>
/// Callback for entity events, given the entity concerned or null.
/// </summary>
public delegate void EntityEvent (Entity entity = null);
