/*
 * A tableau de bord's delegation amount, as GetMontantDelegationInfo returns it.
 */
namespace Dravotra.Utilisateurs.Models.Dto.Services;

public class MontantDelegationInfo
{
    public string IdTdb { get; set; } = "";
    public decimal MontantDelegation { get; set; }
}
