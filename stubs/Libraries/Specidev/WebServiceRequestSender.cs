/*
 * Stand-in for Com.Specidev.Lib.WebUtils.WebServiceRequestSender (the package is not served),
 * built on the Hydra stand-in beside it: one request with its parameters in the query string, sent
 * through a new HttpClient; a status outside 2xx throws, an empty answer gives default.
 */
using System.Text.Json;
using Hydra.Http;
using Hydra.Http.Body;
using Hydra.Http.Extents;

namespace Com.Specidev.Lib.WebUtils;

public class WebServiceRequestSender<T>
{
    private readonly RequestBuilder _builder;

    public Dictionary<string, string?> Headers { get; } = new();

    public WebServiceRequestSender(string url, HttpMethod method, Dictionary<string, object>? parameters)
    {
        _builder = RequestBuilder.Create().SetUrl(new System.Uri(url)).SetMethod(method)
            .SetUrlParameters(parameters ?? new Dictionary<string, object>());
    }

    public Task<T> SendRequest() => Send();

    public Task<T> SendRequestWithJsonBody(object body)
    {
        _builder.SetBody(new JsonBody { Data = body });
        return Send();
    }

    private async Task<T> Send()
    {
        using var httpClient = new HttpClient();
        var response = await httpClient.SendAsync(_builder.SetHeaders(Headers).Build());
        response.EnsureSuccessStatusCode();
        string text = await response.Content.ReadAsStringAsync();
        return text.Length == 0 ? default! : JsonSerializer.Deserialize<T>(text, JsonSerializerOptions.Web)!;
    }
}
