// Written by hand in the style of uniffi-bindgen-cs (contract 29): the runtime half of the
// rb_client bindings that the other files of this folder build on.

#pragma warning disable 8625
namespace uniffi.rb_client {
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

[StructLayout(LayoutKind.Sequential)]
internal struct RustBuffer {
    public ulong capacity;
    public ulong len;
    public IntPtr data;

    public static RustBuffer Alloc(int size) {
        return _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            var buffer = _UniFFILib.ffi_rb_client_rustbuffer_alloc(Convert.ToUInt64(size), ref status);
            if (buffer.data == IntPtr.Zero) {
                throw new AllocationException($"RustBuffer.Alloc() returned null data pointer (size={size})");
            }
            return buffer;
        });
    }

    public static unsafe RustBuffer FromBytes(byte[] bytes) {
        fixed (byte* data = bytes) {
            var foreign = new ForeignBytes { length = bytes.Length, data = new IntPtr(data) };
            return _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) =>
                _UniFFILib.ffi_rb_client_rustbuffer_from_bytes(foreign, ref status));
        }
    }

    public static void Free(RustBuffer buffer) {
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            _UniFFILib.ffi_rb_client_rustbuffer_free(buffer, ref status);
        });
    }

    public unsafe BigEndianStream AsStream() {
        return new BigEndianStream(new UnmanagedMemoryStream((byte*)data.ToPointer(), Convert.ToInt64(len)));
    }

    public unsafe BigEndianStream AsWriteableStream() {
        return new BigEndianStream(new UnmanagedMemoryStream((byte*)data.ToPointer(), 0, Convert.ToInt64(capacity), FileAccess.Write));
    }
}

[StructLayout(LayoutKind.Sequential)]
internal struct UniffiRustCallStatus {
    public sbyte code;
    public RustBuffer error_buf;

    public bool IsSuccess() => code == 0;
    public bool IsError() => code == 1;
    public bool IsPanic() => code == 2;
}

internal class UniffiException: Exception {
    public UniffiException(): base() {}
    public UniffiException(string message): base(message) {}
}

internal class InternalException: UniffiException {
    public InternalException(string message): base(message) {}
}

internal class AllocationException: UniffiException {
    public AllocationException(string message): base(message) {}
}

internal class UniffiContractVersionException: UniffiException {
    public UniffiContractVersionException(string message): base(message) {}
}

internal class UniffiContractChecksumException: UniffiException {
    public UniffiContractChecksumException(string message): base(message) {}
}

// Big endian streams are used to pass data through the FFI.
internal class BigEndianStream {
    readonly Stream stream;

    public BigEndianStream(Stream stream) {
        this.stream = stream;
    }

    public long Position { get => stream.Position; }

    public void WriteBytes(byte[] value) => stream.Write(value, 0, value.Length);
    public void WriteByte(byte value) => stream.WriteByte(value);
    public void WriteUShort(ushort value) { WriteByte((byte)(value >> 8)); WriteByte((byte)value); }
    public void WriteUInt(uint value) { WriteUShort((ushort)(value >> 16)); WriteUShort((ushort)value); }
    public void WriteULong(ulong value) { WriteUInt((uint)(value >> 32)); WriteUInt((uint)value); }
    public void WriteSByte(sbyte value) => WriteByte((byte)value);
    public void WriteInt(int value) => WriteUInt((uint)value);
    public void WriteLong(long value) => WriteULong((ulong)value);
    public void WriteFloat(float value) => WriteInt(BitConverter.SingleToInt32Bits(value));
    public void WriteDouble(double value) => WriteLong(BitConverter.DoubleToInt64Bits(value));

    public byte[] ReadBytes(int length) {
        var result = new byte[length];
        stream.ReadExactly(result, 0, length);
        return result;
    }

    public byte ReadByte() {
        var value = stream.ReadByte();
        if (value == -1) {
            throw new StreamUnderflowException();
        }
        return (byte)value;
    }

    public ushort ReadUShort() => (ushort)(ReadByte() << 8 | ReadByte());
    public uint ReadUInt() => (uint)ReadUShort() << 16 | ReadUShort();
    public ulong ReadULong() => (ulong)ReadUInt() << 32 | ReadUInt();
    public sbyte ReadSByte() => (sbyte)ReadByte();
    public int ReadInt() => (int)ReadUInt();
    public long ReadLong() => (long)ReadULong();
    public float ReadFloat() => BitConverter.Int32BitsToSingle(ReadInt());
    public double ReadDouble() => BitConverter.Int64BitsToDouble(ReadLong());
}

internal class StreamUnderflowException: Exception {
    public StreamUnderflowException() {}
}

internal abstract class FfiConverter<CsType, FfiType> {
    // Convert an FFI type to a C# type
    public abstract CsType Lift(FfiType value);

    // Convert C# type to an FFI type
    public abstract FfiType Lower(CsType value);

    // Read a C# type from a `ByteBuffer`
    public abstract CsType Read(BigEndianStream stream);

    // Calculate bytes to allocate when creating a `RustBuffer`
    public abstract int AllocationSize(CsType value);

    // Write a C# type to a `ByteBuffer`
    public abstract void Write(CsType value, BigEndianStream stream);

    // Lower a value into a `RustBuffer`
    public RustBuffer LowerIntoRustBuffer(CsType value) {
        var rbuf = RustBuffer.Alloc(AllocationSize(value));
        try {
            var stream = rbuf.AsWriteableStream();
            Write(value, stream);
            rbuf.len = Convert.ToUInt64(stream.Position);
            return rbuf;
        } catch {
            RustBuffer.Free(rbuf);
            throw;
        }
    }

