// This is a generated file. Dont change this, rather change rb-client.udl

namespace uniffi.rb_client {
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;



// Public interface members begin here.

    internal class UniffiCallbackInterfaceViewerDelegate {
        /// <summary>
        /// Rust calls this through the vtable with the handle that Lower produced. The handle is
        /// looked up in the shared handleMap, the RustBuffer is lifted into a C# string, and the
        /// call is passed on to the delegate object that was stored under that handle.
        /// </summary>
        static private void OnStatus(ulong uniffiHandle, RustBuffer status, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            // If the handle was never inserted, or UniffiFree has already removed it, TryGet fails
            // and an InternalException naming the handle is thrown, so no delegate method runs.
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnStatus(
                    FfiConverterString.INSTANCE.Lift(status)
                );
            
        }

        /// <summary>
        /// The boolean crosses the boundary as an sbyte, and FfiConverterBoolean lifts it to a
        /// bool. The security code arrives as a separate RustBuffer and is lifted as a string
        /// before both are passed on together.
        /// </summary>
        static private void OnConnected(ulong uniffiHandle, sbyte direct, RustBuffer securityCode, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnConnected(
                    FfiConverterBoolean.INSTANCE.Lift(direct), FfiConverterString.INSTANCE.Lift(securityCode)
                );
            
        }

        /// <summary>
        /// The frame arrives as a RustBuffer and is decoded by FfiConverterTypeVideoFrame before
        /// the delegate receives it.
        /// </summary>
        static private void OnFrame(ulong uniffiHandle, RustBuffer frame, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnFrame(
                    FfiConverterTypeVideoFrame.INSTANCE.Lift(frame)
                );
            
        }

        /// <summary>
        /// The double crosses the boundary by value, so FfiConverterDouble's Lift is the only
        /// conversion step before the call.
        /// </summary>
        static private void OnRtt(ulong uniffiHandle, double milliseconds, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnRtt(
                    FfiConverterDouble.INSTANCE.Lift(milliseconds)
                );
            
        }

        /// <summary>
        /// The reason is a RustBuffer lifted to a string, the same path OnStatus uses.
        /// </summary>
        static private void OnClosed(ulong uniffiHandle, RustBuffer reason, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnClosed(
                    FfiConverterString.INSTANCE.Lift(reason)
                );
            
        }

        /// <summary>
        /// The displays buffer decodes as a sequence of DisplayInfo records, each read field by
        /// field by FfiConverterTypeDisplayInfo. The current value is a separate uint passed beside
        /// the list.
        /// </summary>
        static private void OnDisplays(ulong uniffiHandle, RustBuffer displays, uint current, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnDisplays(
                    FfiConverterSequenceTypeDisplayInfo.INSTANCE.Lift(displays), FfiConverterUInt32.INSTANCE.Lift(current)
                );
            
        }

        /// <summary>
        /// The allowed flag arrives as an sbyte and is lifted to a bool, as in OnConnected.
        /// </summary>
        static private void OnControlAllowed(ulong uniffiHandle, sbyte allowed, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnControlAllowed(
                    FfiConverterBoolean.INSTANCE.Lift(allowed)
                );
            
        }

        static private void OnClipboard(ulong uniffiHandle, RustBuffer text, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnClipboard(
                    FfiConverterString.INSTANCE.Lift(text)
                );
            
        }

        /// <summary>
        /// The name is lifted from its buffer, and index and count are 32-bit values. The sent and
        /// total values are ulong, so they can hold sizes beyond the uint range.
        /// </summary>
        static private void OnFilesProgress(ulong uniffiHandle, RustBuffer name, uint index, uint count, ulong sent, ulong total, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnFilesProgress(
                    FfiConverterString.INSTANCE.Lift(name), FfiConverterUInt32.INSTANCE.Lift(index), FfiConverterUInt32.INSTANCE.Lift(count), FfiConverterUInt64.INSTANCE.Lift(sent), FfiConverterUInt64.INSTANCE.Lift(total)
                );
            
        }

        /// <summary>
        /// The error is lifted with FfiConverterOptionalString, so the delegate receives an
        /// optional string rather than a plain one. The sent and count values are plain uints.
        /// </summary>
        static private void OnFilesFinished(ulong uniffiHandle, uint sent, uint count, RustBuffer error, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnFilesFinished(
                    FfiConverterUInt32.INSTANCE.Lift(sent), FfiConverterUInt32.INSTANCE.Lift(count), FfiConverterOptionalString.INSTANCE.Lift(error)
                );
            
        }

