/*
 * A tool's logout address, as GetLogoutUrls lists them.
 */
using Dravotra.Utilisateurs.Models.Entities;

namespace Dravotra.Communs.Models.Dto.InfoTools;

public class LogoutInfoToolData
{
    public EDravotraTool Tool { get; set; }
    public string LogoutUrl { get; set; } = "";
}
