/// <summary>
/// The argument of ConnectedHandler, which nothing raises.
/// </summary>
public sealed class ConnectedArgs
{
}
