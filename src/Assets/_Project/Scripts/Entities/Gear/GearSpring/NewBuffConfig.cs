/// <summary>
/// An empty class: it declares no fields, methods or constructor of its own.
/// </summary>
public class NewBuffConfig
{
}