    // Lift a value from a `RustBuffer`, freeing it afterwards
    protected CsType LiftFromRustBuffer(RustBuffer rbuf) {
        var stream = rbuf.AsStream();
        try {
            var item = Read(stream);
            if (stream.Position < Convert.ToInt64(rbuf.len)) {
                throw new InternalException("junk remaining in buffer after lifting");
            }
            return item;
        } finally {
            RustBuffer.Free(rbuf);
        }
    }
}

// FfiConverter for a type that passes through the FFI as a `RustBuffer`
internal abstract class FfiConverterRustBuffer<CsType>: FfiConverter<CsType, RustBuffer> {
    public override CsType Lift(RustBuffer value) {
        return LiftFromRustBuffer(value);
    }
    public override RustBuffer Lower(CsType value) {
        return LowerIntoRustBuffer(value);
    }
}

internal static class FfiConverterExtensions {
    public static void ForEach<T>(this T[] items, Action<T> action) {
        foreach (var item in items) {
            action(item);
        }
    }
}

// Error handling for calls that declare no error: any error is unexpected.
class NullCallStatusErrorHandler: CallStatusErrorHandler<UniffiException> {
    public static NullCallStatusErrorHandler INSTANCE = new NullCallStatusErrorHandler();

    public UniffiException Lift(RustBuffer error_buf) {
        RustBuffer.Free(error_buf);
        return new InternalException("library has returned an error not declared in UNIFFI interface file");
    }
}

// Helpers for calling Rust
internal static class _UniffiHelpers {
    public delegate void RustCallAction(ref UniffiRustCallStatus status);
    public delegate U RustCallFunc<out U>(ref UniffiRustCallStatus status);

    // Call a rust function that returns a Result<>. Pass in the Error class companion that corresponds to the Err
    public static U RustCallWithError<U, E>(CallStatusErrorHandler<E> errorHandler, RustCallFunc<U> callback)
        where E: UniffiException
    {
        var status = new UniffiRustCallStatus();
        var return_value = callback(ref status);
        if (status.IsSuccess()) {
            return return_value;
        } else if (status.IsError()) {
            throw errorHandler.Lift(status.error_buf);
        } else if (status.IsPanic()) {
            // when the rust code sees a panic, it tries to construct a rustbuffer
            // with the message. but if that code panics, then it just sends back
            // an empty buffer.
            if (status.error_buf.len > 0) {
                throw new InternalException(FfiConverterString.INSTANCE.Lift(status.error_buf));
            } else {
                throw new InternalException("Rust panic");
            }
        } else {
            throw new InternalException($"Unknown rust call status: {status.code}");
        }
    }

    // Call a rust function that returns a Result<>. Pass in the Error class companion that corresponds to the Err
    public static void RustCallWithError<E>(CallStatusErrorHandler<E> errorHandler, RustCallAction callback)
        where E: UniffiException
    {
        _UniffiHelpers.RustCallWithError(errorHandler, (ref UniffiRustCallStatus status) => {
            callback(ref status);
            return 0;
        });
    }

    // Call a rust function that returns a plain value
    public static U RustCall<U>(RustCallFunc<U> callback) {
        return _UniffiHelpers.RustCallWithError(NullCallStatusErrorHandler.INSTANCE, callback);
    }

    // Call a rust function that returns a plain value
    public static void RustCall(RustCallAction callback) {
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            callback(ref status);
            return 0;
        });
    }
}

class FfiConverterUInt8: FfiConverter<byte, byte> {
    public static FfiConverterUInt8 INSTANCE = new FfiConverterUInt8();

    public override byte Lift(byte value) => value;
    public override byte Read(BigEndianStream stream) => stream.ReadByte();
    public override byte Lower(byte value) => value;
    public override int AllocationSize(byte value) => 1;
    public override void Write(byte value, BigEndianStream stream) => stream.WriteByte(value);
}

class FfiConverterUInt16: FfiConverter<ushort, ushort> {
    public static FfiConverterUInt16 INSTANCE = new FfiConverterUInt16();

    public override ushort Lift(ushort value) => value;
    public override ushort Read(BigEndianStream stream) => stream.ReadUShort();
    public override ushort Lower(ushort value) => value;
    public override int AllocationSize(ushort value) => 2;
    public override void Write(ushort value, BigEndianStream stream) => stream.WriteUShort(value);
}

class FfiConverterUInt32: FfiConverter<uint, uint> {
    public static FfiConverterUInt32 INSTANCE = new FfiConverterUInt32();

    public override uint Lift(uint value) => value;
    public override uint Read(BigEndianStream stream) => stream.ReadUInt();
    public override uint Lower(uint value) => value;
    public override int AllocationSize(uint value) => 4;
    public override void Write(uint value, BigEndianStream stream) => stream.WriteUInt(value);
}

class FfiConverterUInt64: FfiConverter<ulong, ulong> {
    public static FfiConverterUInt64 INSTANCE = new FfiConverterUInt64();

    public override ulong Lift(ulong value) => value;
    public override ulong Read(BigEndianStream stream) => stream.ReadULong();
    public override ulong Lower(ulong value) => value;
    public override int AllocationSize(ulong value) => 8;
    public override void Write(ulong value, BigEndianStream stream) => stream.WriteULong(value);
}

class FfiConverterFloat: FfiConverter<float, float> {
    public static FfiConverterFloat INSTANCE = new FfiConverterFloat();

    public override float Lift(float value) => value;
    public override float Read(BigEndianStream stream) => stream.ReadFloat();
    public override float Lower(float value) => value;
    public override int AllocationSize(float value) => 4;
    public override void Write(float value, BigEndianStream stream) => stream.WriteFloat(value);
}

class FfiConverterDouble: FfiConverter<double, double> {
    public static FfiConverterDouble INSTANCE = new FfiConverterDouble();

    public override double Lift(double value) => value;
    public override double Read(BigEndianStream stream) => stream.ReadDouble();
    public override double Lower(double value) => value;
    public override int AllocationSize(double value) => 8;
    public override void Write(double value, BigEndianStream stream) => stream.WriteDouble(value);
}

