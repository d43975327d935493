/*
 * Holds the server base address shared by the request-building services.
 */
namespace Dravotra.Communs.Front;

public static class DravotraCommunsConfig
{
    public static string ServerBaseUri { get; set; } = "Undefined";
}
