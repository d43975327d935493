namespace Dravotra.Utilisateurs.Models.Dto.Services;

/// <summary>
/// How many tableaux de bord use the service.
/// </summary>
public class InfoDisabledService
{
    public string IdService { get; set; } = "";
    public int NbTableauxDeBord { get; set; }
}
