/*
 * Stand-in for Hydra's Hydra.Http.RequestBuilder (the package is not served): one mutable builder
 * for an HttpRequestMessage. URL parameters go in the query string, escaped, null as empty.
 */
using System.Globalization;
using Hydra.Http.Body;

namespace Hydra.Http;

public class RequestBuilder
{
    private System.Uri? _url;
    private HttpMethod _method = HttpMethod.Get;
    private IBody? _body;
    private readonly Dictionary<string, string?> _headers = new();
    private readonly Dictionary<string, object?> _urlParameters = new();

    public static RequestBuilder Create() => new();

    public RequestBuilder SetUrl(System.Uri url)
    {
        _url = url;
        return this;
    }

    public RequestBuilder SetMethod(HttpMethod method)
    {
        _method = method;
        return this;
    }

    public RequestBuilder SetBody(IBody body)
    {
        _body = body;
        return this;
    }

    public RequestBuilder SetHeaders(IEnumerable<KeyValuePair<string, string?>> headers)
    {
        foreach (var header in headers)
            _headers[header.Key] = header.Value;
        return this;
    }

    /// <summary>Replaces the URL parameters with these.</summary>
    public RequestBuilder SetUrlParameters<TValue>(IDictionary<string, TValue> parameters)
    {
        _urlParameters.Clear();
        return AddUrlParameters(parameters);
    }

    public RequestBuilder AddUrlParameters<TValue>(IDictionary<string, TValue> parameters)
    {
        foreach (var parameter in parameters)
            AddUrlParameters(parameter.Key, parameter.Value);
        return this;
    }

    public RequestBuilder AddUrlParameters(string key, object? value)
    {
        _urlParameters[key] = value;
        return this;
    }

    public Task<HttpRequestMessage> Build()
    {
        if (_url is null)
            throw new InvalidOperationException("No URL was set.");

        string query = string.Join("&", _urlParameters.Select(p =>
            $"{System.Uri.EscapeDataString(p.Key)}={System.Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture) ?? "")}"));
        var request = new HttpRequestMessage(_method, query.Length == 0 ? _url : new System.Uri($"{_url}?{query}"))
        {
            Content = _body?.ToContent()
        };
        foreach (var header in _headers)
            request.Headers.TryAddWithoutValidation(header.Key, header.Value);
        return Task.FromResult(request);
    }
}
