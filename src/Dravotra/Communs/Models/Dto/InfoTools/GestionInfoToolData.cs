/*
 * One info tool as the paged read lists it and UpdateInfoTool saves it: which EDravotraTool, for
 * which agency, its two addresses and Etat.
 */
using Dravotra.Utilisateurs.Models.Entities;

namespace Dravotra.Communs.Models.Dto.InfoTools;

public class GestionInfoToolData
{
    public string Id { get; set; } = "";
    public string Libelle { get; set; } = "";
    public string IdAgence { get; set; } = "";
    public bool Etat { get; set; }
    public EDravotraTool Tool { get; set; }
    public string Url { get; set; } = "";
    public string LogoutUrl { get; set; } = "";
}
