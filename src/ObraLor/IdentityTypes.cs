/*
 * Immutable positional records grouping device, secret, session and token values, compared by
 * value rather than reference.
 */
namespace ObraLor;

public sealed record Registration(CreatedDevice Device, string Secret);

public sealed record SessionInfo(string Id);

public sealed record WakeGrant(string Token, int Helpers);

/// <summary>
/// HeartbeatInterval and Mode are nullable, so a grant may leave them unset.
/// </summary>
public sealed record SessionGrant(SessionInfo Session, string Token, string HostKey, int? HeartbeatInterval, string? Mode);

public sealed record DeviceIdentity(string DeviceId, string Secret, string RemoteId);
