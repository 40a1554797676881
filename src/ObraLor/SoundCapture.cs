using NAudio.Wave;
using uniffi.rb_client;

namespace ObraLor;

/// <summary>
/// This PC's sound as it plays (WASAPI loopback), handed to the host while the viewer listens.
/// </summary>
internal sealed class SoundCapture : IDisposable
{
    private readonly WasapiLoopbackCapture _capture = new();

    public SoundCapture(Host host)
    {
        var format = _capture.WaveFormat;
        _capture.DataAvailable += (_, e) =>
        {
            // The shared mix format is 32-bit float; 16-bit PCM is scaled to it.
            var samples = new float[e.BytesRecorded / (format.BitsPerSample / 8)];
            if (format.BitsPerSample == 32) Buffer.BlockCopy(e.Buffer, 0, samples, 0, samples.Length * 4);
            else for (var i = 0; i < samples.Length; i++) samples[i] = BitConverter.ToInt16(e.Buffer, i * 2) / 32768f;
            host.PushAudio(samples, (uint)format.SampleRate, (uint)format.Channels);
        };
        _capture.RecordingStopped += (_, e) => { if (e.Exception is { } x) Log.Write("sound stopped: " + x.Message); };
        _capture.StartRecording();
        Log.Write($"sound: {format.SampleRate} Hz, {format.Channels} channels, {format.BitsPerSample} bits");
    }

    public void Dispose() => _capture.Dispose();
}