class FfiConverterBoolean: FfiConverter<bool, sbyte> {
    public static FfiConverterBoolean INSTANCE = new FfiConverterBoolean();

    public override bool Lift(sbyte value) => value != 0;
    public override bool Read(BigEndianStream stream) => Lift(stream.ReadSByte());
    public override sbyte Lower(bool value) => value ? (sbyte)1 : (sbyte)0;
    public override int AllocationSize(bool value) => 1;
    public override void Write(bool value, BigEndianStream stream) => stream.WriteSByte(Lower(value));
}

class FfiConverterString: FfiConverter<string, RustBuffer> {
    public static FfiConverterString INSTANCE = new FfiConverterString();

    // Note: we don't inherit from FfiConverterRustBuffer, because we use a
    // special encoding when lowering/lifting.  We can use `RustBuffer.len` to
    // store our length and avoid writing it out to the buffer.
    public override string Lift(RustBuffer value) {
        try {
            var bytes = value.AsStream().ReadBytes(Convert.ToInt32(value.len));
            return Encoding.UTF8.GetString(bytes);
        } finally {
            RustBuffer.Free(value);
        }
    }

    public override string Read(BigEndianStream stream) {
        var length = stream.ReadInt();
        var bytes = stream.ReadBytes(length);
        return Encoding.UTF8.GetString(bytes);
    }

    public override RustBuffer Lower(string value) {
        return RustBuffer.FromBytes(Encoding.UTF8.GetBytes(value));
    }

    public override int AllocationSize(string value) {
        const int sizeForLength = 4;
        var sizeForString = Encoding.UTF8.GetByteCount(value);
        return sizeForLength + sizeForString;
    }

    public override void Write(string value, BigEndianStream stream) {
        var bytes = Encoding.UTF8.GetBytes(value);
        stream.WriteInt(bytes.Length);
        stream.WriteBytes(bytes);
    }
}

class FfiConverterByteArray: FfiConverterRustBuffer<byte[]> {
    public static FfiConverterByteArray INSTANCE = new FfiConverterByteArray();

    public override byte[] Read(BigEndianStream stream) {
        var length = stream.ReadInt();
        return stream.ReadBytes(length);
    }

    public override int AllocationSize(byte[] value) {
        return 4 + value.Length;
    }

    public override void Write(byte[] value, BigEndianStream stream) {
        stream.WriteInt(value.Length);
        stream.WriteBytes(value);
    }
}

internal class ConcurrentHandleMap<T> where T: notnull {
    Dictionary<ulong, T> map = new Dictionary<ulong, T>();

    Object lock_ = new Object();
    ulong currentHandle = 0;

    public ulong Insert(T obj) {
        lock (lock_) {
            currentHandle += 1;
            map[currentHandle] = obj;
            return currentHandle;
        }
    }

    public bool TryGet(ulong handle, out T result) {
        lock (lock_) {
            #pragma warning disable 8601 // Possible null reference assignment
            return map.TryGetValue(handle, out result);
            #pragma warning restore 8601
        }
    }

    public bool Remove(ulong handle) {
        lock (lock_) {
            return map.Remove(handle);
        }
    }
}

// The base of the objects that live on the Rust side: a pointer, cloned for each call
// (the call consumes its clone) and freed once the object is disposed.
internal abstract class FFIObject: IDisposable {
    protected IntPtr pointer;

    private int _wasDestroyed = 0;
    private long _callCounter = 1;

    protected FFIObject(IntPtr pointer) {
        this.pointer = pointer;
    }

    ~FFIObject() {
        Destroy();
    }

    protected abstract void FreeRustArcPtr();

    protected abstract IntPtr CloneRustArcPtr();

    public void Destroy() {
        // Only allow a single call to this method.
        if (Interlocked.CompareExchange(ref _wasDestroyed, 1, 0) == 0) {
            // This decrement always matches the initial count of 1 given at creation time.
            if (Interlocked.Decrement(ref _callCounter) == 0) {
                FreeRustArcPtr();
            }
        }
    }

    public void Dispose() {
        Destroy();
        GC.SuppressFinalize(this);
    }

    private void IncrementCallCounter() {
        // Check and increment the call counter, to keep the object alive.
        // This needs a compare-and-set retry loop in case of concurrent updates.
        long count;
        do {
            count = Interlocked.Read(ref _callCounter);
            if (count == 0L) throw new ObjectDisposedException(String.Format("'{0}' object has already been destroyed", this.GetType().Name));
            if (count == long.MaxValue) throw new OverflowException(String.Format("'{0}' call counter would overflow", this.GetType().Name));

        } while (Interlocked.CompareExchange(ref _callCounter, count + 1, count) != count);
    }

    private void DecrementCallCounter() {
        // This decrement always matches the increment we performed above.
        if (Interlocked.Decrement(ref _callCounter) == 0) {
            FreeRustArcPtr();
        }
    }

    internal void CallWithPointer(Action<IntPtr> action) {
        IncrementCallCounter();
        try {
            action(CloneRustArcPtr());
        }
        finally {
            DecrementCallCounter();
        }
    }

    internal T CallWithPointer<T>(Func<IntPtr, T> func) {
        IncrementCallCounter();
        try {
            return func(CloneRustArcPtr());
        }
        finally {
            DecrementCallCounter();
        }
    }

    internal IntPtr ClonePointer() => CallWithPointer(thisPtr => thisPtr);
}

internal class Host: FFIObject, IHost {
    public Host(IntPtr pointer) : base(pointer) {}

