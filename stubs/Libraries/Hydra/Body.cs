/*
 * Stand-in for Hydra's Hydra.Http.Body (the package is not served): a request body, and the JSON
 * one that the services send, written with System.Text.Json's web defaults.
 */
using System.Net.Http.Json;

namespace Hydra.Http.Body;

public interface IBody
{
    HttpContent ToContent();
}

public class JsonBody : IBody
{
    public object? Data { get; set; }

    public HttpContent ToContent() => JsonContent.Create(Data);
}
