using Dravotra.Communs.Abstractions.IServices;

namespace Dravotra.Communs.Front.Services;

public partial class AgenceService : IAgenceService
{
}