    public Host(HostDelegate @delegate) :
        this(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_constructor_host_new(FfiConverterTypeHostDelegate.INSTANCE.Lower(@delegate), ref _status))) {}

    protected override void FreeRustArcPtr() {
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            _UniFFILib.uniffi_rb_client_fn_free_host(this.pointer, ref status);
        });
    }

    protected override IntPtr CloneRustArcPtr() {
        return _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            return _UniFFILib.uniffi_rb_client_fn_clone_host(this.pointer, ref status);
        });
    }

    public void Accept(string sessionId) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_host_accept(thisPtr, FfiConverterString.INSTANCE.Lower(sessionId), ref _status)));
    }

    public void DisconnectViewer(string reason) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_host_disconnect_viewer(thisPtr, FfiConverterString.INSTANCE.Lower(reason), ref _status)));
    }

    public bool HasViewer() {
        return CallWithPointer(thisPtr => FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_host_has_viewer(thisPtr, ref _status))));
    }

    public void PushAudio(float[] samples, uint sampleRate, uint channels) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_host_push_audio(thisPtr, FfiConverterSequenceFloat.INSTANCE.Lower(samples), FfiConverterUInt32.INSTANCE.Lower(sampleRate), FfiConverterUInt32.INSTANCE.Lower(channels), ref _status)));
    }

    public void Reject(string sessionId, string reason) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_host_reject(thisPtr, FfiConverterString.INSTANCE.Lower(sessionId), FfiConverterString.INSTANCE.Lower(reason), ref _status)));
    }

    public void SendClipboard(string text) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_host_send_clipboard(thisPtr, FfiConverterString.INSTANCE.Lower(text), ref _status)));
    }

    public bool SendFrame(VideoFrame frame) {
        return CallWithPointer(thisPtr => FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_host_send_frame(thisPtr, FfiConverterTypeVideoFrame.INSTANCE.Lower(frame), ref _status))));
    }

    public void SetControlAllowed(bool allowed) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_host_set_control_allowed(thisPtr, FfiConverterBoolean.INSTANCE.Lower(allowed), ref _status)));
    }

    public void SetDisplays(DisplayInfo[] displays, uint current) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_host_set_displays(thisPtr, FfiConverterSequenceTypeDisplayInfo.INSTANCE.Lower(displays), FfiConverterUInt32.INSTANCE.Lower(current), ref _status)));
    }

    public void SetResolutions(Resolution[] sizes) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_host_set_resolutions(thisPtr, FfiConverterSequenceTypeResolution.INSTANCE.Lower(sizes), ref _status)));
    }

    public void Start(ServerInfo server, string deviceToken, byte[] identitySecret, byte[][] apiKeys, string issuer) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCallWithError(FfiConverterTypeCoreError.INSTANCE, (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_host_start(thisPtr, FfiConverterTypeServerInfo.INSTANCE.Lower(server), FfiConverterString.INSTANCE.Lower(deviceToken), FfiConverterByteArray.INSTANCE.Lower(identitySecret), FfiConverterSequenceByteArray.INSTANCE.Lower(apiKeys), FfiConverterString.INSTANCE.Lower(issuer), ref _status)));
    }

    public void Stop() {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_host_stop(thisPtr, ref _status)));
    }

}

internal class InputInjector: FFIObject, IInputInjector {
    public InputInjector(IntPtr pointer) : base(pointer) {}

    public InputInjector(uint displayId) :
        this(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_constructor_inputinjector_new(FfiConverterUInt32.INSTANCE.Lower(displayId), ref _status))) {}

    protected override void FreeRustArcPtr() {
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            _UniFFILib.uniffi_rb_client_fn_free_inputinjector(this.pointer, ref status);
        });
    }

    protected override IntPtr CloneRustArcPtr() {
        return _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            return _UniFFILib.uniffi_rb_client_fn_clone_inputinjector(this.pointer, ref status);
        });
    }

    public void Inject(InputEvent @event) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_inputinjector_inject(thisPtr, FfiConverterTypeInputEvent.INSTANCE.Lower(@event), ref _status)));
    }

    public void SetDisplay(uint displayId) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_inputinjector_set_display(thisPtr, FfiConverterUInt32.INSTANCE.Lower(displayId), ref _status)));
    }

}

internal class ScreenStreamer: FFIObject, IScreenStreamer {
    public ScreenStreamer(IntPtr pointer) : base(pointer) {}

    public ScreenStreamer() :
        this(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_constructor_screenstreamer_new(ref _status))) {}

    protected override void FreeRustArcPtr() {
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            _UniFFILib.uniffi_rb_client_fn_free_screenstreamer(this.pointer, ref status);
        });
    }

    protected override IntPtr CloneRustArcPtr() {
        return _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            return _UniFFILib.uniffi_rb_client_fn_clone_screenstreamer(this.pointer, ref status);
        });
    }

    public bool IsHardware() {
        return CallWithPointer(thisPtr => FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_screenstreamer_is_hardware(thisPtr, ref _status))));
    }

    public string LastError() {
        return CallWithPointer(thisPtr => FfiConverterString.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_screenstreamer_last_error(thisPtr, ref _status))));
    }

    public void RequestKeyframe() {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_screenstreamer_request_keyframe(thisPtr, ref _status)));
    }

    public void SetBitrate(uint bitrate) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_screenstreamer_set_bitrate(thisPtr, FfiConverterUInt32.INSTANCE.Lower(bitrate), ref _status)));
    }

    public void Start(Host host, uint displayId, uint fps, uint bitrate) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_screenstreamer_start(thisPtr, FfiConverterTypeHost.INSTANCE.Lower(host), FfiConverterUInt32.INSTANCE.Lower(displayId), FfiConverterUInt32.INSTANCE.Lower(fps), FfiConverterUInt32.INSTANCE.Lower(bitrate), ref _status)));
    }

    public void Stop() {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_screenstreamer_stop(thisPtr, ref _status)));
    }

}

