namespace Dravotra.Communs.Front.Tests;

/// <summary>
/// The records the server starts with. Reads look at agency a1, which no test writes to; each
/// write or toggle has records of its own.
/// </summary>
public static class SeedData
{
    /// <summary>
    /// Each record is keyed by Id, except User records, which are keyed by Identifiant. Filters
    /// compare fields as text, ignoring case, so Etat true matches the text "true", and a filter's
    /// AgenceId or IdAgence both match IdAgence. The tests depend on these seeded states: i2 and i3
    /// start off, so GetLogoutUrls leaves out their LogoutUrls until i3 is toggled on. nc3 and na3
    /// are each alone in a3, so a delete leaves a3 empty, and a6 starts empty for the external
    /// adds.
    /// </summary>
    public const string Json = """
    {
      "Poste": [{ "Id": "p1", "Libelle": "Comptable" }, { "Id": "p2", "Libelle": "Chef" }],
      "TypeContrat": [{ "Id": "tc1", "Libelle": "CDI" }, { "Id": "tc2", "Libelle": "CDD" }],
      "EntrepriseExterne": [{ "Id": "ee1", "Libelle": "Batisud" }, { "Id": "ee2", "Libelle": "Elec" }],
      "InfoTool": [
        { "Id": "i1", "Libelle": "Communs", "IdAgence": "a1", "Etat": true, "Tool": 0, "Url": "http://c/a1", "LogoutUrl": "http://c/out" },
        { "Id": "i2", "Libelle": "Utilisateurs", "IdAgence": "a1", "Etat": false, "Tool": 1, "Url": "http://u/a1", "LogoutUrl": "http://u/out" },
        { "Id": "i3", "Libelle": "Communs", "IdAgence": "a3", "Etat": false, "Tool": 0, "Url": "http://c/a3", "LogoutUrl": "http://c3/out" },
        { "Id": "i4", "Libelle": "Communs", "IdAgence": "a4", "Etat": true, "Tool": 0, "Url": "http://c/a4", "LogoutUrl": "http://c4/out" },
        { "Id": "i5", "Libelle": "Communs", "IdAgence": "a5", "Etat": true, "Tool": 0, "Url": "http://c/a5", "LogoutUrl": "http://c5/out" }
      ],
      "User": [
        { "Identifiant": "u1", "Libelle": "Alice", "IdAgence": "a1", "IdService": "s1" },
        { "Identifiant": "u2", "Libelle": "Bruno", "IdAgence": "a1", "IdService": "s2" },
        { "Identifiant": "u3", "Libelle": "Chloe", "IdAgence": "a3", "IdService": "s3", "PhoneNumber": "", "Fullname": "", "ResourceValue": "" }
      ],
      "Service": [
        { "Id": "s1", "Libelle": "Travaux", "IdAgence": "a1", "Etat": true },
        { "Id": "s2", "Libelle": "Etudes", "IdAgence": "a1", "Etat": true },
        { "Id": "s5", "Libelle": "Achats", "IdAgence": "a5", "Etat": true },
        { "Id": "s7", "Libelle": "Ancien", "IdAgence": "a7", "Etat": true }
      ],
      "TableauDeBord": [
        { "Id": "t1", "Libelle": "Chantiers", "IdAgence": "a1", "IdService": "s1", "Etat": true, "IdManager": "u1", "IdReferent": "u2", "MontantDelegation": 1500 },
        { "Id": "t2", "Libelle": "Bureau", "IdAgence": "a1", "IdService": "s2", "Etat": true, "IdManager": "u2", "IdReferent": "u2", "MontantDelegation": 200 },
        { "Id": "t3", "Libelle": "Depot", "IdAgence": "a3", "IdService": "s3", "Etat": true },
        { "Id": "t4", "Libelle": "Ancien", "IdAgence": "a4", "IdService": "s4", "Etat": true }
      ],
      "Client": [
        { "Id": "c1", "Libelle": "Mairie", "IdAgence": "a1" },
        { "Id": "c2", "Libelle": "Ecole", "IdAgence": "a1" },
        { "Id": "c3", "Libelle": "Ancien", "IdAgence": "a3" }
      ],
      "NumeroCompte": [
        { "Id": "nc1", "Libelle": "411000", "IdAgence": "a1" },
        { "Id": "nc3", "Libelle": "411999", "IdAgence": "a3" }
      ],
      "NumeroAffaire": [
        { "Id": "na1", "Libelle": "AFF-1", "IdAgence": "a1", "IdTdb": "t1" },
        { "Id": "na2", "Libelle": "AFF-2", "IdAgence": "a1", "IdTdb": "t1" },
        { "Id": "na3", "Libelle": "AFF-3", "IdAgence": "a3", "IdTdb": "t9" }
      ]
    }
    """;
}
