/*
 * A user as ReadUsers returns it, with agency, service, phone number and names; every string
 * starts empty rather than null.
 */
namespace Dravotra.Communs.Models.Dto.Users;

/// <summary>
/// A user, keyed by Identifiant.
/// </summary>
public class UserReadData
{
    public string Identifiant { get; set; } = "";
    public string Libelle { get; set; } = "";
    public string IdAgence { get; set; } = "";
    public string IdService { get; set; } = "";
    public string PhoneNumber { get; set; } = "";
    public string Fullname { get; set; } = "";
    public string ResourceValue { get; set; } = "";
}
