/*
 * Filter for ReadTypeContrats, holding only an optional Libelle.
 */
namespace Dravotra.Communs.Models.Dto.TypeDeContrat;

public class TypeContratFilter
{
    public string? Libelle { get; set; }
}
