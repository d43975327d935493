namespace Dravotra.Abstractions.Exceptions;

/// <summary>
/// The server answered a status outside 2xx; the message is the response text.
/// </summary>
public class NotCode200Exception : Exception
{
    public NotCode200Exception(string message) : base(message)
    {
    }
}
