/*
 * A tableau de bord as GetTableauDeBordByUser lists it.
 */
namespace Dravotra.Communs.Models.Dto.TableauxDeBord;

public class TableauDeBordUserData
{
    public string IdTdb { get; set; } = "";
    public string Libelle { get; set; } = "";
}
