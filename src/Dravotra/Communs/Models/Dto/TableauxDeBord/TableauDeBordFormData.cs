/*
 * A tableau de bord as AddOrUpdateTableauDeBord saves it, with manager and referent ids, Etat and
 * a decimal MontantDelegation.
 */
namespace Dravotra.Communs.Models.Dto.TableauxDeBord;

public class TableauDeBordFormData
{
    public string Id { get; set; } = "";
    public string Libelle { get; set; } = "";
    public string IdAgence { get; set; } = "";
    public string IdService { get; set; } = "";
    public bool Etat { get; set; }
    public string IdManager { get; set; } = "";
    public string IdReferent { get; set; } = "";
    public decimal MontantDelegation { get; set; }
}
