using System.Security.Claims;

namespace Dravotra.Abstractions.Extents;

public static class ClaimsPrincipalExtent
{
    /// <summary>
    /// The headers that identify the principal to the server: its NameIdentifier as "token".
    /// </summary>
    public static Dictionary<string, string?> GenerateHeaders(this ClaimsPrincipal claimsPrincipal)
    {
        return new Dictionary<string, string?>
        {
            { "token", claimsPrincipal.FindFirst(ClaimTypes.NameIdentifier)?.Value }
        };
    }
}
