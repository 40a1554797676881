/*
 * Declares the entry points of the native rb_client library and the interop types they exchange,
 * and checks on first use that the loaded library matches these declarations. The static
 * constructor runs once, before any member of _UniFFILib is reached. It first compares the
 * library's contract version, then every per-function checksum, and only after both pass does it
 * call Register on the host-delegate and viewer-delegate callback types. Object functions take a
 * native object pointer as receiver and a call-status record by reference, and they move strings,
 * lists and records as RustBuffer values. The delegate types and vtable structs at the end
 * describe the function-pointer tables that let native code call back into managed objects, each
 * identified by a 64-bit handle.
 */
using System;
using System.Runtime.InteropServices;

namespace uniffi.rb_client;

/// <summary>
/// Every member is either a static extern entry point into rb_client or a nested interop type. The
/// class declares a static constructor, so the runtime runs it before the first call to any of
/// these entry points, and no native function is reached from outside before the version and
/// checksum checks pass. If those checks throw, every later use of the class fails with
/// TypeInitializationException for the rest of the application domain.
/// </summary>
internal static class _UniFFILib {
    /// <summary>
    /// Returns a further pointer to the same native Host object that ptr refers to, so two owners
    /// can hold it independently. Release each pointer obtained here or from the constructor
    /// exactly once, through free_host. Native code cannot throw managed exceptions, so any failure
    /// shows up only in the status record written through _uniffi_out_err. Callers read that record
    /// after every call in this class.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_clone_host"
    )]
    public static extern IntPtr uniffi_rb_client_fn_clone_host(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Releases the reference that ptr carries. Afterwards ptr must not be passed to any host
    /// function again, including a second free_host.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_free_host"
    )]
    public static extern void uniffi_rb_client_fn_free_host(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Creates a native Host and returns its pointer, which the caller owns until it passes the
    /// pointer to free_host. The delegate argument crosses as a pointer-sized value, not as a
    /// managed reference, so the garbage collector does not see it as a reference held by the
    /// native side. The returned pointer is meaningful only when the status record reports success.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_constructor_host_new"
    )]
    public static extern IntPtr uniffi_rb_client_fn_constructor_host_new(IntPtr @delegate, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The session id arrives serialized in a RustBuffer. A buffer passed by value like this hands
    /// its allocation over to the native call, so the caller must neither free it nor read it
    /// afterwards.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_host_accept"
    )]
    public static extern void uniffi_rb_client_fn_method_host_accept(IntPtr ptr, RustBuffer sessionId, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes a reason but no session id, so the caller does not choose which session this applies
    /// to. The choice is left to the Host object behind ptr.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_host_disconnect_viewer"
    )]
    public static extern void uniffi_rb_client_fn_method_host_disconnect_viewer(IntPtr ptr, RustBuffer reason, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The boolean result is lowered to a single signed byte, where 0 means false and 1 means true.
    /// A one-byte sbyte is used because the default marshalling of bool is a four-byte Win32 BOOL,
    /// which would read the wrong width.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_host_has_viewer"
    )]
    public static extern sbyte uniffi_rb_client_fn_method_host_has_viewer(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The audio format travels with every call: sampleRate and channels accompany each serialized
    /// sample buffer as plain 32-bit values. A caller that changes format therefore just passes new
    /// numbers on the next call.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_host_push_audio"
    )]
    public static extern void uniffi_rb_client_fn_method_host_push_audio(IntPtr ptr, RustBuffer samples, uint sampleRate, uint channels, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Two independent RustBuffers are each consumed by the call. A caller that still needs the
    /// reason afterwards, for example to log it, keeps its own managed string rather than reading
    /// the buffer again.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_host_reject"
    )]
    public static extern void uniffi_rb_client_fn_method_host_reject(IntPtr ptr, RustBuffer sessionId, RustBuffer reason, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Has the same text-in-a-buffer shape as the viewer's send_clipboard further down. There is no
    /// result, so the status record is the only sign that the text was not accepted.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_host_send_clipboard"
    )]
    public static extern void uniffi_rb_client_fn_method_host_send_clipboard(IntPtr ptr, RustBuffer text, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Each frame must first be placed in a natively allocated RustBuffer, through
    /// ffi_rb_client_rustbuffer_alloc or ffi_rb_client_rustbuffer_from_bytes. The call then returns
    /// a lowered boolean (0 or 1) for that frame.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_host_send_frame"
    )]
    public static extern sbyte uniffi_rb_client_fn_method_host_send_frame(IntPtr ptr, RustBuffer frame, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// allowed goes in as an sbyte. Pass exactly 1 for true and 0 for false, because the native
    /// side reads a one-byte boolean rather than a marshalled bool.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_host_set_control_allowed"
    )]
    public static extern void uniffi_rb_client_fn_method_host_set_control_allowed(IntPtr ptr, sbyte allowed, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The serialized display list and the current choice are sent in a single call. current is a
    /// separate 32-bit value, so the two always arrive together and describe the same state.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_host_set_displays"
    )]
    public static extern void uniffi_rb_client_fn_method_host_set_displays(IntPtr ptr, RustBuffer displays, uint current, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The list of sizes is serialized into one buffer, which the call consumes like every by-value
    /// RustBuffer argument here.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_host_set_resolutions"
    )]
    public static extern void uniffi_rb_client_fn_method_host_set_resolutions(IntPtr ptr, RustBuffer sizes, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes five RustBuffers in a fixed positional order: server, deviceToken, identitySecret,
    /// apiKeys, issuer. All five share one C# type, so swapping two of them compiles and fails only
    /// at run time.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_host_start"
    )]
    public static extern void uniffi_rb_client_fn_method_host_start(IntPtr ptr, RustBuffer server, RustBuffer deviceToken, RustBuffer identitySecret, RustBuffer apiKeys, RustBuffer issuer, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes only the receiver. It is a separate entry point from free_host, so stopping the Host
    /// does not release the pointer, and free_host is still required afterwards.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_host_stop"
    )]
    public static extern void uniffi_rb_client_fn_method_host_stop(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// A HostDelegate also exists as a native object with its own clone and free pair. These
    /// functions act on a pointer to that object, not on the managed callback table below.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_clone_hostdelegate"
    )]
    public static extern IntPtr uniffi_rb_client_fn_clone_hostdelegate(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Releases one reference to a native HostDelegate, following the same once-per-pointer rule as
    /// the other free functions.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_free_hostdelegate"
    )]
    public static extern void uniffi_rb_client_fn_free_hostdelegate(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Hands the native side the address of a HostDelegate callback table. Because the struct is
    /// passed by ref, only an address crosses. That memory, and every function pointer in it, must
    /// stay valid for as long as native code may call through the table. A delegate whose only
    /// reference is a function pointer can be collected by the garbage collector.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_init_callback_vtable_hostdelegate"
    )]
    public static extern void uniffi_rb_client_fn_init_callback_vtable_hostdelegate(
        ref UniffiVTableCallbackInterfaceHostDelegate vtable);
    /// <summary>
    /// The hostdelegate method entries take a native HostDelegate pointer followed by the same
    /// arguments, in the same order, as the matching callback delegate declared further down. For
    /// example, on_registered matches UniffiCallbackInterfaceHostDelegateMethod0 with its single
    /// remoteId buffer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_registered"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_registered(IntPtr ptr, RustBuffer remoteId, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// sessionId and userId are separate buffers and unattended is a one-byte boolean. This is the
    /// argument order of UniffiCallbackInterfaceHostDelegateMethod1.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_incoming"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_incoming(IntPtr ptr, RustBuffer sessionId, RustBuffer userId, sbyte unattended, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Mixes buffers and a flag in this order: sessionId, direct as an sbyte, securityCode, codecs.
    /// The order is positional only and must stay aligned with
    /// UniffiCallbackInterfaceHostDelegateMethod2.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_viewer_connected"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_viewer_connected(IntPtr ptr, RustBuffer sessionId, sbyte direct, RustBuffer securityCode, RustBuffer codecs, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Carries two buffers, sessionId and reason, matching Method3. Both are consumed by the call.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_viewer_disconnected"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_viewer_disconnected(IntPtr ptr, RustBuffer sessionId, RustBuffer reason, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes no arguments besides the receiver and status, the same shape as
    /// UniffiCallbackInterfaceHostDelegateMethod4 minus the handle and out slot.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_keyframe_requested"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_keyframe_requested(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The message is a serialized string buffer. This is the only HostDelegate entry whose single
    /// argument is named message, matching Method5.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_error"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_error(IntPtr ptr, RustBuffer message, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Has the same single-buffer shape as on_error. The two differ only by entry point, so calling
    /// the wrong one compiles and sends the reason to the wrong handler.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_disconnected"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_disconnected(IntPtr ptr, RustBuffer reason, ref UniffiRustCallStatus _uniffi_out_err);
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_input"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_input(IntPtr ptr, RustBuffer @event, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Clipboard text for the delegate, shaped like Method8. The host and viewer delegates both
    /// have an on_clipboard with one text buffer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_clipboard"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_clipboard(IntPtr ptr, RustBuffer text, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The display id is a plain uint passed by value, with no buffer involved, matching Method9.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_select_display"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_select_display(IntPtr ptr, uint displayId, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// One of the four HostDelegate calls that produce a value. Here the answer is the return
    /// value, while on the callback side the same answer is written into a ref sbyte out slot
    /// (Method10).
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_can_change_resolution"
    )]
    public static extern sbyte uniffi_rb_client_fn_method_hostdelegate_can_change_resolution(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Width and height are separate 32-bit values in that order. Passing them swapped, for example
    /// 1080 then 1920, compiles and asks for a portrait size.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_set_resolution"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_set_resolution(IntPtr ptr, uint width, uint height, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Returns a RustBuffer that the caller owns and must release with
    /// ffi_rb_client_rustbuffer_free after decoding it. The callback side delivers the same value
    /// by writing into a ref RustBuffer (Method12).
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_incoming_files_folder"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_method_hostdelegate_incoming_files_folder(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// folder and names are two buffers consumed by the call. names is a serialized collection, so
    /// an empty list is still a non-empty buffer carrying a zero count.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_files_received"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_files_received(IntPtr ptr, RustBuffer folder, RustBuffer names, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Has the same result handling as incoming_files_folder: decode the returned buffer, then free
    /// it. On the callback side this is Method14.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_shared_files_root"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_method_hostdelegate_shared_files_root(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes a single serialized names buffer, matching Method15.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_files_downloaded"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_files_downloaded(IntPtr ptr, RustBuffer names, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Returns a lowered boolean (0 or 1). The callback form is Method16, which writes it through a
    /// ref sbyte.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_audio_allowed"
    )]
    public static extern sbyte uniffi_rb_client_fn_method_hostdelegate_audio_allowed(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// sending is a one-byte boolean, matching Method17, the last HostDelegate method before the
    /// free slot.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_hostdelegate_on_audio_sending"
    )]
    public static extern void uniffi_rb_client_fn_method_hostdelegate_on_audio_sending(IntPtr ptr, sbyte sending, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The injector has the same clone and free discipline as the Host: one free per pointer,
    /// whether it came from a clone or from a constructor.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_clone_inputinjector"
    )]
    public static extern IntPtr uniffi_rb_client_fn_clone_inputinjector(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Releases one injector reference. The pointer is dead afterwards.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_free_inputinjector"
    )]
    public static extern void uniffi_rb_client_fn_free_inputinjector(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Unlike Host and Viewer, the injector is built from a display id alone, with no delegate. The
    /// caller owns the returned pointer until free_inputinjector.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_constructor_inputinjector_new"
    )]
    public static extern IntPtr uniffi_rb_client_fn_constructor_inputinjector_new(uint displayId, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The event arrives as a serialized buffer and is consumed by the call. Each injection needs a
    /// fresh buffer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_inputinjector_inject"
    )]
    public static extern void uniffi_rb_client_fn_method_inputinjector_inject(IntPtr ptr, RustBuffer @event, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Retargets an existing injector to another display, so switching displays does not require
    /// freeing and recreating the object.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_inputinjector_set_display"
    )]
    public static extern void uniffi_rb_client_fn_method_inputinjector_set_display(IntPtr ptr, uint displayId, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The screen streamer has the usual pointer discipline: clone for a second owner, then one
    /// free per pointer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_clone_screenstreamer"
    )]
    public static extern IntPtr uniffi_rb_client_fn_clone_screenstreamer(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Releases one streamer reference. Calling stop first is a separate step, because free takes
    /// no other action on the receiver that is visible here.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_free_screenstreamer"
    )]
    public static extern void uniffi_rb_client_fn_free_screenstreamer(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes nothing but the status record. Display, frame rate and bitrate all go to start, so a
    /// streamer can exist before it is configured.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_constructor_screenstreamer_new"
    )]
    public static extern IntPtr uniffi_rb_client_fn_constructor_screenstreamer_new(ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// A lowered boolean result, read as 0 or 1 when the status reports success.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_screenstreamer_is_hardware"
    )]
    public static extern sbyte uniffi_rb_client_fn_method_screenstreamer_is_hardware(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Returns a buffer the caller decodes and frees. Reading it does not require the streamer to
    /// have been started, since the entry point takes only the receiver.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_screenstreamer_last_error"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_method_screenstreamer_last_error(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes no arguments, so the request cannot name a display or a stream. It applies to whatever
    /// this streamer is producing.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_screenstreamer_request_keyframe"
    )]
    public static extern void uniffi_rb_client_fn_method_screenstreamer_request_keyframe(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Changes the bitrate of an existing streamer. The value is a 32-bit unsigned number in the
    /// same unit as the bitrate argument of start.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_screenstreamer_set_bitrate"
    )]
    public static extern void uniffi_rb_client_fn_method_screenstreamer_set_bitrate(IntPtr ptr, uint bitrate, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The Host is passed as its raw native pointer, in the same form as the receiver ptr, so the
    /// caller supplies a pointer obtained from the Host constructor or from clone_host. displayId,
    /// fps and bitrate are plain 32-bit values.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_screenstreamer_start"
    )]
    public static extern void uniffi_rb_client_fn_method_screenstreamer_start(IntPtr ptr, IntPtr host, uint displayId, uint fps, uint bitrate, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes only the receiver. It pairs with start but does not release the pointer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_screenstreamer_stop"
    )]
    public static extern void uniffi_rb_client_fn_method_screenstreamer_stop(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The video renderer has the same reference-counted pointer handling as the other objects.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_clone_videorenderer"
    )]
    public static extern IntPtr uniffi_rb_client_fn_clone_videorenderer(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Releases one renderer reference.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_free_videorenderer"
    )]
    public static extern void uniffi_rb_client_fn_free_videorenderer(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes no arguments, so the renderer has nothing to draw on until attach is called.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_constructor_videorenderer_new"
    )]
    public static extern IntPtr uniffi_rb_client_fn_constructor_videorenderer_new(ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// panel is declared as a 64-bit unsigned integer, not IntPtr, so a window or surface handle
    /// must be widened to ulong before the call. In a 32-bit process the upper 32 bits are zero.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_videorenderer_attach"
    )]
    public static extern void uniffi_rb_client_fn_method_videorenderer_attach(IntPtr ptr, ulong panel, uint width, uint height, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The frame is one consumed buffer, and the result is a one-byte boolean reported per frame.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_videorenderer_render"
    )]
    public static extern sbyte uniffi_rb_client_fn_method_videorenderer_render(IntPtr ptr, RustBuffer frame, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Width and height are separate 32-bit values in the same order as in attach.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_videorenderer_resize"
    )]
    public static extern void uniffi_rb_client_fn_method_videorenderer_resize(IntPtr ptr, uint width, uint height, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The viewer follows the same clone and free pairing as the other objects.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_clone_viewer"
    )]
    public static extern IntPtr uniffi_rb_client_fn_clone_viewer(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Releases one viewer reference. It is separate from close, which takes the same receiver.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_free_viewer"
    )]
    public static extern void uniffi_rb_client_fn_free_viewer(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Like the Host constructor, it takes the delegate as a pointer-sized value and returns a new
    /// owned pointer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_constructor_viewer_new"
    )]
    public static extern IntPtr uniffi_rb_client_fn_constructor_viewer_new(IntPtr @delegate, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Returns a uint. When comparing two readings, unchecked uint subtraction keeps the difference
    /// right across a wrap, because 5 minus 4294967290 in unchecked uint arithmetic is 11.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_audio_packets_received"
    )]
    public static extern uint uniffi_rb_client_fn_method_viewer_audio_packets_received(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The path is a consumed buffer, and the result is a 32-bit unsigned value returned at once
    /// rather than through a delegate.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_browse"
    )]
    public static extern uint uniffi_rb_client_fn_method_viewer_browse(IntPtr ptr, RustBuffer path, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The result buffer is owned by the caller: decode it, then free it.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_browse_root_name"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_method_viewer_browse_root_name(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The three can_ queries that follow each return a one-byte boolean and take only the
    /// receiver, so they can be asked at any time the pointer is live.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_can_browse"
    )]
    public static extern sbyte uniffi_rb_client_fn_method_viewer_can_browse(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_can_play_audio"
    )]
    public static extern sbyte uniffi_rb_client_fn_method_viewer_can_play_audio(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Asks whether resolution changes are possible. The change itself is set_resolution further
    /// down.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_can_set_resolution"
    )]
    public static extern sbyte uniffi_rb_client_fn_method_viewer_can_set_resolution(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes only the receiver, so it cannot pick one download out of several.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_cancel_download"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_cancel_download(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Has the same shape as cancel_download but belongs to the outgoing file transfer started by
    /// send_files.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_cancel_files"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_cancel_files(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes only the receiver and does not release it. free_viewer is still a separate, required
    /// step.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_close"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_close(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes three positional buffers: server, sessionToken, hostKey. All have the same C# type, so
    /// their order must be checked by hand.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_connect"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_connect(IntPtr ptr, RustBuffer server, RustBuffer sessionToken, RustBuffer hostKey, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// A lowered boolean result, valid only when the status record reports success.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_connection_lost"
    )]
    public static extern sbyte uniffi_rb_client_fn_method_viewer_connection_lost(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// paths is a serialized list and folder a serialized string. Both are consumed, so the caller
    /// keeps its own copies if it needs them later.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_download"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_download(IntPtr ptr, RustBuffer paths, RustBuffer folder, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Returns a buffer the caller owns and frees after decoding.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_new_session_key"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_method_viewer_new_session_key(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The resolutions list comes back serialized in a caller-owned buffer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_remote_resolutions"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_method_viewer_remote_resolutions(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes no arguments. It is the viewer-side counterpart in name to the streamer's
    /// request_keyframe.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_request_keyframe"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_request_keyframe(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The display id is a plain uint. The viewer delegate's on_displays supplies ids in the same
    /// 32-bit width.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_select_display"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_select_display(IntPtr ptr, uint displayId, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Text is sent in a consumed buffer with the same shape as the host's send_clipboard.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_send_clipboard"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_send_clipboard(IntPtr ptr, RustBuffer text, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// paths is a serialized list. An empty list still needs a valid buffer, because the argument
    /// is a struct passed by value and cannot be null.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_send_files"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_send_files(IntPtr ptr, RustBuffer paths, ref UniffiRustCallStatus _uniffi_out_err);
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_send_input"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_send_input(IntPtr ptr, RustBuffer @event, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// on is a one-byte boolean, 1 to enable and 0 to disable.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_set_audio"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_set_audio(IntPtr ptr, sbyte on, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// force is a one-byte boolean with the same 1 and 0 convention.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_set_force_relay"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_set_force_relay(IntPtr ptr, sbyte force, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Width then height as 32-bit values, in the same order as the host delegate's
    /// on_set_resolution.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_set_resolution"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_set_resolution(IntPtr ptr, uint width, uint height, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The codec list is serialized and consumed by the call.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewer_set_supported_codecs"
    )]
    public static extern void uniffi_rb_client_fn_method_viewer_set_supported_codecs(IntPtr ptr, RustBuffer codecs, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The native ViewerDelegate object has its own clone and free, separate from the managed
    /// callback table.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_clone_viewerdelegate"
    )]
    public static extern IntPtr uniffi_rb_client_fn_clone_viewerdelegate(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Releases one native ViewerDelegate reference.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_free_viewerdelegate"
    )]
    public static extern void uniffi_rb_client_fn_free_viewerdelegate(IntPtr ptr, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Gives native code the address of a ViewerDelegate callback table. As with the host table,
    /// the memory at that address and the delegates behind every slot must stay alive while native
    /// code may call through them.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_init_callback_vtable_viewerdelegate"
    )]
    public static extern void uniffi_rb_client_fn_init_callback_vtable_viewerdelegate(
        ref UniffiVTableCallbackInterfaceViewerDelegate vtable);
    /// <summary>
    /// The viewerdelegate entries take a native delegate pointer and then the arguments of the
    /// matching ViewerDelegate callback delegate. on_status matches Method0.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_status"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_status(IntPtr ptr, RustBuffer status, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// direct comes before securityCode here, and there is no session id, unlike the host
    /// delegate's on_viewer_connected.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_connected"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_connected(IntPtr ptr, sbyte direct, RustBuffer securityCode, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// One buffer carries the whole frame and is consumed by the call.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_frame"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_frame(IntPtr ptr, RustBuffer frame, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The only floating-point argument among these entry points. The round-trip time arrives as a
    /// double in milliseconds, so 12.5 means twelve and a half milliseconds.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_rtt"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_rtt(IntPtr ptr, double milliseconds, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Has the same single reason-buffer shape as the host delegate's on_disconnected.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_closed"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_closed(IntPtr ptr, RustBuffer reason, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes a serialized list plus a current id as a uint, mirroring the host's set_displays in
    /// argument order.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_displays"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_displays(IntPtr ptr, RustBuffer displays, uint current, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// allowed is a one-byte boolean.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_control_allowed"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_control_allowed(IntPtr ptr, sbyte allowed, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Clipboard text as a consumed buffer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_clipboard"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_clipboard(IntPtr ptr, RustBuffer text, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// index and count are 32-bit, while sent and total are 64-bit, so byte totals above 4 GiB fit.
    /// Compute a ratio in double: 1073741824 / 4294967296 is 0 in ulong integer division but 0.25
    /// as double.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_files_progress"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_files_progress(IntPtr ptr, RustBuffer name, uint index, uint count, ulong sent, ulong total, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Here sent and count are uint, unlike the ulong sent and total of the progress call. error is
    /// a serialized buffer, so success or failure is read from its decoded contents.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_files_finished"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_files_finished(IntPtr ptr, uint sent, uint count, RustBuffer error, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Carries four values: req as a uint, then path, entries and error as three buffers. All
    /// buffers are consumed and must be in this order.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_dir_listing"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_dir_listing(IntPtr ptr, uint req, RustBuffer path, RustBuffer entries, RustBuffer error, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Has the same widths as on_files_progress, with 32-bit index and count and 64-bit received
    /// and total, so the same double-based ratio applies.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_download_progress"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_download_progress(IntPtr ptr, RustBuffer name, uint index, uint count, ulong received, ulong total, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes received and count as uint, then folder and error buffers. It is the only finished
    /// call that also reports a folder.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_download_finished"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_download_finished(IntPtr ptr, uint received, uint count, RustBuffer folder, RustBuffer error, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// on is a one-byte boolean and error a serialized buffer, matching Method13.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_method_viewerdelegate_on_audio"
    )]
    public static extern void uniffi_rb_client_fn_method_viewerdelegate_on_audio(IntPtr ptr, sbyte on, RustBuffer error, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Free functions take no receiver pointer. Besides their own parameters, the status record is
    /// their only argument. The returned buffer is caller-owned.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_func_core_version"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_func_core_version(ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Returns a caller-owned buffer. Decode it and free it with ffi_rb_client_rustbuffer_free once
    /// it has been read.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_func_generate_identity_key"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_func_generate_identity_key(ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Maps a 16-bit scan code plus an extended flag to a 16-bit result. extended is a one-byte
    /// boolean, so the same scanCode with extended 0 and with extended 1 are two distinct inputs.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_func_hid_from_windows_scancode"
    )]
    public static extern ushort uniffi_rb_client_fn_func_hid_from_windows_scancode(ushort scanCode, sbyte extended, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The secret goes in as a consumed buffer and the result comes back as a caller-owned one, so
    /// the caller handles two buffers with opposite ownership in a single call.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_func_identity_public_key"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_func_identity_public_key(RustBuffer secret, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes no arguments and returns a caller-owned buffer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_func_network_info"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_func_network_info(ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes two consumed buffers and returns a plain uint, so no result buffer has to be freed.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_func_wake"
    )]
    public static extern uint uniffi_rb_client_fn_func_wake(RustBuffer server, RustBuffer wakeToken, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The display list comes back serialized in a caller-owned buffer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_func_windows_displays"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_func_windows_displays(ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes no arguments and returns a caller-owned buffer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_func_windows_input_desktop"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_func_windows_input_desktop(ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// The display id goes in as a uint and a one-byte boolean comes back.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_func_windows_make_primary"
    )]
    public static extern sbyte uniffi_rb_client_fn_func_windows_make_primary(uint displayId, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Returns nothing, so only the status record shows whether the restore failed.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_func_windows_restore_resolution"
    )]
    public static extern void uniffi_rb_client_fn_func_windows_restore_resolution(uint displayId, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Unlike the void restore call, this one returns a buffer, which the caller decodes and then
    /// frees.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_func_windows_set_resolution"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_func_windows_set_resolution(uint displayId, uint width, uint height, ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Takes no arguments and returns a caller-owned buffer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_fn_func_windows_virtual_display"
    )]
    public static extern RustBuffer uniffi_rb_client_fn_func_windows_virtual_display(ref UniffiRustCallStatus _uniffi_out_err);
    /// <summary>
    /// Allocates a native buffer of size bytes for the caller to fill. Allocating on the native
    /// side is what allows the buffer to be handed to a later native call by value and released
    /// there.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rustbuffer_alloc"
    )]
    public static extern RustBuffer ffi_rb_client_rustbuffer_alloc(
        ulong size, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// Copies the bytes described by a ForeignBytes into a new native buffer. The ForeignBytes only
    /// has to stay valid during this call, so memory pinned for it can be unpinned once the call
    /// returns.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rustbuffer_from_bytes"
    )]
    public static extern RustBuffer ffi_rb_client_rustbuffer_from_bytes(
        ForeignBytes bytes, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// Releases a buffer the managed side owns, such as one returned by a function above. A buffer
    /// already handed to a native call by value must not also be freed here.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rustbuffer_free"
    )]
    public static extern void ffi_rb_client_rustbuffer_free(RustBuffer buf, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// Grows a buffer by additional bytes. The result replaces the buffer passed in, so the caller
    /// continues with the returned value and not the argument.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rustbuffer_reserve"
    )]
    public static extern RustBuffer ffi_rb_client_rustbuffer_reserve(
        RustBuffer buf, ulong additional, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// Each result type has its own async family of four functions. poll registers callback with
    /// callbackData and is repeated each time the continuation reports not ready. complete then
    /// reads the value and status, and free releases the handle. callback is a raw function
    /// pointer, so its delegate must stay reachable until it has been invoked.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_u8"
    )]
    public static extern void ffi_rb_client_rust_future_poll_u8(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    /// <summary>
    /// Asks an unfinished future to stop. Cancelling does not release the handle, so free is still
    /// required.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_u8"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_u8(IntPtr handle);

    /// <summary>
    /// After free the handle is dead. complete must therefore run before free, and neither poll nor
    /// complete may follow it.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_u8"
    )]
    public static extern void ffi_rb_client_rust_future_free_u8(IntPtr handle);

    /// <summary>
    /// u8 maps to byte. The returned value is meaningful only when the status record reports
    /// success.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_u8"
    )]
    public static extern byte ffi_rb_client_rust_future_complete_u8(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// Follows the same protocol with a signed 8-bit result. A handle must be driven by the family
    /// whose result type matches its future, so a u8 handle is not passed to the i8 functions.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_i8"
    )]
    public static extern void ffi_rb_client_rust_future_poll_i8(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    /// <summary>
    /// Cancel for the i8 family. free_i8 still follows.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_i8"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_i8(IntPtr handle);

    /// <summary>
    /// Releases an i8 future handle. It must come after complete_i8.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_i8"
    )]
    public static extern void ffi_rb_client_rust_future_free_i8(IntPtr handle);

    /// <summary>
    /// i8 maps to sbyte, the same one-byte width used for lowered booleans in the synchronous calls
    /// above.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_i8"
    )]
    public static extern sbyte ffi_rb_client_rust_future_complete_i8(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// The 16-bit unsigned family, with the same poll, complete and free sequence.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_u16"
    )]
    public static extern void ffi_rb_client_rust_future_poll_u16(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_u16"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_u16(IntPtr handle);

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_u16"
    )]
    public static extern void ffi_rb_client_rust_future_free_u16(IntPtr handle);

    /// <summary>
    /// u16 maps to ushort and i16 maps to short. The declared C# return width must equal the native
    /// one, or the value is read from the wrong number of bits.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_u16"
    )]
    public static extern ushort ffi_rb_client_rust_future_complete_u16(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// The 16-bit signed family.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_i16"
    )]
    public static extern void ffi_rb_client_rust_future_poll_i16(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_i16"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_i16(IntPtr handle);

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_i16"
    )]
    public static extern void ffi_rb_client_rust_future_free_i16(IntPtr handle);

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_i16"
    )]
    public static extern short ffi_rb_client_rust_future_complete_i16(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// The 32-bit unsigned family.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_u32"
    )]
    public static extern void ffi_rb_client_rust_future_poll_u32(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_u32"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_u32(IntPtr handle);

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_u32"
    )]
    public static extern void ffi_rb_client_rust_future_free_u32(IntPtr handle);

    /// <summary>
    /// u32 maps to uint, the same width as the display ids and counts used by the synchronous
    /// calls.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_u32"
    )]
    public static extern uint ffi_rb_client_rust_future_complete_u32(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// The 32-bit signed family.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_i32"
    )]
    public static extern void ffi_rb_client_rust_future_poll_i32(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_i32"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_i32(IntPtr handle);

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_i32"
    )]
    public static extern void ffi_rb_client_rust_future_free_i32(IntPtr handle);

    /// <summary>
    /// i32 maps to int.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_i32"
    )]
    public static extern int ffi_rb_client_rust_future_complete_i32(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// The 64-bit unsigned family.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_u64"
    )]
    public static extern void ffi_rb_client_rust_future_poll_u64(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_u64"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_u64(IntPtr handle);

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_u64"
    )]
    public static extern void ffi_rb_client_rust_future_free_u64(IntPtr handle);

    /// <summary>
    /// u64 maps to ulong. On a 32-bit process the value still arrives as a full 64-bit return.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_u64"
    )]
    public static extern ulong ffi_rb_client_rust_future_complete_u64(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// The 64-bit signed family.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_i64"
    )]
    public static extern void ffi_rb_client_rust_future_poll_i64(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_i64"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_i64(IntPtr handle);

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_i64"
    )]
    public static extern void ffi_rb_client_rust_future_free_i64(IntPtr handle);

    /// <summary>
    /// i64 maps to long.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_i64"
    )]
    public static extern long ffi_rb_client_rust_future_complete_i64(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// The 32-bit floating-point family.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_f32"
    )]
    public static extern void ffi_rb_client_rust_future_poll_f32(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_f32"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_f32(IntPtr handle);

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_f32"
    )]
    public static extern void ffi_rb_client_rust_future_free_f32(IntPtr handle);

    /// <summary>
    /// f32 maps to float. Declaring double here for an f32 result would read the wrong bits,
    /// because the return type must match exactly and is not widened.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_f32"
    )]
    public static extern float ffi_rb_client_rust_future_complete_f32(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// The 64-bit floating-point family.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_f64"
    )]
    public static extern void ffi_rb_client_rust_future_poll_f64(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_f64"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_f64(IntPtr handle);

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_f64"
    )]
    public static extern void ffi_rb_client_rust_future_free_f64(IntPtr handle);

    /// <summary>
    /// f64 maps to double.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_f64"
    )]
    public static extern double ffi_rb_client_rust_future_complete_f64(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// The family for futures that produce an object pointer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_pointer"
    )]
    public static extern void ffi_rb_client_rust_future_poll_pointer(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_pointer"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_pointer(IntPtr handle);

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_pointer"
    )]
    public static extern void ffi_rb_client_rust_future_free_pointer(IntPtr handle);

    /// <summary>
    /// The returned pointer belongs to the caller like a constructor result, and is later released
    /// through that object's free function.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_pointer"
    )]
    public static extern IntPtr ffi_rb_client_rust_future_complete_pointer(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// The family for futures whose result is a serialized buffer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_rust_buffer"
    )]
    public static extern void ffi_rb_client_rust_future_poll_rust_buffer(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_rust_buffer"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_rust_buffer(IntPtr handle);

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_rust_buffer"
    )]
    public static extern void ffi_rb_client_rust_future_free_rust_buffer(IntPtr handle);

    /// <summary>
    /// The returned buffer is caller-owned: decode it, then release it with
    /// ffi_rb_client_rustbuffer_free.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_rust_buffer"
    )]
    public static extern RustBuffer ffi_rb_client_rust_future_complete_rust_buffer(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// The family for futures without a result value.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_poll_void"
    )]
    public static extern void ffi_rb_client_rust_future_poll_void(
        IntPtr handle, IntPtr callback, IntPtr callbackData
    );

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_cancel_void"
    )]
    public static extern void ffi_rb_client_rust_future_cancel_void(IntPtr handle);

    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_free_void"
    )]
    public static extern void ffi_rb_client_rust_future_free_void(IntPtr handle);

    /// <summary>
    /// Returns nothing, but the status record still reports success or failure, so complete_void is
    /// called before free_void even though no value is read.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_rust_future_complete_void"
    )]
    public static extern void ffi_rb_client_rust_future_complete_void(
        IntPtr handle, ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// Each checksum export takes no arguments and returns a 16-bit value that
    /// uniffiCheckApiChecksums compares with a constant. There is one for every func, method and
    /// constructor entry above, and none for the clone, free, vtable, buffer or future helpers.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_func_core_version"
    )]
    public static extern ushort uniffi_rb_client_checksum_func_core_version(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_func_generate_identity_key"
    )]
    public static extern ushort uniffi_rb_client_checksum_func_generate_identity_key(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_func_hid_from_windows_scancode"
    )]
    public static extern ushort uniffi_rb_client_checksum_func_hid_from_windows_scancode(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_func_identity_public_key"
    )]
    public static extern ushort uniffi_rb_client_checksum_func_identity_public_key(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_func_network_info"
    )]
    public static extern ushort uniffi_rb_client_checksum_func_network_info(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_func_wake"
    )]
    public static extern ushort uniffi_rb_client_checksum_func_wake(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_func_windows_displays"
    )]
    public static extern ushort uniffi_rb_client_checksum_func_windows_displays(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_func_windows_input_desktop"
    )]
    public static extern ushort uniffi_rb_client_checksum_func_windows_input_desktop(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_func_windows_make_primary"
    )]
    public static extern ushort uniffi_rb_client_checksum_func_windows_make_primary(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_func_windows_restore_resolution"
    )]
    public static extern ushort uniffi_rb_client_checksum_func_windows_restore_resolution(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_func_windows_set_resolution"
    )]
    public static extern ushort uniffi_rb_client_checksum_func_windows_set_resolution(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_func_windows_virtual_display"
    )]
    public static extern ushort uniffi_rb_client_checksum_func_windows_virtual_display(
        );
    /// <summary>
    /// Method checksums are grouped by object in the same order as the method entries: Host first,
    /// then HostDelegate, InputInjector, ScreenStreamer, VideoRenderer, Viewer and ViewerDelegate.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_host_accept"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_host_accept(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_host_disconnect_viewer"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_host_disconnect_viewer(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_host_has_viewer"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_host_has_viewer(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_host_push_audio"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_host_push_audio(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_host_reject"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_host_reject(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_host_send_clipboard"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_host_send_clipboard(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_host_send_frame"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_host_send_frame(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_host_set_control_allowed"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_host_set_control_allowed(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_host_set_displays"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_host_set_displays(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_host_set_resolutions"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_host_set_resolutions(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_host_start"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_host_start(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_host_stop"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_host_stop(
        );
    /// <summary>
    /// HostDelegate methods have checksums too, and they are checked before the static constructor
    /// calls Register.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_registered"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_registered(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_incoming"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_incoming(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_viewer_connected"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_viewer_connected(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_viewer_disconnected"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_viewer_disconnected(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_keyframe_requested"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_keyframe_requested(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_error"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_error(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_disconnected"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_disconnected(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_input"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_input(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_clipboard"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_clipboard(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_select_display"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_select_display(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_can_change_resolution"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_can_change_resolution(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_set_resolution"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_set_resolution(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_incoming_files_folder"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_incoming_files_folder(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_files_received"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_files_received(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_shared_files_root"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_shared_files_root(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_files_downloaded"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_files_downloaded(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_audio_allowed"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_audio_allowed(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_hostdelegate_on_audio_sending"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_hostdelegate_on_audio_sending(
        );
    /// <summary>
    /// The two InputInjector method checksums; the injector constructor's checksum comes with the
    /// other constructors at the end.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_inputinjector_inject"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_inputinjector_inject(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_inputinjector_set_display"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_inputinjector_set_display(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_screenstreamer_is_hardware"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_screenstreamer_is_hardware(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_screenstreamer_last_error"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_screenstreamer_last_error(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_screenstreamer_request_keyframe"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_screenstreamer_request_keyframe(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_screenstreamer_set_bitrate"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_screenstreamer_set_bitrate(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_screenstreamer_start"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_screenstreamer_start(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_screenstreamer_stop"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_screenstreamer_stop(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_videorenderer_attach"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_videorenderer_attach(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_videorenderer_render"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_videorenderer_render(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_videorenderer_resize"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_videorenderer_resize(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_audio_packets_received"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_audio_packets_received(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_browse"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_browse(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_browse_root_name"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_browse_root_name(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_can_browse"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_can_browse(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_can_play_audio"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_can_play_audio(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_can_set_resolution"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_can_set_resolution(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_cancel_download"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_cancel_download(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_cancel_files"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_cancel_files(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_close"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_close(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_connect"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_connect(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_connection_lost"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_connection_lost(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_download"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_download(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_new_session_key"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_new_session_key(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_remote_resolutions"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_remote_resolutions(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_request_keyframe"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_request_keyframe(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_select_display"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_select_display(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_send_clipboard"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_send_clipboard(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_send_files"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_send_files(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_send_input"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_send_input(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_set_audio"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_set_audio(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_set_force_relay"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_set_force_relay(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_set_resolution"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_set_resolution(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewer_set_supported_codecs"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewer_set_supported_codecs(
        );
    /// <summary>
    /// ViewerDelegate method checksums, the last of the method groups.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_status"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_status(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_connected"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_connected(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_frame"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_frame(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_rtt"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_rtt(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_closed"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_closed(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_displays"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_displays(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_control_allowed"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_control_allowed(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_clipboard"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_clipboard(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_files_progress"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_files_progress(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_files_finished"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_files_finished(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_dir_listing"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_dir_listing(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_download_progress"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_download_progress(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_download_finished"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_download_finished(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_method_viewerdelegate_on_audio"
    )]
    public static extern ushort uniffi_rb_client_checksum_method_viewerdelegate_on_audio(
        );
    /// <summary>
    /// The five constructor checksums, one per object type that has a constructor entry: Host,
    /// InputInjector, ScreenStreamer, VideoRenderer and Viewer.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_constructor_host_new"
    )]
    public static extern ushort uniffi_rb_client_checksum_constructor_host_new(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_constructor_inputinjector_new"
    )]
    public static extern ushort uniffi_rb_client_checksum_constructor_inputinjector_new(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_constructor_screenstreamer_new"
    )]
    public static extern ushort uniffi_rb_client_checksum_constructor_screenstreamer_new(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_constructor_videorenderer_new"
    )]
    public static extern ushort uniffi_rb_client_checksum_constructor_videorenderer_new(
        );
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "uniffi_rb_client_checksum_constructor_viewer_new"
    )]
    public static extern ushort uniffi_rb_client_checksum_constructor_viewer_new(
        );
    /// <summary>
    /// Returns a plain uint with no status record. This is what lets it be read before anything
    /// else about the library is relied on. uniffiCheckContractApiVersion compares it with 29.
    /// </summary>
    [DllImport("rb_client",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = "ffi_rb_client_uniffi_contract_version"
    )]
    public static extern uint ffi_rb_client_uniffi_contract_version(

        );

    /// <summary>
    /// Order matters: version first, then checksums, then the two Register calls. A library with
    /// the wrong contract version fails with the version message rather than a checksum or
    /// entry-point error. If the library file cannot be loaded, the first extern call here throws
    /// DllNotFoundException, and the runtime wraps it in TypeInitializationException like any
    /// exception from this constructor.
    /// </summary>
    static _UniFFILib() {
        // Runs first because it is the only check that does not depend on the per-function
        // checksum entry points matching.
        uniffiCheckContractApiVersion();
        // Reached only if the version matched. A missing checksum export would surface here as
        // EntryPointNotFoundException.
        uniffiCheckApiChecksums();
        // Runs only after both checks pass. If either check throws, neither Register call happens
        // from here.
        UniffiCallbackInterfaceHostDelegate.Register();
        // The viewer callback type is registered second. The runtime runs a static constructor
        // once even under concurrent first access, so neither registration repeats.
        UniffiCallbackInterfaceViewerDelegate.Register();
    }

    /// <summary>
    /// Rejects any library whose reported contract version is not the one these declarations were
    /// written against.
    /// </summary>
    private static void uniffiCheckContractApiVersion() {
        // Calling an extern from inside the static constructor does not rerun it. The runtime lets
        // the initializing thread use the class's members while its initializer is still in
        // progress.
        var scaffolding_contract_version = ffi_rb_client_uniffi_contract_version();
        
        // Exact equality with no accepted range, so 28 and 30 are rejected alike. A library
        // returning 30 produces the message: uniffi bindings expected version `29`, library
        // returned `30`.
        if (29 != scaffolding_contract_version) {
            // Thrown from the static constructor's call chain, so callers see it as the inner
            // exception of a TypeInitializationException.
            throw new UniffiContractVersionException($"uniffi.rb_client: uniffi bindings expected version `29`, library returned `{scaffolding_contract_version}`");
        }
    }

    /// <summary>
    /// Compares every checksum export with its recorded constant and stops at the first mismatch,
    /// so a run reports at most one mismatch even when several functions differ. The order is
    /// funcs, then methods grouped by object, then constructors.
    /// </summary>
    private static void uniffiCheckApiChecksums() {
        // Each check reads its checksum once and compares it for exact equality. The constants
        // have no meaning here beyond that comparison.
        var checksum_func_core_version = uniffi_rb_client_checksum_func_core_version();
        // Any returned value other than 59297 throws. For example, if the library returned 12345,
        // the message would name uniffi_rb_client_checksum_func_core_version and show both 59297
        // and 12345.
        if (checksum_func_core_version != 59297) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_func_core_version` checksum `59297`, library returned `{checksum_func_core_version}`");
        }
        var checksum_func_generate_identity_key = uniffi_rb_client_checksum_func_generate_identity_key();
        if (checksum_func_generate_identity_key != 5953) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_func_generate_identity_key` checksum `5953`, library returned `{checksum_func_generate_identity_key}`");
        }
        var checksum_func_hid_from_windows_scancode = uniffi_rb_client_checksum_func_hid_from_windows_scancode();
        if (checksum_func_hid_from_windows_scancode != 20437) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_func_hid_from_windows_scancode` checksum `20437`, library returned `{checksum_func_hid_from_windows_scancode}`");
        }
        var checksum_func_identity_public_key = uniffi_rb_client_checksum_func_identity_public_key();
        if (checksum_func_identity_public_key != 27417) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_func_identity_public_key` checksum `27417`, library returned `{checksum_func_identity_public_key}`");
        }
        var checksum_func_network_info = uniffi_rb_client_checksum_func_network_info();
        if (checksum_func_network_info != 50867) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_func_network_info` checksum `50867`, library returned `{checksum_func_network_info}`");
        }
        var checksum_func_wake = uniffi_rb_client_checksum_func_wake();
        if (checksum_func_wake != 39005) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_func_wake` checksum `39005`, library returned `{checksum_func_wake}`");
        }
        var checksum_func_windows_displays = uniffi_rb_client_checksum_func_windows_displays();
        if (checksum_func_windows_displays != 24187) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_func_windows_displays` checksum `24187`, library returned `{checksum_func_windows_displays}`");
        }
        var checksum_func_windows_input_desktop = uniffi_rb_client_checksum_func_windows_input_desktop();
        if (checksum_func_windows_input_desktop != 64829) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_func_windows_input_desktop` checksum `64829`, library returned `{checksum_func_windows_input_desktop}`");
        }
        var checksum_func_windows_make_primary = uniffi_rb_client_checksum_func_windows_make_primary();
        if (checksum_func_windows_make_primary != 21682) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_func_windows_make_primary` checksum `21682`, library returned `{checksum_func_windows_make_primary}`");
        }
        var checksum_func_windows_restore_resolution = uniffi_rb_client_checksum_func_windows_restore_resolution();
        if (checksum_func_windows_restore_resolution != 48165) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_func_windows_restore_resolution` checksum `48165`, library returned `{checksum_func_windows_restore_resolution}`");
        }
        var checksum_func_windows_set_resolution = uniffi_rb_client_checksum_func_windows_set_resolution();
        if (checksum_func_windows_set_resolution != 64993) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_func_windows_set_resolution` checksum `64993`, library returned `{checksum_func_windows_set_resolution}`");
        }
        var checksum_func_windows_virtual_display = uniffi_rb_client_checksum_func_windows_virtual_display();
        if (checksum_func_windows_virtual_display != 11843) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_func_windows_virtual_display` checksum `11843`, library returned `{checksum_func_windows_virtual_display}`");
        }
        
        // Method checksums start here. Because a throw ends the method, reaching this line means
        // all twelve func checksums matched.
        var checksum_method_host_accept = uniffi_rb_client_checksum_method_host_accept();
        if (checksum_method_host_accept != 54982) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_host_accept` checksum `54982`, library returned `{checksum_method_host_accept}`");
        }
        var checksum_method_host_disconnect_viewer = uniffi_rb_client_checksum_method_host_disconnect_viewer();
        if (checksum_method_host_disconnect_viewer != 39700) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_host_disconnect_viewer` checksum `39700`, library returned `{checksum_method_host_disconnect_viewer}`");
        }
        var checksum_method_host_has_viewer = uniffi_rb_client_checksum_method_host_has_viewer();
        if (checksum_method_host_has_viewer != 29031) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_host_has_viewer` checksum `29031`, library returned `{checksum_method_host_has_viewer}`");
        }
        var checksum_method_host_push_audio = uniffi_rb_client_checksum_method_host_push_audio();
        if (checksum_method_host_push_audio != 41320) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_host_push_audio` checksum `41320`, library returned `{checksum_method_host_push_audio}`");
        }
        var checksum_method_host_reject = uniffi_rb_client_checksum_method_host_reject();
        if (checksum_method_host_reject != 46206) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_host_reject` checksum `46206`, library returned `{checksum_method_host_reject}`");
        }
        var checksum_method_host_send_clipboard = uniffi_rb_client_checksum_method_host_send_clipboard();
        if (checksum_method_host_send_clipboard != 35764) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_host_send_clipboard` checksum `35764`, library returned `{checksum_method_host_send_clipboard}`");
        }
        var checksum_method_host_send_frame = uniffi_rb_client_checksum_method_host_send_frame();
        if (checksum_method_host_send_frame != 18516) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_host_send_frame` checksum `18516`, library returned `{checksum_method_host_send_frame}`");
        }
        var checksum_method_host_set_control_allowed = uniffi_rb_client_checksum_method_host_set_control_allowed();
        if (checksum_method_host_set_control_allowed != 21237) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_host_set_control_allowed` checksum `21237`, library returned `{checksum_method_host_set_control_allowed}`");
        }
        var checksum_method_host_set_displays = uniffi_rb_client_checksum_method_host_set_displays();
        if (checksum_method_host_set_displays != 22674) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_host_set_displays` checksum `22674`, library returned `{checksum_method_host_set_displays}`");
        }
        var checksum_method_host_set_resolutions = uniffi_rb_client_checksum_method_host_set_resolutions();
        if (checksum_method_host_set_resolutions != 18308) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_host_set_resolutions` checksum `18308`, library returned `{checksum_method_host_set_resolutions}`");
        }
        var checksum_method_host_start = uniffi_rb_client_checksum_method_host_start();
        if (checksum_method_host_start != 46750) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_host_start` checksum `46750`, library returned `{checksum_method_host_start}`");
        }
        // A small constant such as 441 is compared the same way as the five-digit ones. The type
        // is ushort, so every expected value lies between 0 and 65535.
        var checksum_method_host_stop = uniffi_rb_client_checksum_method_host_stop();
        if (checksum_method_host_stop != 441) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_host_stop` checksum `441`, library returned `{checksum_method_host_stop}`");
        }
        // HostDelegate checks begin. A mismatch here throws before Register runs, so no callback
        // table is installed against such a library from the static constructor.
        var checksum_method_hostdelegate_on_registered = uniffi_rb_client_checksum_method_hostdelegate_on_registered();
        if (checksum_method_hostdelegate_on_registered != 50529) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_registered` checksum `50529`, library returned `{checksum_method_hostdelegate_on_registered}`");
        }
        var checksum_method_hostdelegate_on_incoming = uniffi_rb_client_checksum_method_hostdelegate_on_incoming();
        if (checksum_method_hostdelegate_on_incoming != 25106) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_incoming` checksum `25106`, library returned `{checksum_method_hostdelegate_on_incoming}`");
        }
        var checksum_method_hostdelegate_on_viewer_connected = uniffi_rb_client_checksum_method_hostdelegate_on_viewer_connected();
        if (checksum_method_hostdelegate_on_viewer_connected != 3619) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_viewer_connected` checksum `3619`, library returned `{checksum_method_hostdelegate_on_viewer_connected}`");
        }
        var checksum_method_hostdelegate_on_viewer_disconnected = uniffi_rb_client_checksum_method_hostdelegate_on_viewer_disconnected();
        if (checksum_method_hostdelegate_on_viewer_disconnected != 59347) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_viewer_disconnected` checksum `59347`, library returned `{checksum_method_hostdelegate_on_viewer_disconnected}`");
        }
        var checksum_method_hostdelegate_on_keyframe_requested = uniffi_rb_client_checksum_method_hostdelegate_on_keyframe_requested();
        if (checksum_method_hostdelegate_on_keyframe_requested != 48639) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_keyframe_requested` checksum `48639`, library returned `{checksum_method_hostdelegate_on_keyframe_requested}`");
        }
        var checksum_method_hostdelegate_on_error = uniffi_rb_client_checksum_method_hostdelegate_on_error();
        if (checksum_method_hostdelegate_on_error != 16056) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_error` checksum `16056`, library returned `{checksum_method_hostdelegate_on_error}`");
        }
        var checksum_method_hostdelegate_on_disconnected = uniffi_rb_client_checksum_method_hostdelegate_on_disconnected();
        if (checksum_method_hostdelegate_on_disconnected != 2321) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_disconnected` checksum `2321`, library returned `{checksum_method_hostdelegate_on_disconnected}`");
        }
        var checksum_method_hostdelegate_on_input = uniffi_rb_client_checksum_method_hostdelegate_on_input();
        if (checksum_method_hostdelegate_on_input != 1693) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_input` checksum `1693`, library returned `{checksum_method_hostdelegate_on_input}`");
        }
        var checksum_method_hostdelegate_on_clipboard = uniffi_rb_client_checksum_method_hostdelegate_on_clipboard();
        if (checksum_method_hostdelegate_on_clipboard != 59451) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_clipboard` checksum `59451`, library returned `{checksum_method_hostdelegate_on_clipboard}`");
        }
        var checksum_method_hostdelegate_on_select_display = uniffi_rb_client_checksum_method_hostdelegate_on_select_display();
        if (checksum_method_hostdelegate_on_select_display != 25359) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_select_display` checksum `25359`, library returned `{checksum_method_hostdelegate_on_select_display}`");
        }
        var checksum_method_hostdelegate_can_change_resolution = uniffi_rb_client_checksum_method_hostdelegate_can_change_resolution();
        if (checksum_method_hostdelegate_can_change_resolution != 39757) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_can_change_resolution` checksum `39757`, library returned `{checksum_method_hostdelegate_can_change_resolution}`");
        }
        var checksum_method_hostdelegate_on_set_resolution = uniffi_rb_client_checksum_method_hostdelegate_on_set_resolution();
        if (checksum_method_hostdelegate_on_set_resolution != 5514) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_set_resolution` checksum `5514`, library returned `{checksum_method_hostdelegate_on_set_resolution}`");
        }
        var checksum_method_hostdelegate_incoming_files_folder = uniffi_rb_client_checksum_method_hostdelegate_incoming_files_folder();
        if (checksum_method_hostdelegate_incoming_files_folder != 10697) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_incoming_files_folder` checksum `10697`, library returned `{checksum_method_hostdelegate_incoming_files_folder}`");
        }
        var checksum_method_hostdelegate_on_files_received = uniffi_rb_client_checksum_method_hostdelegate_on_files_received();
        if (checksum_method_hostdelegate_on_files_received != 959) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_files_received` checksum `959`, library returned `{checksum_method_hostdelegate_on_files_received}`");
        }
        var checksum_method_hostdelegate_shared_files_root = uniffi_rb_client_checksum_method_hostdelegate_shared_files_root();
        if (checksum_method_hostdelegate_shared_files_root != 16598) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_shared_files_root` checksum `16598`, library returned `{checksum_method_hostdelegate_shared_files_root}`");
        }
        var checksum_method_hostdelegate_on_files_downloaded = uniffi_rb_client_checksum_method_hostdelegate_on_files_downloaded();
        if (checksum_method_hostdelegate_on_files_downloaded != 29646) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_files_downloaded` checksum `29646`, library returned `{checksum_method_hostdelegate_on_files_downloaded}`");
        }
        var checksum_method_hostdelegate_audio_allowed = uniffi_rb_client_checksum_method_hostdelegate_audio_allowed();
        if (checksum_method_hostdelegate_audio_allowed != 49620) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_audio_allowed` checksum `49620`, library returned `{checksum_method_hostdelegate_audio_allowed}`");
        }
        var checksum_method_hostdelegate_on_audio_sending = uniffi_rb_client_checksum_method_hostdelegate_on_audio_sending();
        if (checksum_method_hostdelegate_on_audio_sending != 29088) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_hostdelegate_on_audio_sending` checksum `29088`, library returned `{checksum_method_hostdelegate_on_audio_sending}`");
        }
        // The two InputInjector method checks.
        var checksum_method_inputinjector_inject = uniffi_rb_client_checksum_method_inputinjector_inject();
        if (checksum_method_inputinjector_inject != 65529) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_inputinjector_inject` checksum `65529`, library returned `{checksum_method_inputinjector_inject}`");
        }
        var checksum_method_inputinjector_set_display = uniffi_rb_client_checksum_method_inputinjector_set_display();
        if (checksum_method_inputinjector_set_display != 37301) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_inputinjector_set_display` checksum `37301`, library returned `{checksum_method_inputinjector_set_display}`");
        }
        // Six ScreenStreamer method checks, in the same order as their entry points.
        var checksum_method_screenstreamer_is_hardware = uniffi_rb_client_checksum_method_screenstreamer_is_hardware();
        if (checksum_method_screenstreamer_is_hardware != 30385) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_screenstreamer_is_hardware` checksum `30385`, library returned `{checksum_method_screenstreamer_is_hardware}`");
        }
        var checksum_method_screenstreamer_last_error = uniffi_rb_client_checksum_method_screenstreamer_last_error();
        if (checksum_method_screenstreamer_last_error != 57722) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_screenstreamer_last_error` checksum `57722`, library returned `{checksum_method_screenstreamer_last_error}`");
        }
        var checksum_method_screenstreamer_request_keyframe = uniffi_rb_client_checksum_method_screenstreamer_request_keyframe();
        if (checksum_method_screenstreamer_request_keyframe != 10476) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_screenstreamer_request_keyframe` checksum `10476`, library returned `{checksum_method_screenstreamer_request_keyframe}`");
        }
        var checksum_method_screenstreamer_set_bitrate = uniffi_rb_client_checksum_method_screenstreamer_set_bitrate();
        if (checksum_method_screenstreamer_set_bitrate != 52597) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_screenstreamer_set_bitrate` checksum `52597`, library returned `{checksum_method_screenstreamer_set_bitrate}`");
        }
        var checksum_method_screenstreamer_start = uniffi_rb_client_checksum_method_screenstreamer_start();
        if (checksum_method_screenstreamer_start != 57895) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_screenstreamer_start` checksum `57895`, library returned `{checksum_method_screenstreamer_start}`");
        }
        var checksum_method_screenstreamer_stop = uniffi_rb_client_checksum_method_screenstreamer_stop();
        if (checksum_method_screenstreamer_stop != 34413) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_screenstreamer_stop` checksum `34413`, library returned `{checksum_method_screenstreamer_stop}`");
        }
        // Three VideoRenderer method checks.
        var checksum_method_videorenderer_attach = uniffi_rb_client_checksum_method_videorenderer_attach();
        if (checksum_method_videorenderer_attach != 17324) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_videorenderer_attach` checksum `17324`, library returned `{checksum_method_videorenderer_attach}`");
        }
        var checksum_method_videorenderer_render = uniffi_rb_client_checksum_method_videorenderer_render();
        if (checksum_method_videorenderer_render != 36319) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_videorenderer_render` checksum `36319`, library returned `{checksum_method_videorenderer_render}`");
        }
        var checksum_method_videorenderer_resize = uniffi_rb_client_checksum_method_videorenderer_resize();
        if (checksum_method_videorenderer_resize != 22254) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_videorenderer_resize` checksum `22254`, library returned `{checksum_method_videorenderer_resize}`");
        }
        // Twenty-three Viewer method checks follow, from audio_packets_received to
        // set_supported_codecs.
        var checksum_method_viewer_audio_packets_received = uniffi_rb_client_checksum_method_viewer_audio_packets_received();
        if (checksum_method_viewer_audio_packets_received != 17755) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_audio_packets_received` checksum `17755`, library returned `{checksum_method_viewer_audio_packets_received}`");
        }
        var checksum_method_viewer_browse = uniffi_rb_client_checksum_method_viewer_browse();
        if (checksum_method_viewer_browse != 52538) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_browse` checksum `52538`, library returned `{checksum_method_viewer_browse}`");
        }
        var checksum_method_viewer_browse_root_name = uniffi_rb_client_checksum_method_viewer_browse_root_name();
        if (checksum_method_viewer_browse_root_name != 31815) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_browse_root_name` checksum `31815`, library returned `{checksum_method_viewer_browse_root_name}`");
        }
        var checksum_method_viewer_can_browse = uniffi_rb_client_checksum_method_viewer_can_browse();
        if (checksum_method_viewer_can_browse != 3066) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_can_browse` checksum `3066`, library returned `{checksum_method_viewer_can_browse}`");
        }
        var checksum_method_viewer_can_play_audio = uniffi_rb_client_checksum_method_viewer_can_play_audio();
        if (checksum_method_viewer_can_play_audio != 17257) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_can_play_audio` checksum `17257`, library returned `{checksum_method_viewer_can_play_audio}`");
        }
        var checksum_method_viewer_can_set_resolution = uniffi_rb_client_checksum_method_viewer_can_set_resolution();
        if (checksum_method_viewer_can_set_resolution != 56790) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_can_set_resolution` checksum `56790`, library returned `{checksum_method_viewer_can_set_resolution}`");
        }
        var checksum_method_viewer_cancel_download = uniffi_rb_client_checksum_method_viewer_cancel_download();
        if (checksum_method_viewer_cancel_download != 63786) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_cancel_download` checksum `63786`, library returned `{checksum_method_viewer_cancel_download}`");
        }
        var checksum_method_viewer_cancel_files = uniffi_rb_client_checksum_method_viewer_cancel_files();
        if (checksum_method_viewer_cancel_files != 7357) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_cancel_files` checksum `7357`, library returned `{checksum_method_viewer_cancel_files}`");
        }
        var checksum_method_viewer_close = uniffi_rb_client_checksum_method_viewer_close();
        if (checksum_method_viewer_close != 27358) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_close` checksum `27358`, library returned `{checksum_method_viewer_close}`");
        }
        var checksum_method_viewer_connect = uniffi_rb_client_checksum_method_viewer_connect();
        if (checksum_method_viewer_connect != 20942) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_connect` checksum `20942`, library returned `{checksum_method_viewer_connect}`");
        }
        var checksum_method_viewer_connection_lost = uniffi_rb_client_checksum_method_viewer_connection_lost();
        if (checksum_method_viewer_connection_lost != 22088) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_connection_lost` checksum `22088`, library returned `{checksum_method_viewer_connection_lost}`");
        }
        var checksum_method_viewer_download = uniffi_rb_client_checksum_method_viewer_download();
        if (checksum_method_viewer_download != 19949) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_download` checksum `19949`, library returned `{checksum_method_viewer_download}`");
        }
        var checksum_method_viewer_new_session_key = uniffi_rb_client_checksum_method_viewer_new_session_key();
        if (checksum_method_viewer_new_session_key != 7585) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_new_session_key` checksum `7585`, library returned `{checksum_method_viewer_new_session_key}`");
        }
        var checksum_method_viewer_remote_resolutions = uniffi_rb_client_checksum_method_viewer_remote_resolutions();
        if (checksum_method_viewer_remote_resolutions != 60180) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_remote_resolutions` checksum `60180`, library returned `{checksum_method_viewer_remote_resolutions}`");
        }
        var checksum_method_viewer_request_keyframe = uniffi_rb_client_checksum_method_viewer_request_keyframe();
        if (checksum_method_viewer_request_keyframe != 20754) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_request_keyframe` checksum `20754`, library returned `{checksum_method_viewer_request_keyframe}`");
        }
        var checksum_method_viewer_select_display = uniffi_rb_client_checksum_method_viewer_select_display();
        if (checksum_method_viewer_select_display != 62335) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_select_display` checksum `62335`, library returned `{checksum_method_viewer_select_display}`");
        }
        var checksum_method_viewer_send_clipboard = uniffi_rb_client_checksum_method_viewer_send_clipboard();
        if (checksum_method_viewer_send_clipboard != 43960) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_send_clipboard` checksum `43960`, library returned `{checksum_method_viewer_send_clipboard}`");
        }
        var checksum_method_viewer_send_files = uniffi_rb_client_checksum_method_viewer_send_files();
        if (checksum_method_viewer_send_files != 13922) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_send_files` checksum `13922`, library returned `{checksum_method_viewer_send_files}`");
        }
        var checksum_method_viewer_send_input = uniffi_rb_client_checksum_method_viewer_send_input();
        if (checksum_method_viewer_send_input != 11656) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_send_input` checksum `11656`, library returned `{checksum_method_viewer_send_input}`");
        }
        var checksum_method_viewer_set_audio = uniffi_rb_client_checksum_method_viewer_set_audio();
        if (checksum_method_viewer_set_audio != 9895) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_set_audio` checksum `9895`, library returned `{checksum_method_viewer_set_audio}`");
        }
        var checksum_method_viewer_set_force_relay = uniffi_rb_client_checksum_method_viewer_set_force_relay();
        if (checksum_method_viewer_set_force_relay != 48266) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_set_force_relay` checksum `48266`, library returned `{checksum_method_viewer_set_force_relay}`");
        }
        var checksum_method_viewer_set_resolution = uniffi_rb_client_checksum_method_viewer_set_resolution();
        if (checksum_method_viewer_set_resolution != 51085) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_set_resolution` checksum `51085`, library returned `{checksum_method_viewer_set_resolution}`");
        }
        var checksum_method_viewer_set_supported_codecs = uniffi_rb_client_checksum_method_viewer_set_supported_codecs();
        if (checksum_method_viewer_set_supported_codecs != 40876) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewer_set_supported_codecs` checksum `40876`, library returned `{checksum_method_viewer_set_supported_codecs}`");
        }
        // Fourteen ViewerDelegate checks, matching the fourteen ViewerDelegate callback delegates
        // and vtable slots below.
        var checksum_method_viewerdelegate_on_status = uniffi_rb_client_checksum_method_viewerdelegate_on_status();
        if (checksum_method_viewerdelegate_on_status != 29589) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_status` checksum `29589`, library returned `{checksum_method_viewerdelegate_on_status}`");
        }
        var checksum_method_viewerdelegate_on_connected = uniffi_rb_client_checksum_method_viewerdelegate_on_connected();
        if (checksum_method_viewerdelegate_on_connected != 33895) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_connected` checksum `33895`, library returned `{checksum_method_viewerdelegate_on_connected}`");
        }
        var checksum_method_viewerdelegate_on_frame = uniffi_rb_client_checksum_method_viewerdelegate_on_frame();
        if (checksum_method_viewerdelegate_on_frame != 29758) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_frame` checksum `29758`, library returned `{checksum_method_viewerdelegate_on_frame}`");
        }
        var checksum_method_viewerdelegate_on_rtt = uniffi_rb_client_checksum_method_viewerdelegate_on_rtt();
        if (checksum_method_viewerdelegate_on_rtt != 51989) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_rtt` checksum `51989`, library returned `{checksum_method_viewerdelegate_on_rtt}`");
        }
        var checksum_method_viewerdelegate_on_closed = uniffi_rb_client_checksum_method_viewerdelegate_on_closed();
        if (checksum_method_viewerdelegate_on_closed != 32889) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_closed` checksum `32889`, library returned `{checksum_method_viewerdelegate_on_closed}`");
        }
        var checksum_method_viewerdelegate_on_displays = uniffi_rb_client_checksum_method_viewerdelegate_on_displays();
        if (checksum_method_viewerdelegate_on_displays != 17215) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_displays` checksum `17215`, library returned `{checksum_method_viewerdelegate_on_displays}`");
        }
        var checksum_method_viewerdelegate_on_control_allowed = uniffi_rb_client_checksum_method_viewerdelegate_on_control_allowed();
        if (checksum_method_viewerdelegate_on_control_allowed != 27778) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_control_allowed` checksum `27778`, library returned `{checksum_method_viewerdelegate_on_control_allowed}`");
        }
        var checksum_method_viewerdelegate_on_clipboard = uniffi_rb_client_checksum_method_viewerdelegate_on_clipboard();
        if (checksum_method_viewerdelegate_on_clipboard != 58114) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_clipboard` checksum `58114`, library returned `{checksum_method_viewerdelegate_on_clipboard}`");
        }
        var checksum_method_viewerdelegate_on_files_progress = uniffi_rb_client_checksum_method_viewerdelegate_on_files_progress();
        if (checksum_method_viewerdelegate_on_files_progress != 29124) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_files_progress` checksum `29124`, library returned `{checksum_method_viewerdelegate_on_files_progress}`");
        }
        var checksum_method_viewerdelegate_on_files_finished = uniffi_rb_client_checksum_method_viewerdelegate_on_files_finished();
        if (checksum_method_viewerdelegate_on_files_finished != 31112) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_files_finished` checksum `31112`, library returned `{checksum_method_viewerdelegate_on_files_finished}`");
        }
        var checksum_method_viewerdelegate_on_dir_listing = uniffi_rb_client_checksum_method_viewerdelegate_on_dir_listing();
        if (checksum_method_viewerdelegate_on_dir_listing != 40818) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_dir_listing` checksum `40818`, library returned `{checksum_method_viewerdelegate_on_dir_listing}`");
        }
        var checksum_method_viewerdelegate_on_download_progress = uniffi_rb_client_checksum_method_viewerdelegate_on_download_progress();
        if (checksum_method_viewerdelegate_on_download_progress != 17539) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_download_progress` checksum `17539`, library returned `{checksum_method_viewerdelegate_on_download_progress}`");
        }
        var checksum_method_viewerdelegate_on_download_finished = uniffi_rb_client_checksum_method_viewerdelegate_on_download_finished();
        if (checksum_method_viewerdelegate_on_download_finished != 998) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_download_finished` checksum `998`, library returned `{checksum_method_viewerdelegate_on_download_finished}`");
        }
        var checksum_method_viewerdelegate_on_audio = uniffi_rb_client_checksum_method_viewerdelegate_on_audio();
        if (checksum_method_viewerdelegate_on_audio != 13377) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_method_viewerdelegate_on_audio` checksum `13377`, library returned `{checksum_method_viewerdelegate_on_audio}`");
        }
        // Constructor checksums are checked last. Reaching a throw here implies that every earlier
        // checksum matched.
        var checksum_constructor_host_new = uniffi_rb_client_checksum_constructor_host_new();
        if (checksum_constructor_host_new != 376) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_constructor_host_new` checksum `376`, library returned `{checksum_constructor_host_new}`");
        }
        var checksum_constructor_inputinjector_new = uniffi_rb_client_checksum_constructor_inputinjector_new();
        if (checksum_constructor_inputinjector_new != 32922) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_constructor_inputinjector_new` checksum `32922`, library returned `{checksum_constructor_inputinjector_new}`");
        }
        var checksum_constructor_screenstreamer_new = uniffi_rb_client_checksum_constructor_screenstreamer_new();
        if (checksum_constructor_screenstreamer_new != 19336) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_constructor_screenstreamer_new` checksum `19336`, library returned `{checksum_constructor_screenstreamer_new}`");
        }
        var checksum_constructor_videorenderer_new = uniffi_rb_client_checksum_constructor_videorenderer_new();
        if (checksum_constructor_videorenderer_new != 20475) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_constructor_videorenderer_new` checksum `20475`, library returned `{checksum_constructor_videorenderer_new}`");
        }
        var checksum_constructor_viewer_new = uniffi_rb_client_checksum_constructor_viewer_new();
        // The final check. Returning normally from this method means every checksum matched its
        // constant.
        if (checksum_constructor_viewer_new != 12933) {
            throw new UniffiContractChecksumException($"uniffi.rb_client: uniffi bindings expected function `uniffi_rb_client_checksum_constructor_viewer_new` checksum `12933`, library returned `{checksum_constructor_viewer_new}`");
        }
    }

    /// <summary>
    /// Each callback delegate takes the 64-bit handle of the managed implementation first, then the
    /// method's arguments in declaration order, then uniffiOutReturn and the status record. For
    /// methods without a result, uniffiOutReturn is an IntPtr that carries no result. Method10, 12,
    /// 14 and 16 declare it by ref to receive one. Cdecl fixes how native code calls a function
    /// pointer made from such a delegate.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod0(
        System.UInt64 uniffiHandle,
        RustBuffer remoteId,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// sessionId, userId and the one-byte unattended flag arrive in that order. Each buffer arrives
    /// already filled by the native caller.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod1(
        System.UInt64 uniffiHandle,
        RustBuffer sessionId,
        RustBuffer userId,
        sbyte unattended,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Four arguments sit between the handle and the out slot. Their order is positional and must
    /// match slot onViewerConnected, the third field of the host vtable.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod2(
        System.UInt64 uniffiHandle,
        RustBuffer sessionId,
        sbyte direct,
        RustBuffer securityCode,
        RustBuffer codecs,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Two buffers, sessionId and reason, fill slot onViewerDisconnected.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod3(
        System.UInt64 uniffiHandle,
        RustBuffer sessionId,
        RustBuffer reason,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Only the handle, the out slot and the status: the shape of a notification without arguments,
    /// used for onKeyframeRequested.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod4(
        System.UInt64 uniffiHandle,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// A single message buffer, for slot onError.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod5(
        System.UInt64 uniffiHandle,
        RustBuffer message,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// A single reason buffer, for slot onDisconnected. It has the same shape as Method5, so
    /// nothing but the slot position tells the two apart.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod6(
        System.UInt64 uniffiHandle,
        RustBuffer reason,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// A single serialized input event, for slot onInput.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod7(
        System.UInt64 uniffiHandle,
        RustBuffer @event,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// A single text buffer, for slot onClipboard.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod8(
        System.UInt64 uniffiHandle,
        RustBuffer text,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// A plain uint display id, for slot onSelectDisplay.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod9(
        System.UInt64 uniffiHandle,
        uint displayId,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The implementation writes its boolean answer into this ref sbyte as 1 or 0 instead of
    /// returning it, which leaves the delegate's own return type void like the others.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod10(
        System.UInt64 uniffiHandle,
        ref sbyte uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Width then height, for slot onSetResolution.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod11(
        System.UInt64 uniffiHandle,
        uint width,
        uint height,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The implementation writes a RustBuffer it allocated through the buffer functions into this
    /// ref slot. Ownership passes to the native caller, so the managed side must not free it after
    /// writing.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod12(
        System.UInt64 uniffiHandle,
        ref RustBuffer uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Two buffers, folder and names, for slot onFilesReceived.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod13(
        System.UInt64 uniffiHandle,
        RustBuffer folder,
        RustBuffer names,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Same shape as Method12. The vtable slots are untyped IntPtr values, so putting one in the
    /// other's slot compiles and misroutes the answer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod14(
        System.UInt64 uniffiHandle,
        ref RustBuffer uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// A single names buffer, for slot onFilesDownloaded.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod15(
        System.UInt64 uniffiHandle,
        RustBuffer names,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Same out-slot shape as Method10: a boolean written as 1 or 0 through the ref sbyte, for slot
    /// audioAllowed.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod16(
        System.UInt64 uniffiHandle,
        ref sbyte uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// One flag byte, for slot onAudioSending, the last method slot.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceHostDelegateMethod17(
        System.UInt64 uniffiHandle,
        sbyte sending,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// Sequential layout makes field order the memory order that native code indexes. Slot n holds
    /// the function pointer for the HostDelegate callback numbered n; onError, for example, is the
    /// sixth field and must point at a Method5 delegate. Every field is an IntPtr, so nothing
    /// checks that a slot holds a delegate of the matching signature.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiVTableCallbackInterfaceHostDelegate
    {
       /// <summary>
       /// Slot 0, the Method0 function pointer.
       /// </summary>
       public IntPtr onRegistered;
       public IntPtr onIncoming;
       public IntPtr onViewerConnected;
       public IntPtr onViewerDisconnected;
       public IntPtr onKeyframeRequested;
       public IntPtr onError;
       public IntPtr onDisconnected;
       public IntPtr onInput;
       public IntPtr onClipboard;
       public IntPtr onSelectDisplay;
       /// <summary>
       /// Slot 10, the first of the four slots whose delegate returns its answer through a ref out
       /// slot.
       /// </summary>
       public IntPtr canChangeResolution;
       public IntPtr onSetResolution;
       /// <summary>
       /// Slot 12. The callback writes a RustBuffer here rather than returning one.
       /// </summary>
       public IntPtr incomingFilesFolder;
       public IntPtr onFilesReceived;
       /// <summary>
       /// Slot 14, with the same ref RustBuffer out-slot shape as slot 12.
       /// </summary>
       public IntPtr sharedFilesRoot;
       public IntPtr onFilesDownloaded;
       /// <summary>
       /// Slot 16, a boolean answered through a ref sbyte.
       /// </summary>
       public IntPtr audioAllowed;
       public IntPtr onAudioSending;
       /// <summary>
       /// Eighteen method slots precede this one, so in a 64-bit process it sits at offset 18 × 8 =
       /// 144 bytes and the struct spans 152 bytes.
       /// </summary>
       public IntPtr uniffiFree;
    }

    /// <summary>
    /// Viewer callbacks follow the host convention, but none of the fourteen returns a value, so
    /// every uniffiOutReturn in this group is a plain IntPtr.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod0(
        System.UInt64 uniffiHandle,
        RustBuffer status,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The direct flag comes before securityCode, the same order as the viewerdelegate on_connected
    /// entry.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod1(
        System.UInt64 uniffiHandle,
        sbyte direct,
        RustBuffer securityCode,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// One frame buffer per call, for slot onFrame.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod2(
        System.UInt64 uniffiHandle,
        RustBuffer frame,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// milliseconds is a double passed by value, for slot onRtt, the fourth field of the viewer
    /// vtable.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod3(
        System.UInt64 uniffiHandle,
        double milliseconds,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// A single reason buffer, for slot onClosed.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod4(
        System.UInt64 uniffiHandle,
        RustBuffer reason,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The serialized display list plus the current id as a uint, for slot onDisplays.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod5(
        System.UInt64 uniffiHandle,
        RustBuffer displays,
        uint current,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// One flag byte, for slot onControlAllowed.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod6(
        System.UInt64 uniffiHandle,
        sbyte allowed,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// A single text buffer, for slot onClipboard.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod7(
        System.UInt64 uniffiHandle,
        RustBuffer text,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// index and count are 32-bit, while sent and total are 64-bit byte-sized values. A managed
    /// handler that divides them uses double to avoid integer division to 0.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod8(
        System.UInt64 uniffiHandle,
        RustBuffer name,
        uint index,
        uint count,
        ulong sent,
        ulong total,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Two uints, then an error buffer, for slot onFilesFinished.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod9(
        System.UInt64 uniffiHandle,
        uint sent,
        uint count,
        RustBuffer error,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// The widest viewer callback: req as a uint, then three buffers, for slot onDirListing.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod10(
        System.UInt64 uniffiHandle,
        uint req,
        RustBuffer path,
        RustBuffer entries,
        RustBuffer error,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// Same widths as Method8, with received in place of sent, for slot onDownloadProgress.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod11(
        System.UInt64 uniffiHandle,
        RustBuffer name,
        uint index,
        uint count,
        ulong received,
        ulong total,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// received and count as uints, then the folder and error buffers, for slot onDownloadFinished.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod12(
        System.UInt64 uniffiHandle,
        uint received,
        uint count,
        RustBuffer folder,
        RustBuffer error,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );
    /// <summary>
    /// One flag byte and an error buffer, for slot onAudio, the last method slot.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceViewerDelegateMethod13(
        System.UInt64 uniffiHandle,
        sbyte on,
        RustBuffer error,
        IntPtr uniffiOutReturn,
        ref UniffiRustCallStatus _uniffi_out_err
    );

    /// <summary>
    /// Fourteen method slots come first, in the order Method0 to Method13, then uniffiFree. In a
    /// 64-bit process uniffiFree sits at offset 14 × 8 = 112 bytes and the struct spans 120 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiVTableCallbackInterfaceViewerDelegate
    {
       /// <summary>
       /// Slot 0, the Method0 function pointer.
       /// </summary>
       public IntPtr onStatus;
       public IntPtr onConnected;
       public IntPtr onFrame;
       /// <summary>
       /// Slot 3, the only viewer slot whose delegate takes a floating-point argument.
       /// </summary>
       public IntPtr onRtt;
       public IntPtr onClosed;
       public IntPtr onDisplays;
       public IntPtr onControlAllowed;
       public IntPtr onClipboard;
       public IntPtr onFilesProgress;
       /// <summary>
       /// Slot 9, the Method9 delegate with its two uint counts and an error buffer.
       /// </summary>
       public IntPtr onFilesFinished;
       public IntPtr onDirListing;
       public IntPtr onDownloadProgress;
       public IntPtr onDownloadFinished;
       public IntPtr onAudio;
       /// <summary>
       /// The last field; the fourteen method slots before it fix its position.
       /// </summary>
       public IntPtr uniffiFree;
    }

    /// <summary>
    /// Its function pointer is passed as the callback argument of the rust_future_poll functions.
    /// data carries back the value given to poll, so one callback can serve many futures.
    /// pollResult tells whether to call complete or to poll again.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiRustFutureContinuationCallback(
        ulong data,
        sbyte pollResult
    );

    /// <summary>
    /// Takes only the handle of a foreign future. Its signature matches what the free field of
    /// UniffiForeignFuture points to.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureFree(ulong handle);
    /// <summary>
    /// Has the same shape as UniffiForeignFutureFree: a 64-bit handle and nothing else. It is the
    /// signature that fits a vtable's uniffiFree slot.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiCallbackInterfaceFree(ulong handle);
    /// <summary>
    /// Completion delegates report the outcome of a managed async operation. The caller passes back
    /// the callbackData it received and a result struct. The struct goes by value, so its layout
    /// must match the native one byte for byte.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteU8(
        ulong callbackData,
        UniffiForeignFutureStructU8 result
    );
    /// <summary>
    /// Signed 8-bit completion, paired with UniffiForeignFutureStructI8.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteI8(
        ulong callbackData,
        UniffiForeignFutureStructI8 result
    );
    /// <summary>
    /// Unsigned 16-bit completion.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteU16(
        ulong callbackData,
        UniffiForeignFutureStructU16 result
    );
    /// <summary>
    /// Signed 16-bit completion.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteI16(
        ulong callbackData,
        UniffiForeignFutureStructI16 result
    );
    /// <summary>
    /// Unsigned 32-bit completion.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteU32(
        ulong callbackData,
        UniffiForeignFutureStructU32 result
    );
    /// <summary>
    /// Signed 32-bit completion.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteI32(
        ulong callbackData,
        UniffiForeignFutureStructI32 result
    );
    /// <summary>
    /// Unsigned 64-bit completion.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteU64(
        ulong callbackData,
        UniffiForeignFutureStructU64 result
    );
    /// <summary>
    /// Signed 64-bit completion.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteI64(
        ulong callbackData,
        UniffiForeignFutureStructI64 result
    );
    /// <summary>
    /// float completion. The struct's float field keeps the 32-bit width.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteF32(
        ulong callbackData,
        UniffiForeignFutureStructF32 result
    );
    /// <summary>
    /// double completion.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteF64(
        ulong callbackData,
        UniffiForeignFutureStructF64 result
    );
    /// <summary>
    /// Completion carrying an object pointer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompletePointer(
        ulong callbackData,
        UniffiForeignFutureStructPointer result
    );
    /// <summary>
    /// Completion carrying a serialized buffer, whose ownership passes with the struct.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteRustBuffer(
        ulong callbackData,
        UniffiForeignFutureStructRustBuffer result
    );
    /// <summary>
    /// Completion with no value. Only the status inside the struct matters.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void UniffiForeignFutureCompleteVoid(
        ulong callbackData,
        UniffiForeignFutureStructVoid result
    );
    /// <summary>
    /// returnValue comes first and callStatus second, and Sequential keeps that order. When the
    /// status reports failure, returnValue carries no meaningful value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructU8 {
        /// <summary>
        /// One byte. Alignment padding after it is placed by the layout rules for the following
        /// field, as in the matching native struct.
        /// </summary>
        public byte returnValue;
        public UniffiRustCallStatus callStatus;
    }
    /// <summary>
    /// The sbyte variant, used for one-byte signed and boolean-shaped results.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructI8 {
        public sbyte returnValue;
        public UniffiRustCallStatus callStatus;
    }
    /// <summary>
    /// ushort result plus status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructU16 {
        public ushort returnValue;
        public UniffiRustCallStatus callStatus;
    }
    /// <summary>
    /// short result plus status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructI16 {
        public short returnValue;
        public UniffiRustCallStatus callStatus;
    }
    /// <summary>
    /// uint result plus status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructU32 {
        public uint returnValue;
        public UniffiRustCallStatus callStatus;
    }
    /// <summary>
    /// int result plus status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructI32 {
        public int returnValue;
        public UniffiRustCallStatus callStatus;
    }
    /// <summary>
    /// ulong result plus status. The eight-byte value sets the struct's alignment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructU64 {
        public ulong returnValue;
        public UniffiRustCallStatus callStatus;
    }
    /// <summary>
    /// long result plus status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructI64 {
        public long returnValue;
        public UniffiRustCallStatus callStatus;
    }
    /// <summary>
    /// float result plus status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructF32 {
        public float returnValue;
        public UniffiRustCallStatus callStatus;
    }
    /// <summary>
    /// double result plus status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructF64 {
        public double returnValue;
        public UniffiRustCallStatus callStatus;
    }
    /// <summary>
    /// Pointer-sized result, so the offset of callStatus differs between 32-bit and 64-bit
    /// processes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructPointer {
        public IntPtr returnValue;
        public UniffiRustCallStatus callStatus;
    }
    /// <summary>
    /// The result is a whole RustBuffer embedded by value ahead of the status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructRustBuffer {
        public RustBuffer returnValue;
        public UniffiRustCallStatus callStatus;
    }
    /// <summary>
    /// Contains only a status, since a void result has no value. The completion is still reported
    /// so the native side can tell success from failure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFutureStructVoid {
        public UniffiRustCallStatus callStatus;
    }

    /// <summary>
    /// A handle and a free function pointer, in that order. The native side keeps the handle to
    /// identify the managed operation and calls free with it when it no longer needs the future.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct UniffiForeignFuture {
        /// <summary>
        /// A 64-bit handle chosen by the managed side. It has the same width as the uniffiHandle
        /// passed to callback delegates.
        /// </summary>
        public System.UInt64 handle;
        /// <summary>
        /// A raw function pointer with the UniffiForeignFutureFree signature. The delegate behind
        /// it must stay reachable until native code has called it.
        /// </summary>
        public IntPtr free;
    }
}
