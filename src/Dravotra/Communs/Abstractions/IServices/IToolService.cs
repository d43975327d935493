using Dravotra.Communs.Models.Dto.InfoTools;
using Dravotra.Utilisateurs.Models.Entities;

namespace Dravotra.Communs.Abstractions.IServices;

/// <summary>
/// Looks up the info tools of each agency.
/// </summary>
public interface IToolService
{
    Task<ToolInfoData?> GetInfoTool(EDravotraTool tool, string idAgence);

    Task<IEnumerable<ToolInfoData>> GetInfoTools();
}
