namespace ObraLor;

/// <summary>Reachability of this machine's host.</summary>
public enum HostStatus
{
    Starting,
    Online,
    Offline,
    /// <summary>Someone is controlling us.</summary>
    Sharing,
}

/// <summary>What the host process reports back to the UI layer.</summary>
internal interface IHostFrontend
{
    void Changed();
    void Incoming(string sessionId, string label);
    void IncomingClosed();
    void SharingStarted();
    void SharingStopped();

    /// <summary>The controller's clipboard.</summary>
    void RemoteClipboard(string text);

    /// <summary>Where received files go. Null means not allowed.</summary>
    string? IncomingFilesFolder();

    /// <summary>The controller sent us files.</summary>
    void FilesReceived(string folder, string[] names, string from);

    /// <summary>Where downloads may read from. Null means not allowed.</summary>
    string? SharedFilesRoot();

    /// <summary>Files finished downloading.</summary>
    void FilesDownloaded(string[] names, string by);

    /// <summary>Whether we send audio.</summary>
    bool AudioAllowed();
}
