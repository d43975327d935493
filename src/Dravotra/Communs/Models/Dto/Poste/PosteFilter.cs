/*
 * Filter for ReadPostes, holding only an optional Libelle.
 */
namespace Dravotra.Communs.Models.Dto.Poste;

public class PosteFilter
{
    public string? Libelle { get; set; }
}