        /// <summary>
        /// The req value passes through as a uint. The path is a string, the entries decode as a
        /// sequence of RemoteEntry values, and the error is optional. These are three separate
        /// RustBuffers, each decoded by its own converter.
        /// </summary>
        static private void OnDirListing(ulong uniffiHandle, uint req, RustBuffer path, RustBuffer entries, RustBuffer error, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnDirListing(
                    FfiConverterUInt32.INSTANCE.Lift(req), FfiConverterString.INSTANCE.Lift(path), FfiConverterSequenceTypeRemoteEntry.INSTANCE.Lift(entries), FfiConverterOptionalString.INSTANCE.Lift(error)
                );
            
        }

        /// <summary>
        /// This has the same shape as OnFilesProgress, with received in place of sent. Both
        /// counters are ulong.
        /// </summary>
        static private void OnDownloadProgress(ulong uniffiHandle, RustBuffer name, uint index, uint count, ulong received, ulong total, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnDownloadProgress(
                    FfiConverterString.INSTANCE.Lift(name), FfiConverterUInt32.INSTANCE.Lift(index), FfiConverterUInt32.INSTANCE.Lift(count), FfiConverterUInt64.INSTANCE.Lift(received), FfiConverterUInt64.INSTANCE.Lift(total)
                );
            
        }

        /// <summary>
        /// The folder is lifted as a plain string and the error as an optional string. The two
        /// uints come first, in the same order as the delegate's parameters.
        /// </summary>
        static private void OnDownloadFinished(ulong uniffiHandle, uint received, uint count, RustBuffer folder, RustBuffer error, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnDownloadFinished(
                    FfiConverterUInt32.INSTANCE.Lift(received), FfiConverterUInt32.INSTANCE.Lift(count), FfiConverterString.INSTANCE.Lift(folder), FfiConverterOptionalString.INSTANCE.Lift(error)
                );
            
        }

        /// <summary>
        /// The on flag is an sbyte lifted to a bool and paired with an optional error string.
        /// </summary>
        static private void OnAudio(ulong uniffiHandle, sbyte on, RustBuffer error, IntPtr uniffiOutReturn, ref UniffiRustCallStatus _uniffi_out_err) {
            var uniffiObject = FfiConverterTypeViewerDelegate.INSTANCE.handleMap.TryGet(uniffiHandle, out var v) ? v : throw new InternalException(String.Format("No callback in handlemap '{0}'", uniffiHandle));
            
                uniffiObject.OnAudio(
                    FfiConverterBoolean.INSTANCE.Lift(on), FfiConverterOptionalString.INSTANCE.Lift(error)
                );
            
        }

        /// <summary>
        /// This method sits in the vtable's uniffiFree slot. Removing the entry drops handleMap's
        /// reference to the delegate, and any later callback that uses the same handle then fails
        /// in the TryGet check.
        /// </summary>
        static private void UniffiFree(ulong handle) {
            FfiConverterTypeViewerDelegate.INSTANCE.handleMap.Remove(handle);
        }

        /// <summary>
        /// This passes the vtable of function pointers to the native library by reference. Until it
        /// runs, the native side has no pointers for these callbacks.
        /// </summary>
        public static void Register() {
            _UniFFILib.uniffi_rb_client_fn_init_callback_vtable_viewerdelegate(
                ref _vtable
            );
        }

        /// <summary>
        /// The delegates are kept in static fields so they stay reachable for the life of the
        /// process. A function pointer from Marshal.GetFunctionPointerForDelegate is only valid
        /// while its delegate has not been garbage collected.
        /// </summary>
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod0 _m0 = OnStatus;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod1 _m1 = OnConnected;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod2 _m2 = OnFrame;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod3 _m3 = OnRtt;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod4 _m4 = OnClosed;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod5 _m5 = OnDisplays;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod6 _m6 = OnControlAllowed;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod7 _m7 = OnClipboard;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod8 _m8 = OnFilesProgress;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod9 _m9 = OnFilesFinished;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod10 _m10 = OnDirListing;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod11 _m11 = OnDownloadProgress;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod12 _m12 = OnDownloadFinished;
        static _UniFFILib.UniffiCallbackInterfaceViewerDelegateMethod13 _m13 = OnAudio;

        /// <summary>
        /// This is kept in a static field for the same reason as the _m fields: the uniffiFree
        /// pointer must stay valid as long as the native side can call it.
        /// </summary>
        static _UniFFILib.UniffiCallbackInterfaceFree _callback_interface_free = UniffiFree;

