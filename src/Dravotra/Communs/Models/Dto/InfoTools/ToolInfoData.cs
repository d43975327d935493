/*
 * A tool's address in one agency, as IToolService's lookups return it.
 */
using Dravotra.Utilisateurs.Models.Entities;

namespace Dravotra.Communs.Models.Dto.InfoTools;

public class ToolInfoData
{
    public EDravotraTool Tool { get; set; }
    public string IdAgence { get; set; } = "";
    public string Url { get; set; } = "";
}
