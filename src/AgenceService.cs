using Dravotra.Abstractions.Exceptions;
using Dravotra.Abstractions.Extents;
using Dravotra.Communs.Abstractions.IServices;
using Hydra.Http.Extents;
using Hydra.Http.Body;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Net.Http.Headers;

namespace Dravotra.Communs.Front.Services;

public class AgenceService : IAgenceService
{
    /// <summary>
    /// Calling this always throws NotImplementedException, so callers must not rely on it to
    /// trigger a sync.
    /// </summary>
    public Task ForceSyncNumeroAffaire(string AgenceId)
    {
        throw new NotImplementedException();
    }
}
