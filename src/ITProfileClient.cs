namespace Torvovex.SharedKernel.TProfile.Client;

/// <summary>
/// Marker for the clients of the TProfile API endpoints.
/// </summary>
public interface ITProfileClient
{
}
