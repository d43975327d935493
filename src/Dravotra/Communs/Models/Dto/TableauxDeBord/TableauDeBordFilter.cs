/*
 * Filter for ReadTableauxDeBord, holding only an optional agency id.
 */
namespace Dravotra.Communs.Models.Dto.TableauxDeBord;

public class TableauDeBordFilter
{
    public string? IdAgence { get; set; }
}