internal class VideoRenderer: FFIObject, IVideoRenderer {
    public VideoRenderer(IntPtr pointer) : base(pointer) {}

    public VideoRenderer() :
        this(
            _UniffiHelpers.RustCallWithError(FfiConverterTypeCoreError.INSTANCE, (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_constructor_videorenderer_new(ref _status))) {}

    protected override void FreeRustArcPtr() {
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            _UniFFILib.uniffi_rb_client_fn_free_videorenderer(this.pointer, ref status);
        });
    }

    protected override IntPtr CloneRustArcPtr() {
        return _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            return _UniFFILib.uniffi_rb_client_fn_clone_videorenderer(this.pointer, ref status);
        });
    }

    public void Attach(ulong panel, uint width, uint height) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCallWithError(FfiConverterTypeCoreError.INSTANCE, (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_videorenderer_attach(thisPtr, FfiConverterUInt64.INSTANCE.Lower(panel), FfiConverterUInt32.INSTANCE.Lower(width), FfiConverterUInt32.INSTANCE.Lower(height), ref _status)));
    }

    public bool Render(VideoFrame frame) {
        return CallWithPointer(thisPtr => FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_videorenderer_render(thisPtr, FfiConverterTypeVideoFrame.INSTANCE.Lower(frame), ref _status))));
    }

    public void Resize(uint width, uint height) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_videorenderer_resize(thisPtr, FfiConverterUInt32.INSTANCE.Lower(width), FfiConverterUInt32.INSTANCE.Lower(height), ref _status)));
    }

}

internal class Viewer: FFIObject, IViewer {
    public Viewer(IntPtr pointer) : base(pointer) {}

    public Viewer(ViewerDelegate @delegate) :
        this(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_constructor_viewer_new(FfiConverterTypeViewerDelegate.INSTANCE.Lower(@delegate), ref _status))) {}

    protected override void FreeRustArcPtr() {
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            _UniFFILib.uniffi_rb_client_fn_free_viewer(this.pointer, ref status);
        });
    }

    protected override IntPtr CloneRustArcPtr() {
        return _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            return _UniFFILib.uniffi_rb_client_fn_clone_viewer(this.pointer, ref status);
        });
    }

    public uint AudioPacketsReceived() {
        return CallWithPointer(thisPtr => FfiConverterUInt32.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_audio_packets_received(thisPtr, ref _status))));
    }

    public uint Browse(string path) {
        return CallWithPointer(thisPtr => FfiConverterUInt32.INSTANCE.Lift(
            _UniffiHelpers.RustCallWithError(FfiConverterTypeCoreError.INSTANCE, (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_browse(thisPtr, FfiConverterString.INSTANCE.Lower(path), ref _status))));
    }

    public string BrowseRootName() {
        return CallWithPointer(thisPtr => FfiConverterString.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_browse_root_name(thisPtr, ref _status))));
    }

    public bool CanBrowse() {
        return CallWithPointer(thisPtr => FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_can_browse(thisPtr, ref _status))));
    }

    public bool CanPlayAudio() {
        return CallWithPointer(thisPtr => FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_can_play_audio(thisPtr, ref _status))));
    }

    public bool CanSetResolution() {
        return CallWithPointer(thisPtr => FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_can_set_resolution(thisPtr, ref _status))));
    }

    public void CancelDownload() {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_cancel_download(thisPtr, ref _status)));
    }

    public void CancelFiles() {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_cancel_files(thisPtr, ref _status)));
    }

    public void Close() {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_close(thisPtr, ref _status)));
    }

    public void Connect(ServerInfo server, string sessionToken, byte[] hostKey) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCallWithError(FfiConverterTypeCoreError.INSTANCE, (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_connect(thisPtr, FfiConverterTypeServerInfo.INSTANCE.Lower(server), FfiConverterString.INSTANCE.Lower(sessionToken), FfiConverterByteArray.INSTANCE.Lower(hostKey), ref _status)));
    }

    public bool ConnectionLost() {
        return CallWithPointer(thisPtr => FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_connection_lost(thisPtr, ref _status))));
    }

    public void Download(string[] paths, string folder) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCallWithError(FfiConverterTypeCoreError.INSTANCE, (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_download(thisPtr, FfiConverterSequenceString.INSTANCE.Lower(paths), FfiConverterString.INSTANCE.Lower(folder), ref _status)));
    }

    public byte[] NewSessionKey() {
        return CallWithPointer(thisPtr => FfiConverterByteArray.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_new_session_key(thisPtr, ref _status))));
    }

    public Resolution[] RemoteResolutions() {
        return CallWithPointer(thisPtr => FfiConverterSequenceTypeResolution.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_remote_resolutions(thisPtr, ref _status))));
    }

    public void RequestKeyframe() {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_request_keyframe(thisPtr, ref _status)));
    }

    public void SelectDisplay(uint displayId) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_select_display(thisPtr, FfiConverterUInt32.INSTANCE.Lower(displayId), ref _status)));
    }

    public void SendClipboard(string text) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_send_clipboard(thisPtr, FfiConverterString.INSTANCE.Lower(text), ref _status)));
    }

    public void SendFiles(string[] paths) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCallWithError(FfiConverterTypeCoreError.INSTANCE, (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_send_files(thisPtr, FfiConverterSequenceString.INSTANCE.Lower(paths), ref _status)));
    }

    public void SendInput(InputEvent @event) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_send_input(thisPtr, FfiConverterTypeInputEvent.INSTANCE.Lower(@event), ref _status)));
    }

    public void SetAudio(bool on) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_set_audio(thisPtr, FfiConverterBoolean.INSTANCE.Lower(on), ref _status)));
    }

    public void SetForceRelay(bool force) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_set_force_relay(thisPtr, FfiConverterBoolean.INSTANCE.Lower(force), ref _status)));
    }

    public void SetResolution(uint width, uint height) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_set_resolution(thisPtr, FfiConverterUInt32.INSTANCE.Lower(width), FfiConverterUInt32.INSTANCE.Lower(height), ref _status)));
    }

    public void SetSupportedCodecs(VideoCodec[] codecs) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewer_set_supported_codecs(thisPtr, FfiConverterSequenceTypeVideoCodec.INSTANCE.Lower(codecs), ref _status)));
    }

}

