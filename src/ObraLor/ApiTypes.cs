/*
 * Declares the exception used for API and service failures and immutable records that
 * System.Text.Json maps to the API's camelCase JSON fields.
 */
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ObraLor;

/// <summary>
/// Status holds a numeric status and Code a short error code; failures raised without a server
/// response, as in AgentClient, use status 0.
/// </summary>
public sealed class ApiException(int status, string code, string message) : Exception(message)
{
    public int Status { get; } = status;
    public string Code { get; } = code;
}

// API wire records

public sealed record User(
    [property: JsonPropertyName("name")] string Name,
    [property: JsonPropertyName("email")] string Email);

/// <summary>A remote device.</summary>
public sealed record Device(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("remoteId")] string RemoteId,
    [property: JsonPropertyName("name")] string Name,
    [property: JsonPropertyName("platform")] string Platform,
    [property: JsonPropertyName("unattended")] bool? Unattended,
    [property: JsonPropertyName("online")] bool? Online,
    [property: JsonPropertyName("lastSeenAt")] string LastSeenAt,
    [property: JsonPropertyName("canWake")] bool CanWake = false);

/// <summary>
/// Port is a ushort, so JSON values outside 0 to 65535 fail deserialization.
/// </summary>
public sealed record Relay(
    [property: JsonPropertyName("host")] string Host,
    [property: JsonPropertyName("port")] ushort Port,
    [property: JsonPropertyName("certSha256")] string CertSha256);

public sealed record DeviceToken(
    [property: JsonPropertyName("token")] string Token,
    [property: JsonPropertyName("remoteId")] string RemoteId,
    [property: JsonPropertyName("organizationId")] string OrganizationId);

/// <summary>
/// Only id, remoteId and name are mapped; other JSON fields are ignored by default.
/// </summary>
public sealed record CreatedDevice(
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("remoteId")] string RemoteId,
    [property: JsonPropertyName("name")] string Name);
