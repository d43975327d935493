/*
 * A numéro d'affaire as ReadNumeroAffaires returns it; strings start empty rather than null.
 */
namespace Dravotra.Communs.Models.Dto.NumeroAffaires;

public class NumeroAffaireReadData
{
    public string Id { get; set; } = "";
    public string Libelle { get; set; } = "";
    public string IdAgence { get; set; } = "";
    public string IdService { get; set; } = "";
    public string IdTdb { get; set; } = "";
}