class FfiConverterTypeHost: FfiConverter<Host, IntPtr> {
    public static FfiConverterTypeHost INSTANCE = new FfiConverterTypeHost();

    public override IntPtr Lower(Host value) {
        return value.ClonePointer();
    }

    public override Host Lift(IntPtr value) {
        return new Host(value);
    }

    public override Host Read(BigEndianStream stream) {
        return Lift(new IntPtr(stream.ReadLong()));
    }

    public override int AllocationSize(Host value) {
        return 8;
    }

    public override void Write(Host value, BigEndianStream stream) {
        stream.WriteLong(Lower(value).ToInt64());
    }
}
internal class UniffiCallbackInterfaceHostDelegate {
    static private void OnRegistered(ulong uniffiHandle, RustBuffer remoteId, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnRegistered(
            FfiConverterString.INSTANCE.Lift(remoteId)
        );
    }

    static private void OnIncoming(ulong uniffiHandle, RustBuffer sessionId, RustBuffer userId, sbyte unattended, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnIncoming(
            FfiConverterString.INSTANCE.Lift(sessionId), FfiConverterString.INSTANCE.Lift(userId), FfiConverterBoolean.INSTANCE.Lift(unattended)
        );
    }

    static private void OnViewerConnected(ulong uniffiHandle, RustBuffer sessionId, sbyte direct, RustBuffer securityCode, RustBuffer codecs, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnViewerConnected(
            FfiConverterString.INSTANCE.Lift(sessionId), FfiConverterBoolean.INSTANCE.Lift(direct), FfiConverterString.INSTANCE.Lift(securityCode), FfiConverterSequenceTypeVideoCodec.INSTANCE.Lift(codecs)
        );
    }

    static private void OnViewerDisconnected(ulong uniffiHandle, RustBuffer sessionId, RustBuffer reason, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnViewerDisconnected(
            FfiConverterString.INSTANCE.Lift(sessionId), FfiConverterString.INSTANCE.Lift(reason)
        );
    }

    static private void OnKeyframeRequested(ulong uniffiHandle, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnKeyframeRequested();
    }

    static private void OnError(ulong uniffiHandle, RustBuffer message, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnError(
            FfiConverterString.INSTANCE.Lift(message)
        );
    }

    static private void OnDisconnected(ulong uniffiHandle, RustBuffer reason, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnDisconnected(
            FfiConverterString.INSTANCE.Lift(reason)
        );
    }

    static private void OnInput(ulong uniffiHandle, RustBuffer @event, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnInput(
            FfiConverterTypeInputEvent.INSTANCE.Lift(@event)
        );
    }

    static private void OnClipboard(ulong uniffiHandle, RustBuffer text, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnClipboard(
            FfiConverterString.INSTANCE.Lift(text)
        );
    }

    static private void OnSelectDisplay(ulong uniffiHandle, uint displayId, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnSelectDisplay(
            FfiConverterUInt32.INSTANCE.Lift(displayId)
        );
    }

    static private void CanChangeResolution(ulong uniffiHandle, ref sbyte uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        var result = uniffiObject.CanChangeResolution();
        uniffiOutReturn = FfiConverterBoolean.INSTANCE.Lower(result);
    }

    static private void OnSetResolution(ulong uniffiHandle, uint width, uint height, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnSetResolution(
            FfiConverterUInt32.INSTANCE.Lift(width), FfiConverterUInt32.INSTANCE.Lift(height)
        );
    }

    static private void IncomingFilesFolder(ulong uniffiHandle, ref RustBuffer uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        var result = uniffiObject.IncomingFilesFolder();
        uniffiOutReturn = FfiConverterString.INSTANCE.Lower(result);
    }

    static private void OnFilesReceived(ulong uniffiHandle, RustBuffer folder, RustBuffer names, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnFilesReceived(
            FfiConverterString.INSTANCE.Lift(folder), FfiConverterSequenceString.INSTANCE.Lift(names)
        );
    }

    static private void SharedFilesRoot(ulong uniffiHandle, ref RustBuffer uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        var result = uniffiObject.SharedFilesRoot();
        uniffiOutReturn = FfiConverterString.INSTANCE.Lower(result);
    }

    static private void OnFilesDownloaded(ulong uniffiHandle, RustBuffer names, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnFilesDownloaded(
            FfiConverterSequenceString.INSTANCE.Lift(names)
        );
    }

    static private void AudioAllowed(ulong uniffiHandle, ref sbyte uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        var result = uniffiObject.AudioAllowed();
        uniffiOutReturn = FfiConverterBoolean.INSTANCE.Lower(result);
    }

    static private void OnAudioSending(ulong uniffiHandle, sbyte sending, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
        var uniffiObject = FfiConverterTypeHostDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
        uniffiObject.OnAudioSending(
            FfiConverterBoolean.INSTANCE.Lift(sending)
        );
    }

    static private void UniffiFree(ulong handle) {
        FfiConverterTypeHostDelegate.INSTANCE.handleMap.Remove(handle);
    }

