namespace ObraLor;

internal static class Extensions
{
    /// <summary>Whether the source was cancelled.</summary>
    public static bool IsCancelled(this CancellationTokenSource cts) => cts.IsCancellationRequested;
}
