using Dravotra.Abstractions.Exceptions;

namespace Dravotra.Abstractions.Extents;

public static class HttpResponseMessageExtent
{
    public static Task<string> ReadContentAsString(this HttpResponseMessage response)
    {
        return response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// The response once sent; a status outside 2xx throws NotCode200Exception carrying the
    /// response text, so that a refusal is neither read as data nor taken for success.
    /// </summary>
    public static async Task<HttpResponseMessage> EnsureCode200(this Task<HttpResponseMessage> sending)
    {
        HttpResponseMessage response = await sending;
        if (!response.IsSuccessStatusCode)
            throw new NotCode200Exception(await response.ReadContentAsString());
        return response;
    }
}