    public static void Register() {
        _UniFFILib.uniffi_rb_client_fn_init_callback_vtable_hostdelegate(
            ref _vtable
        );
    }

    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod0 _m0 = OnRegistered;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod1 _m1 = OnIncoming;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod2 _m2 = OnViewerConnected;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod3 _m3 = OnViewerDisconnected;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod4 _m4 = OnKeyframeRequested;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod5 _m5 = OnError;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod6 _m6 = OnDisconnected;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod7 _m7 = OnInput;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod8 _m8 = OnClipboard;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod9 _m9 = OnSelectDisplay;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod10 _m10 = CanChangeResolution;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod11 _m11 = OnSetResolution;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod12 _m12 = IncomingFilesFolder;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod13 _m13 = OnFilesReceived;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod14 _m14 = SharedFilesRoot;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod15 _m15 = OnFilesDownloaded;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod16 _m16 = AudioAllowed;
    static _UniFFILib.UniffiCallbackInterfaceHostDelegateMethod17 _m17 = OnAudioSending;

    static _UniFFILib.UniffiCallbackInterfaceFree _callback_interface_free = UniffiFree;

    public static _UniFFILib.UniffiVTableCallbackInterfaceHostDelegate _vtable =
        new _UniFFILib.UniffiVTableCallbackInterfaceHostDelegate {
            onRegistered = Marshal.GetFunctionPointerForDelegate(_m0),
            onIncoming = Marshal.GetFunctionPointerForDelegate(_m1),
            onViewerConnected = Marshal.GetFunctionPointerForDelegate(_m2),
            onViewerDisconnected = Marshal.GetFunctionPointerForDelegate(_m3),
            onKeyframeRequested = Marshal.GetFunctionPointerForDelegate(_m4),
            onError = Marshal.GetFunctionPointerForDelegate(_m5),
            onDisconnected = Marshal.GetFunctionPointerForDelegate(_m6),
            onInput = Marshal.GetFunctionPointerForDelegate(_m7),
            onClipboard = Marshal.GetFunctionPointerForDelegate(_m8),
            onSelectDisplay = Marshal.GetFunctionPointerForDelegate(_m9),
            canChangeResolution = Marshal.GetFunctionPointerForDelegate(_m10),
            onSetResolution = Marshal.GetFunctionPointerForDelegate(_m11),
            incomingFilesFolder = Marshal.GetFunctionPointerForDelegate(_m12),
            onFilesReceived = Marshal.GetFunctionPointerForDelegate(_m13),
            sharedFilesRoot = Marshal.GetFunctionPointerForDelegate(_m14),
            onFilesDownloaded = Marshal.GetFunctionPointerForDelegate(_m15),
            audioAllowed = Marshal.GetFunctionPointerForDelegate(_m16),
            onAudioSending = Marshal.GetFunctionPointerForDelegate(_m17),
            uniffiFree = Marshal.GetFunctionPointerForDelegate(_callback_interface_free)
        };
}

internal class FfiConverterTypeHostDelegate: FfiConverter<HostDelegate, IntPtr> {
    public ConcurrentHandleMap<HostDelegate> handleMap = new ConcurrentHandleMap<HostDelegate>();

    public static FfiConverterTypeHostDelegate INSTANCE = new FfiConverterTypeHostDelegate();

    public override IntPtr Lower(HostDelegate value) {
        return new IntPtr((long)handleMap.Insert(value));
    }

    public override HostDelegate Lift(IntPtr value) {
        return new HostDelegateImpl(value);
    }

    public override HostDelegate Read(BigEndianStream stream) {
        return Lift(new System.IntPtr(stream.ReadLong()));
    }

    public override int AllocationSize(HostDelegate value) {
        return 8;
    }

    public override void Write(HostDelegate value, BigEndianStream stream) {
        stream.WriteLong(Lower(value).ToInt64());
    }
}

// A HostDelegate implemented on the Rust side.
internal class HostDelegateImpl: FFIObject, HostDelegate {
    public HostDelegateImpl(IntPtr pointer) : base(pointer) {}

    protected override void FreeRustArcPtr() {
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            _UniFFILib.uniffi_rb_client_fn_free_hostdelegate(this.pointer, ref status);
        });
    }

    protected override IntPtr CloneRustArcPtr() {
        return _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            return _UniFFILib.uniffi_rb_client_fn_clone_hostdelegate(this.pointer, ref status);
        });
    }

    public void OnRegistered(string remoteId) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_registered(thisPtr, FfiConverterString.INSTANCE.Lower(remoteId), ref _status)));
    }

    public void OnIncoming(string sessionId, string userId, bool unattended) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_incoming(thisPtr, FfiConverterString.INSTANCE.Lower(sessionId), FfiConverterString.INSTANCE.Lower(userId), FfiConverterBoolean.INSTANCE.Lower(unattended), ref _status)));
    }

    public void OnViewerConnected(string sessionId, bool direct, string securityCode, VideoCodec[] codecs) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_viewer_connected(thisPtr, FfiConverterString.INSTANCE.Lower(sessionId), FfiConverterBoolean.INSTANCE.Lower(direct), FfiConverterString.INSTANCE.Lower(securityCode), FfiConverterSequenceTypeVideoCodec.INSTANCE.Lower(codecs), ref _status)));
    }

    public void OnViewerDisconnected(string sessionId, string reason) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_viewer_disconnected(thisPtr, FfiConverterString.INSTANCE.Lower(sessionId), FfiConverterString.INSTANCE.Lower(reason), ref _status)));
    }

    public void OnKeyframeRequested() {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_keyframe_requested(thisPtr, ref _status)));
    }

    public void OnError(string message) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_error(thisPtr, FfiConverterString.INSTANCE.Lower(message), ref _status)));
    }

    public void OnDisconnected(string reason) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_disconnected(thisPtr, FfiConverterString.INSTANCE.Lower(reason), ref _status)));
    }

    public void OnInput(InputEvent @event) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_input(thisPtr, FfiConverterTypeInputEvent.INSTANCE.Lower(@event), ref _status)));
    }

    public void OnClipboard(string text) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_clipboard(thisPtr, FfiConverterString.INSTANCE.Lower(text), ref _status)));
    }

    public void OnSelectDisplay(uint displayId) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_select_display(thisPtr, FfiConverterUInt32.INSTANCE.Lower(displayId), ref _status)));
    }

    public bool CanChangeResolution() {
        return CallWithPointer(thisPtr => FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_can_change_resolution(thisPtr, ref _status))));
    }

    public void OnSetResolution(uint width, uint height) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_set_resolution(thisPtr, FfiConverterUInt32.INSTANCE.Lower(width), FfiConverterUInt32.INSTANCE.Lower(height), ref _status)));
    }

    public string IncomingFilesFolder() {
        return CallWithPointer(thisPtr => FfiConverterString.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_incoming_files_folder(thisPtr, ref _status))));
    }

    public void OnFilesReceived(string folder, string[] names) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_files_received(thisPtr, FfiConverterString.INSTANCE.Lower(folder), FfiConverterSequenceString.INSTANCE.Lower(names), ref _status)));
    }

    public string SharedFilesRoot() {
        return CallWithPointer(thisPtr => FfiConverterString.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_shared_files_root(thisPtr, ref _status))));
    }

    public void OnFilesDownloaded(string[] names) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_files_downloaded(thisPtr, FfiConverterSequenceString.INSTANCE.Lower(names), ref _status)));
    }

    public bool AudioAllowed() {
        return CallWithPointer(thisPtr => FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_audio_allowed(thisPtr, ref _status))));
    }

    public void OnAudioSending(bool sending) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_hostdelegate_on_audio_sending(thisPtr, FfiConverterBoolean.INSTANCE.Lower(sending), ref _status)));
    }

}

