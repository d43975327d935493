/*
 * Filter for ReadNumeroAffaires, holding only an optional agency id.
 */
namespace Dravotra.Communs.Models.Dto.NumeroAffaires;

public class NumeroAffaireFilter
{
    public string? IdAgence { get; set; }
}
