/*
 * Filter for ReadNumeroComptes, holding only an optional agency id.
 */
namespace Dravotra.Communs.Models.Dto.NumeroComptes;

public class NumeroDeCompteFilter
{
    public string? IdAgence { get; set; }
}