        /// <summary>
        /// Static field initializers run in textual order, so _m0 through _m13 and
        /// _callback_interface_free are already set when this struct is built. Moving this field
        /// above them would pass null to GetFunctionPointerForDelegate. Each slot name must pair
        /// with the matching handler.
        /// </summary>
        public static _UniFFILib.UniffiVTableCallbackInterfaceViewerDelegate _vtable =
            new _UniFFILib.UniffiVTableCallbackInterfaceViewerDelegate {
                onStatus = Marshal.GetFunctionPointerForDelegate(_m0),
                onConnected = Marshal.GetFunctionPointerForDelegate(_m1),
                onFrame = Marshal.GetFunctionPointerForDelegate(_m2),
                onRtt = Marshal.GetFunctionPointerForDelegate(_m3),
                onClosed = Marshal.GetFunctionPointerForDelegate(_m4),
                onDisplays = Marshal.GetFunctionPointerForDelegate(_m5),
                onControlAllowed = Marshal.GetFunctionPointerForDelegate(_m6),
                onClipboard = Marshal.GetFunctionPointerForDelegate(_m7),
                onFilesProgress = Marshal.GetFunctionPointerForDelegate(_m8),
                onFilesFinished = Marshal.GetFunctionPointerForDelegate(_m9),
                onDirListing = Marshal.GetFunctionPointerForDelegate(_m10),
                onDownloadProgress = Marshal.GetFunctionPointerForDelegate(_m11),
                onDownloadFinished = Marshal.GetFunctionPointerForDelegate(_m12),
                onAudio = Marshal.GetFunctionPointerForDelegate(_m13),
                uniffiFree = Marshal.GetFunctionPointerForDelegate(_callback_interface_free)
            };

    }

    /// <summary>
    /// This converts C# ViewerDelegate objects to and from the pointer-sized value that crosses the
    /// boundary. Its handleMap is the state it shares with the callback class above, which reads
    /// from it on each call and removes entries in UniffiFree.
    /// </summary>
    internal class FfiConverterTypeViewerDelegate: FfiConverter<ViewerDelegate, IntPtr> {
        /// <summary>
        /// This map holds each delegate passed to Lower under a numeric handle until UniffiFree
        /// removes it. The entry keeps the object alive while Rust holds only the number.
        /// </summary>
        public ConcurrentHandleMap<ViewerDelegate> handleMap = new ConcurrentHandleMap<ViewerDelegate>();

        public static FfiConverterTypeViewerDelegate INSTANCE = new FfiConverterTypeViewerDelegate();

        /// <summary>
        /// The handle returned by Insert is cast to long and wrapped in an IntPtr. That value is
        /// what later comes back as uniffiHandle in each callback.
        /// </summary>
        public override IntPtr Lower(ViewerDelegate value) {
            return new IntPtr((long)handleMap.Insert(value));
        }

        /// <summary>
        /// Lift does not look in handleMap. It wraps the incoming value in a new
        /// ViewerDelegateImpl, so lowering and then lifting never returns the object that was
        /// inserted.
        /// </summary>
        public override ViewerDelegate Lift(IntPtr value) {
            return new ViewerDelegateImpl(value);
        }

        /// <summary>
        /// This reads the 8-byte long that Write produces and lifts it as a pointer value.
        /// </summary>
        public override ViewerDelegate Read(BigEndianStream stream) {
            return Lift(new System.IntPtr(stream.ReadLong()));
        }

        /// <summary>
        /// The size is a fixed 8 bytes whatever the value, matching the single WriteLong call in
        /// Write.
        /// </summary>
        public override int AllocationSize(ViewerDelegate value) {
            return 8;
        }

        /// <summary>
        /// Write calls Lower first, so serializing a delegate also inserts it into handleMap under
        /// a new handle.
        /// </summary>
        public override void Write(ViewerDelegate value, BigEndianStream stream) {
            stream.WriteLong(Lower(value).ToInt64());
        }
    }

    // Data classes from .udl records.
    /// <summary>
    /// Monitor metadata; delivered as a list through <c>OnDisplays</c>.
    /// </summary>
    internal record DisplayInfo(
        uint id
        , string name
        , uint width
        , uint height
    ) {
    }

    /// <summary>
    /// Read, AllocationSize and Write all walk the four fields in the same order: id, name, width,
    /// height. Changing the order in one method without the others would misalign every later field
    /// in the buffer.
    /// </summary>
    internal class FfiConverterTypeDisplayInfo: FfiConverterRustBuffer<DisplayInfo> {
        public static FfiConverterTypeDisplayInfo INSTANCE = new FfiConverterTypeDisplayInfo();

        public override DisplayInfo Read(BigEndianStream stream) {
            return new DisplayInfo(
                FfiConverterUInt32.INSTANCE.Read(stream), FfiConverterString.INSTANCE.Read(stream), FfiConverterUInt32.INSTANCE.Read(stream), FfiConverterUInt32.INSTANCE.Read(stream)
                );
        }

