/*
 * Filter for ReadEntreprisesExternes, holding only an optional Libelle.
 */
namespace Dravotra.Communs.Models.Dto.EntreprisesExternes;

public class EntrepriseExterneFilter
{
    public string? Libelle { get; set; }
}
