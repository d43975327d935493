namespace Dravotra.Communs.Models.Dto.TableauxDeBord;

/// <summary>
/// How many numéros d'affaire use the tableau de bord.
/// </summary>
public class InfoToggleTdB
{
    public string IdTdb { get; set; } = "";
    public int NbNumerosAffaire { get; set; }
}
