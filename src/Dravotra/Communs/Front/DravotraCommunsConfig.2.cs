using Hydra.Http.Config;
using Humbaba.Authorization.Clients.Extents;
using Dravotra.Abstractions.Extents;

namespace Dravotra.Communs.Front;

/// <summary>
/// Holds the root address every service builds its request URIs from, except the info tool service,
/// which uses the navigation base. It must be set to an absolute URI before any call, since
/// "Undefined" makes the Uri constructor throw.
/// </summary>
public static class DravotraCommunsConfig
{
    /// <summary>
    /// Uri du serveur Dravotra Communs
    /// </summary>
    public static string ServerBaseUri { get; set; } = "Undefined";
}