        /// <summary>
        /// The size is the sum of each field's own AllocationSize, so the total varies with the
        /// encoded length of name. The three uint fields contribute their converter's size each.
        /// </summary>
        public override int AllocationSize(DisplayInfo value) {
            return (
            FfiConverterUInt32.INSTANCE.AllocationSize(value.id) +
            FfiConverterString.INSTANCE.AllocationSize(value.name) +
            FfiConverterUInt32.INSTANCE.AllocationSize(value.width) +
            FfiConverterUInt32.INSTANCE.AllocationSize(value.height)
            );
        }

        /// <summary>
        /// The write order must mirror Read exactly, because the stream carries no field names or
        /// tags.
        /// </summary>
        public override void Write(DisplayInfo value, BigEndianStream stream) {
                FfiConverterUInt32.INSTANCE.Write(value.id, stream);
                FfiConverterString.INSTANCE.Write(value.name, stream);
                FfiConverterUInt32.INSTANCE.Write(value.width, stream);
                FfiConverterUInt32.INSTANCE.Write(value.height, stream);
        }
    }

    /// <summary>
    /// The @ prefix escapes the C# keyword, so the second field is named public while the record
    /// compiles.
    /// </summary>
    internal record IdentityKey(
        byte[] secret
        , byte[] @public
    ) {
    }

    /// <summary>
    /// The record is encoded as two byte arrays, secret first and then public. All three methods
    /// below keep that order.
    /// </summary>
    internal class FfiConverterTypeIdentityKey: FfiConverterRustBuffer<IdentityKey> {
        public static FfiConverterTypeIdentityKey INSTANCE = new FfiConverterTypeIdentityKey();

        /// <summary>
        /// Each FfiConverterByteArray.Read consumes one array from the stream. The first read
        /// therefore becomes secret and the second becomes public, by argument position.
        /// </summary>
        public override IdentityKey Read(BigEndianStream stream) {
            return new IdentityKey(
                FfiConverterByteArray.INSTANCE.Read(stream), FfiConverterByteArray.INSTANCE.Read(stream)
                );
        }

        /// <summary>
        /// The size is the sum of the two arrays' encoded sizes, so it grows with the length of
        /// either key.
        /// </summary>
        public override int AllocationSize(IdentityKey value) {
            return (
            FfiConverterByteArray.INSTANCE.AllocationSize(value.secret) +
            FfiConverterByteArray.INSTANCE.AllocationSize(value.@public)
            );
        }

        public override void Write(IdentityKey value, BigEndianStream stream) {
                FfiConverterByteArray.INSTANCE.Write(value.secret, stream);
                FfiConverterByteArray.INSTANCE.Write(value.@public, stream);
        }
    }

    /// <summary>
    /// This record holds two strings, a single byte and a flag, serialized by the converter below.
    /// </summary>
    internal record NetworkCard(
        string mac
        , string ipv4
        , byte prefix
        , bool wired
    ) {
    }

    /// <summary>
    /// The mac and ipv4 fields are written as strings, prefix as one byte through
    /// FfiConverterUInt8, and wired through FfiConverterBoolean. That order is fixed across Read,
    /// AllocationSize and Write.
    /// </summary>
    internal class FfiConverterTypeNetworkCard: FfiConverterRustBuffer<NetworkCard> {
        public static FfiConverterTypeNetworkCard INSTANCE = new FfiConverterTypeNetworkCard();

        public override NetworkCard Read(BigEndianStream stream) {
            return new NetworkCard(
                FfiConverterString.INSTANCE.Read(stream), FfiConverterString.INSTANCE.Read(stream), FfiConverterUInt8.INSTANCE.Read(stream), FfiConverterBoolean.INSTANCE.Read(stream)
                );
        }

        /// <summary>
        /// Only the two strings vary in size. The byte and boolean add their converters' fixed
        /// sizes to the total.
        /// </summary>
        public override int AllocationSize(NetworkCard value) {
            return (
            FfiConverterString.INSTANCE.AllocationSize(value.mac) +
            FfiConverterString.INSTANCE.AllocationSize(value.ipv4) +
            FfiConverterUInt8.INSTANCE.AllocationSize(value.prefix) +
            FfiConverterBoolean.INSTANCE.AllocationSize(value.wired)
            );
        }

        /// <summary>
        /// The field order must mirror Read, because the stream carries no field names or tags.
        /// </summary>
        public override void Write(NetworkCard value, BigEndianStream stream) {
                FfiConverterString.INSTANCE.Write(value.mac, stream);
                FfiConverterString.INSTANCE.Write(value.ipv4, stream);
                FfiConverterUInt8.INSTANCE.Write(value.prefix, stream);
                FfiConverterBoolean.INSTANCE.Write(value.wired, stream);
        }
    }
}
