using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace uniffi.rb_client {
internal interface CallStatusErrorHandler<E> where E: Exception
{
    E Lift(RustBuffer error_buf);
}

[StructLayout(LayoutKind.Sequential)]
internal struct ForeignBytes {
    public int length;
    public IntPtr data;
}

internal interface HostDelegate {
    
    void OnRegistered(string remoteId);
    
    void OnIncoming(string sessionId, string userId, bool unattended);
    
    void OnViewerConnected(string sessionId, bool direct, string securityCode, VideoCodec[] codecs);
    
    void OnViewerDisconnected(string sessionId, string reason);
    
    void OnKeyframeRequested();
    
    void OnError(string message);
    
    void OnDisconnected(string reason);
    
    void OnInput(InputEvent @event);
    
    void OnClipboard(string text);
    
    void OnSelectDisplay(uint displayId);
    
    bool CanChangeResolution();
    
    void OnSetResolution(uint width, uint height);
    
    string IncomingFilesFolder();
    
    void OnFilesReceived(string folder, string[] names);
    
    string SharedFilesRoot();
    
    void OnFilesDownloaded(string[] names);
    
    bool AudioAllowed();
    
    void OnAudioSending(bool sending);
}

internal interface IHost {
    
    void Accept(string sessionId);
    
    void DisconnectViewer(string reason);
    
    bool HasViewer();
    
    void PushAudio(float[] samples, uint sampleRate, uint channels);
    
    void Reject(string sessionId, string reason);
    
    void SendClipboard(string text);
    
    bool SendFrame(VideoFrame frame);
    
    void SetControlAllowed(bool allowed);
    
    void SetDisplays(DisplayInfo[] displays, uint current);
    
    void SetResolutions(Resolution[] sizes);
    
    void Start(ServerInfo server, string deviceToken, byte[] identitySecret, byte[][] apiKeys, string issuer);
    
    void Stop();
    
}

internal interface IInputInjector {
    
    void Inject(InputEvent @event);
    
    void SetDisplay(uint displayId);
    
}

internal interface IScreenStreamer {
    
    bool IsHardware();
    
    string LastError();
    
    void RequestKeyframe();
    
    void SetBitrate(uint bitrate);
    
    void Start(Host host, uint displayId, uint fps, uint bitrate);
    
    void Stop();
    
}

internal interface IVideoRenderer {
    
    void Attach(ulong panel, uint width, uint height);
    
    bool Render(VideoFrame frame);
    
    void Resize(uint width, uint height);
    
}

internal interface IViewer {
    
    uint AudioPacketsReceived();
    
    uint Browse(string path);
    
    string BrowseRootName();
    
    bool CanBrowse();
    
    bool CanPlayAudio();
    
    bool CanSetResolution();
    
    void CancelDownload();
    
    void CancelFiles();
    
    void Close();
    
    void Connect(ServerInfo server, string sessionToken, byte[] hostKey);
    
    bool ConnectionLost();
    
    void Download(string[] paths, string folder);
    
    byte[] NewSessionKey();
    
    Resolution[] RemoteResolutions();
    
    void RequestKeyframe();
    
    void SelectDisplay(uint displayId);
    
    void SendClipboard(string text);
    
    void SendFiles(string[] paths);
    
    void SendInput(InputEvent @event);
    
    void SetAudio(bool on);
    
    void SetForceRelay(bool force);
    
    void SetResolution(uint width, uint height);
    
    void SetSupportedCodecs(VideoCodec[] codecs);
    
}

internal enum MouseButton {
    
    Left,
    Right,
    Middle
}

internal enum VideoCodec {
    
    Hevc,
    H264
}

internal interface ViewerDelegate {
    
    void OnStatus(string status);
    
    void OnConnected(bool direct, string securityCode);
    
    void OnFrame(VideoFrame frame);
    
    void OnRtt(double milliseconds);
    
    void OnClosed(string reason);
    
    void OnDisplays(DisplayInfo[] displays, uint current);
    
    void OnControlAllowed(bool allowed);
    
    void OnClipboard(string text);
    
    void OnFilesProgress(string name, uint index, uint count, ulong sent, ulong total);
    
    void OnFilesFinished(uint sent, uint count, string error);
    
    void OnDirListing(uint req, string path, RemoteEntry[] entries, string error);
    
    void OnDownloadProgress(string name, uint index, uint count, ulong received, ulong total);
    
    void OnDownloadFinished(uint received, uint count, string folder, string error);
    
    void OnAudio(bool on, string error);
}
}
