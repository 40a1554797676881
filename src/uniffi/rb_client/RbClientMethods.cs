using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace uniffi.rb_client {
internal class FfiConverterSequenceTypeNetworkCard: FfiConverterRustBuffer<NetworkCard[]> {
    public static new FfiConverterSequenceTypeNetworkCard INSTANCE = new FfiConverterSequenceTypeNetworkCard();

    public override NetworkCard[] Read(BigEndianStream stream) {
        var length = stream.ReadInt();
        if (length == 0) {
            return [];
        }
        var result = new NetworkCard[length];
        var fn = FfiConverterTypeNetworkCard.INSTANCE.Read;
        for (var i = 0; i < length; i++) {
            result[i] = fn(stream);
        }
        return result;
    }

    public override int AllocationSize(NetworkCard[] value) {
        var size = 4;
        if (value is null) {
            return size;
        }
        var allocationSizeFn = FfiConverterTypeNetworkCard.INSTANCE.AllocationSize;
        var sizeForItems = value.Sum(item => allocationSizeFn(item));
        return size + sizeForItems;
    }

    public override void Write(NetworkCard[] value, BigEndianStream stream) {
        if (value is null) {
            stream.WriteInt(0);
            return;
        }
        stream.WriteInt(value.Length);
        var writerFn = FfiConverterTypeNetworkCard.INSTANCE.Write;
        value.ForEach(item => writerFn(item, stream));
    }
}

internal class FfiConverterSequenceTypeRemoteEntry: FfiConverterRustBuffer<RemoteEntry[]> {
    public static new FfiConverterSequenceTypeRemoteEntry INSTANCE = new FfiConverterSequenceTypeRemoteEntry();

    public override RemoteEntry[] Read(BigEndianStream stream) {
        var length = stream.ReadInt();
        if (length == 0) {
            return [];
        }
        var result = new RemoteEntry[length];
        var fn = FfiConverterTypeRemoteEntry.INSTANCE.Read;
        for (var i = 0; i < length; i++) {
            result[i] = fn(stream);
        }
        return result;
    }

    public override int AllocationSize(RemoteEntry[] value) {
        var size = 4;
        if (value is null) {
            return size;
        }
        var allocationSizeFn = FfiConverterTypeRemoteEntry.INSTANCE.AllocationSize;
        var sizeForItems = value.Sum(item => allocationSizeFn(item));
        return size + sizeForItems;
    }

    public override void Write(RemoteEntry[] value, BigEndianStream stream) {
        if (value is null) {
            stream.WriteInt(0);
            return;
        }
        stream.WriteInt(value.Length);
        var writerFn = FfiConverterTypeRemoteEntry.INSTANCE.Write;
        value.ForEach(item => writerFn(item, stream));
    }
}

internal class FfiConverterSequenceTypeResolution: FfiConverterRustBuffer<Resolution[]> {
    public static new FfiConverterSequenceTypeResolution INSTANCE = new FfiConverterSequenceTypeResolution();

    public override Resolution[] Read(BigEndianStream stream) {
        var length = stream.ReadInt();
        if (length == 0) {
            return [];
        }
        var result = new Resolution[length];
        var fn = FfiConverterTypeResolution.INSTANCE.Read;
        for (var i = 0; i < length; i++) {
            result[i] = fn(stream);
        }
        return result;
    }

    public override int AllocationSize(Resolution[] value) {
        var size = 4;
        if (value is null) {
            return size;
        }
        var allocationSizeFn = FfiConverterTypeResolution.INSTANCE.AllocationSize;
        var sizeForItems = value.Sum(item => allocationSizeFn(item));
        return size + sizeForItems;
    }

    public override void Write(Resolution[] value, BigEndianStream stream) {
        if (value is null) {
            stream.WriteInt(0);
            return;
        }
        stream.WriteInt(value.Length);
        var writerFn = FfiConverterTypeResolution.INSTANCE.Write;
        value.ForEach(item => writerFn(item, stream));
    }
}

internal class FfiConverterSequenceTypeVideoCodec: FfiConverterRustBuffer<VideoCodec[]> {
    public static new FfiConverterSequenceTypeVideoCodec INSTANCE = new FfiConverterSequenceTypeVideoCodec();

    public override VideoCodec[] Read(BigEndianStream stream) {
        var length = stream.ReadInt();
        if (length == 0) {
            return [];
        }
        var result = new VideoCodec[length];
        var fn = FfiConverterTypeVideoCodec.INSTANCE.Read;
        for (var i = 0; i < length; i++) {
            result[i] = fn(stream);
        }
        return result;
    }

    public override int AllocationSize(VideoCodec[] value) {
        var size = 4;
        if (value is null) {
            return size;
        }
        var allocationSizeFn = FfiConverterTypeVideoCodec.INSTANCE.AllocationSize;
        var sizeForItems = value.Sum(item => allocationSizeFn(item));
        return size + sizeForItems;
    }

    public override void Write(VideoCodec[] value, BigEndianStream stream) {
        if (value is null) {
            stream.WriteInt(0);
            return;
        }
        stream.WriteInt(value.Length);
        var writerFn = FfiConverterTypeVideoCodec.INSTANCE.Write;
        value.ForEach(item => writerFn(item, stream));
    }
}

internal static class RbClientMethods {
    public static string CoreVersion() {
        return FfiConverterString.INSTANCE.Lift(_UniffiHelpers.RustCall(
        (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_func_core_version(ref _status)
    ));
    }
    
    public static IdentityKey GenerateIdentityKey() {
        return FfiConverterTypeIdentityKey.INSTANCE.Lift(_UniffiHelpers.RustCall(
        (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_func_generate_identity_key(ref _status)
    ));
    }
    
    public static ushort HidFromWindowsScancode(ushort scanCode, bool extended) {
        return FfiConverterUInt16.INSTANCE.Lift(_UniffiHelpers.RustCall(
        (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_func_hid_from_windows_scancode(FfiConverterUInt16.INSTANCE.Lower(scanCode), FfiConverterBoolean.INSTANCE.Lower(extended), ref _status)
    ));
    }
    
    public static byte[] IdentityPublicKey(byte[] secret) {
        return FfiConverterByteArray.INSTANCE.Lift(_UniffiHelpers.RustCallWithError(
        FfiConverterTypeCoreError.INSTANCE,
        // Func<ref UniffiRustCallStatus, RustBuffer>
        (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_func_identity_public_key(FfiConverterByteArray.INSTANCE.Lower(secret), ref _status)
    ));
    }
    
    public static NetworkInfo NetworkInfo() {
        return FfiConverterTypeNetworkInfo.INSTANCE.Lift(_UniffiHelpers.RustCall(
        (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_func_network_info(ref _status)
    ));
    }
    
    public static uint Wake(ServerInfo server, string wakeToken) {
        return FfiConverterUInt32.INSTANCE.Lift(_UniffiHelpers.RustCallWithError(
        FfiConverterTypeCoreError.INSTANCE,
        (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_func_wake(FfiConverterTypeServerInfo.INSTANCE.Lower(server), FfiConverterString.INSTANCE.Lower(wakeToken), ref _status)
    ));
    }
    
    public static DisplayInfo[] WindowsDisplays() {
        return FfiConverterSequenceTypeDisplayInfo.INSTANCE.Lift(_UniffiHelpers.RustCall(
        (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_func_windows_displays(ref _status)
    ));
    }
    
    public static string? WindowsInputDesktop() {
        return FfiConverterOptionalString.INSTANCE.Lift(_UniffiHelpers.RustCall(
        (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_func_windows_input_desktop(ref _status)
    ));
    }
    
    public static bool WindowsMakePrimary(uint displayId) {
        return FfiConverterBoolean.INSTANCE.Lift(_UniffiHelpers.RustCallWithError(
        FfiConverterTypeCoreError.INSTANCE,
        (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_func_windows_make_primary(FfiConverterUInt32.INSTANCE.Lower(displayId), ref _status)
    ));
    }
    
    public static void WindowsRestoreResolution(uint displayId) {
        
        _UniffiHelpers.RustCallWithError(
        FfiConverterTypeCoreError.INSTANCE,
        // Action<ref UniffiRustCallStatus>
        (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_func_windows_restore_resolution(FfiConverterUInt32.INSTANCE.Lower(displayId), ref _status)
    );
    }
    
    public static DisplayInfo? WindowsSetResolution(uint displayId, uint width, uint height) {
        return FfiConverterOptionalTypeDisplayInfo.INSTANCE.Lift(_UniffiHelpers.RustCallWithError(
        FfiConverterTypeCoreError.INSTANCE,
        // Func<ref UniffiRustCallStatus, RustBuffer>
        (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_func_windows_set_resolution(FfiConverterUInt32.INSTANCE.Lower(displayId), FfiConverterUInt32.INSTANCE.Lower(width), FfiConverterUInt32.INSTANCE.Lower(height), ref _status)
    ));
    }
    
    public static uint? WindowsVirtualDisplay() {
        return FfiConverterOptionalUInt32.INSTANCE.Lift(_UniffiHelpers.RustCall(
        (ref UniffiRustCallStatus _status) => _UniFFILib.uniffi_rb_client_fn_func_windows_virtual_display(ref _status)
    ));
    }
    
}
}
