/*
 * Part of the stand-in for the Dravotra server: its records, in memory, by collection, and what
 * the routes do with them. A name in a query or a filter matches a record's property ignoring case
 * and an "Id" before or after it (agenceId = IdAgence); empty values, names that no property has,
 * Page and PageSize don't filter.
 */
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Dravotra.Server.Stub;

public class RecordStore
{
    private readonly Dictionary<string, List<JsonObject>> _collections = new(StringComparer.OrdinalIgnoreCase);

    public RecordStore(string? dataFile)
    {
        if (dataFile is not null)
            _collections = new(JsonSerializer.Deserialize<Dictionary<string, List<JsonObject>>>(File.ReadAllText(dataFile))!, StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>The records that match the posted filter.</summary>
    public async Task<IResult> Read(HttpRequest request, string collection)
    {
        var filter = await ReadBody(request);
        return Results.Ok(Matching(collection, Criteria(filter)));
    }

    /// <summary>The page (from 1) of the records that match the posted filter, with their total.</summary>
    public async Task<IResult> Page(HttpRequest request, string collection)
    {
        var filter = await ReadBody(request);
        var found = Matching(collection, Criteria(filter));
        int page = int.TryParse(Text(filter, "Page"), out int p) ? p : 1;
        int pageSize = int.TryParse(Text(filter, "PageSize"), out int s) ? s : found.Count;
        return Results.Ok(new { Items = found.Skip((page - 1) * pageSize).Take(pageSize), TotalCount = found.Count });
    }

    /// <summary>The one record that the query names, by idKey and the other values.</summary>
    public IResult Get(HttpRequest request, string collection, string idKey) =>
        Named(request, collection, idKey).OneOrNotFound($"{collection} {request.Query[idKey]}");

    /// <summary>Stores the posted record by its key, a new one when empty, with the query values set on it.</summary>
    public async Task<IResult> Save(HttpRequest request, string collection, bool external = false)
    {
        var record = await ReadBody(request);
        foreach (var (name, value) in request.Query)
            Set(record, char.ToUpperInvariant(name[0]) + name[1..], value.ToString());
        if (external)
            record["External"] = true;
        string key = KeyName(collection);
        string id = Text(record, key) is { Length: > 0 } given ? given : Guid.NewGuid().ToString("N");
        Set(record, key, id);
        lock (_collections)
        {
            var records = Collection(collection);
            records.RemoveAll(r => Text(r, key) == id);
            records.Add(record);
        }
        return Results.Ok(id);
    }

    public IResult Delete(HttpRequest request, string collection, string idKey)
    {
        var found = Named(request, collection, idKey);
        lock (_collections)
            Collection(collection).RemoveAll(found.Contains);
        return found.OkOrNotFound($"{collection} {request.Query[idKey]}");
    }

    /// <summary>Sets Etat, from the query's etat, on the record that the query names.</summary>
    public IResult Toggle(HttpRequest request, string collection, string idKey)
    {
        var found = Named(request, collection, idKey);
        bool etat = bool.Parse(request.Query["etat"].ToString());
        lock (_collections)
            found.ForEach(r => Set(r, "Etat", etat));
        return found.OkOrNotFound($"{collection} {request.Query[idKey]}");
    }

    /// <summary>Sets the posted fields on the user whose Identifiant the body's UserIdentifiant gives.</summary>
    public async Task<IResult> UpdateUser(HttpRequest request)
    {
        var data = await ReadBody(request);
        string? identifiant = Text(data, "UserIdentifiant");
        string? identifiantName = PropertyName(data, "UserIdentifiant");
        var found = Matching("User", [("Identifiant", identifiant)]);
        lock (_collections)
        {
            foreach (var user in found)
                foreach (var (name, value) in data.Where(p => p.Key != identifiantName))
                    Set(user, name, value?.DeepClone());
        }
        return found.OkOrNotFound($"User {identifiant}");
    }

    /// <summary>A select list, Value = key and Text = Libelle, of the records that the query matches.</summary>
    public IResult Select(HttpRequest request, string collection)
    {
        string key = KeyName(collection);
        var found = Matching(collection, Criteria(request.Query));
        return Results.Ok(found.Select(r => new { Value = Text(r, key), Text = Text(r, "Libelle") }));
    }

    public List<JsonObject> Project(string collection, Func<JsonObject, bool> where, params string[] names) =>
        Project(collection, where, names.Select(n => (n, n)).ToArray());

    /// <summary>The records that match, each reduced to the fields named, as (to, from).</summary>
    public List<JsonObject> Project(string collection, Func<JsonObject, bool> where, params (string To, string From)[] fields)
    {
        lock (_collections)
            return Collection(collection).Where(where)
                .Select(r => new JsonObject(fields.Select(f => KeyValuePair.Create(f.To, Value(r, f.From)?.DeepClone()))))
                .ToList();
    }

    public int Count(string collection, Func<JsonObject, bool> where)
    {
        lock (_collections)
            return Collection(collection).Count(where);
    }

    /// <summary>The text of a record's field, matched by name; null when it has none.</summary>
    public static string? Text(JsonObject record, string name) => Text(Value(record, name));

    private static string? Text(JsonNode? node) => node switch
    {
        null => null,
        JsonValue value when value.GetValueKind() is JsonValueKind.True or JsonValueKind.False => value.GetValue<bool>() ? "true" : "false",
        _ => node.ToString(),
    };

    private static JsonNode? Value(JsonObject record, string name) =>
        PropertyName(record, name) is { } property ? record[property] : null;

    /// <summary>Sets a field under the record's own name for it, else under the name given.</summary>
    private static void Set(JsonObject record, string name, JsonNode? value) =>
        record[PropertyName(record, name) ?? name] = value;

    private static IEnumerable<(string Name, string? Value)> Criteria(JsonObject filter) =>
        filter.Select(p => (p.Key, Text(p.Value)));

    private static IEnumerable<(string Name, string? Value)> Criteria(IQueryCollection query) =>
        query.Select(q => (q.Key, (string?)q.Value.ToString()));

    private static string? PropertyName(JsonObject record, string name) =>
        record.Select(p => p.Key).FirstOrDefault(k => Normalize(k) == Normalize(name));

    private static string Normalize(string name)
    {
        name = name.ToLowerInvariant();
        if (name.Length > 2 && name.StartsWith("id"))
            return name[2..];
        return name.Length > 2 && name.EndsWith("id") ? name[..^2] : name;
    }

    private static string KeyName(string collection) => collection == "User" ? "Identifiant" : "Id";

    private List<JsonObject> Matching(string collection, IEnumerable<(string Name, string? Value)> criteria)
    {
        var used = criteria.Where(c => !string.IsNullOrEmpty(c.Value) && !c.Name.Equals("Page", StringComparison.OrdinalIgnoreCase) && !c.Name.Equals("PageSize", StringComparison.OrdinalIgnoreCase)).ToList();
        lock (_collections)
            return Collection(collection).Where(r => used.All(c =>
                PropertyName(r, c.Name) is not { } property || string.Equals(Text(r[property]), c.Value, StringComparison.OrdinalIgnoreCase))).ToList();
    }

    /// <summary>
    /// The records that the query matches, its idKey standing for the record's key; etat is the
    /// state a toggle sets, not a selector.
    /// </summary>
    private List<JsonObject> Named(HttpRequest request, string collection, string idKey) =>
        Matching(collection, Criteria(request.Query).Where(c => c.Name != "etat").Select(c => (c.Name == idKey ? KeyName(collection) : c.Name, c.Value)));

    private List<JsonObject> Collection(string collection)
    {
        if (!_collections.TryGetValue(collection, out var records))
            _collections[collection] = records = new List<JsonObject>();
        return records;
    }

    private static async Task<JsonObject> ReadBody(HttpRequest request) =>
        request.HasJsonContentType() ? await request.ReadFromJsonAsync<JsonObject>() ?? new JsonObject() : new JsonObject();
}

/// <summary>What a route answers for the records it found: 404 with a message when none.</summary>
public static class RecordResults
{
    public static IResult OneOrNotFound(this List<JsonObject> found, string what) =>
        found.Count > 0 ? Results.Ok(found[0]) : NotFound(what);

    public static IResult OkOrNotFound(this List<JsonObject> found, string what) =>
        found.Count > 0 ? Results.Ok() : NotFound(what);

    private static IResult NotFound(string what) => Results.NotFound($"{what} was not found.");
}
