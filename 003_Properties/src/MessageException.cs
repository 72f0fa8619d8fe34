/// <summary>
/// The argument of ErrorHandler, which nothing raises.
/// </summary>
public sealed class MessageException
{
}