// A ViewerDelegate implemented on the Rust side.
internal class ViewerDelegateImpl: FFIObject, ViewerDelegate {
    public ViewerDelegateImpl(IntPtr pointer) : base(pointer) {}

    protected override void FreeRustArcPtr() {
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            _UniFFILib.uniffi_rb_client_fn_free_viewerdelegate(this.pointer, ref status);
        });
    }

    protected override IntPtr CloneRustArcPtr() {
        return _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
            return _UniFFILib.uniffi_rb_client_fn_clone_viewerdelegate(this.pointer, ref status);
        });
    }

    public void OnStatus(string status) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_status(thisPtr, FfiConverterString.INSTANCE.Lower(status), ref _status)));
    }

    public void OnConnected(bool direct, string securityCode) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_connected(thisPtr, FfiConverterBoolean.INSTANCE.Lower(direct), FfiConverterString.INSTANCE.Lower(securityCode), ref _status)));
    }

    public void OnFrame(VideoFrame frame) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_frame(thisPtr, FfiConverterTypeVideoFrame.INSTANCE.Lower(frame), ref _status)));
    }

    public void OnRtt(double milliseconds) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_rtt(thisPtr, FfiConverterDouble.INSTANCE.Lower(milliseconds), ref _status)));
    }

    public void OnClosed(string reason) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_closed(thisPtr, FfiConverterString.INSTANCE.Lower(reason), ref _status)));
    }

    public void OnDisplays(DisplayInfo[] displays, uint current) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_displays(thisPtr, FfiConverterSequenceTypeDisplayInfo.INSTANCE.Lower(displays), FfiConverterUInt32.INSTANCE.Lower(current), ref _status)));
    }

    public void OnControlAllowed(bool allowed) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_control_allowed(thisPtr, FfiConverterBoolean.INSTANCE.Lower(allowed), ref _status)));
    }

    public void OnClipboard(string text) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_clipboard(thisPtr, FfiConverterString.INSTANCE.Lower(text), ref _status)));
    }

    public void OnFilesProgress(string name, uint index, uint count, ulong sent, ulong total) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_files_progress(thisPtr, FfiConverterString.INSTANCE.Lower(name), FfiConverterUInt32.INSTANCE.Lower(index), FfiConverterUInt32.INSTANCE.Lower(count), FfiConverterUInt64.INSTANCE.Lower(sent), FfiConverterUInt64.INSTANCE.Lower(total), ref _status)));
    }

    public void OnFilesFinished(uint sent, uint count, string error) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_files_finished(thisPtr, FfiConverterUInt32.INSTANCE.Lower(sent), FfiConverterUInt32.INSTANCE.Lower(count), FfiConverterOptionalString.INSTANCE.Lower(error), ref _status)));
    }

    public void OnDirListing(uint req, string path, RemoteEntry[] entries, string error) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_dir_listing(thisPtr, FfiConverterUInt32.INSTANCE.Lower(req), FfiConverterString.INSTANCE.Lower(path), FfiConverterSequenceTypeRemoteEntry.INSTANCE.Lower(entries), FfiConverterOptionalString.INSTANCE.Lower(error), ref _status)));
    }

    public void OnDownloadProgress(string name, uint index, uint count, ulong received, ulong total) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_download_progress(thisPtr, FfiConverterString.INSTANCE.Lower(name), FfiConverterUInt32.INSTANCE.Lower(index), FfiConverterUInt32.INSTANCE.Lower(count), FfiConverterUInt64.INSTANCE.Lower(received), FfiConverterUInt64.INSTANCE.Lower(total), ref _status)));
    }

    public void OnDownloadFinished(uint received, uint count, string folder, string error) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_download_finished(thisPtr, FfiConverterUInt32.INSTANCE.Lower(received), FfiConverterUInt32.INSTANCE.Lower(count), FfiConverterString.INSTANCE.Lower(folder), FfiConverterOptionalString.INSTANCE.Lower(error), ref _status)));
    }

    public void OnAudio(bool on, string error) {
        CallWithPointer(thisPtr => _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_method_viewerdelegate_on_audio(thisPtr, FfiConverterBoolean.INSTANCE.Lower(on), FfiConverterOptionalString.INSTANCE.Lower(error), ref _status)));
    }

}
}
