/*
 * A service as AddOrUpdateService saves it; Etat defaults to false.
 */
namespace Dravotra.Communs.Models.Dto.Services;

public class ServiceFormData
{
    public string Id { get; set; } = "";
    public string Libelle { get; set; } = "";
    public string IdAgence { get; set; } = "";
    public bool Etat { get; set; }
}
