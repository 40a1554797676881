/*
 * Moves value records and errors between C# and the native rb_client library across the UniFFI
 * boundary, turning each record into bytes and back. Each record has a converter whose Read,
 * AllocationSize and Write all handle the record's fields in one fixed order by handing each field
 * to its own converter. A record's byte layout is therefore just its fields laid end to end.
 * AllocationSize gives the byte count before Write fills the buffer, and Read rebuilds the record
 * from that layout. CoreException and its converter carry errors the same way, putting an integer
 * tag before the message to pick the variant.
 */
#pragma warning disable 472 // Managed Property: Condition 'obj is not null' is always 'false'.
namespace uniffi.rb_client {
using System;
using System.Runtime.CompilerServices;


/// <summary>
/// Holds a list of network cards and an optional gateway MAC, where gatewayMac is null when absent.
/// </summary>
record NetworkInfo (
    NetworkCard[] cards, 
    string? gatewayMac
) {
    /// <summary>
    /// Builds text such as "NetworkInfo { cards = ..., gatewayMac = ... }". The space before the
    /// closing brace is added only when PrintMembers reports that it wrote something, which here it
    /// always does.
    /// </summary>
    public override string ToString() {
        var builder = new System.Text.StringBuilder();
        builder.Append("NetworkInfo { ");
        if (PrintMembers(builder)) {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// Replaces the record's own member printer so that ToString controls the format. The stack
    /// check throws InsufficientExecutionStackException rather than overflowing when records nest
    /// deeply. The array is appended through its ToString, so it shows its type name rather than
    /// the cards, and a null gatewayMac appends nothing.
    /// </summary>
    protected virtual bool PrintMembers(System.Text.StringBuilder builder) {
        #pragma warning disable CA1416
        RuntimeHelpers.EnsureSufficientExecutionStack();
        #pragma warning restore CA1416
        builder.Append("cards = ");
        builder.Append(cards);
        builder.Append(", gatewayMac = ");
        builder.Append(gatewayMac);
        return true;
    }
}




/// <summary>
/// Field order must match the other side of the boundary exactly: cards first, then the optional
/// string. Swapping the calls in any one of the three methods misreads every field after them.
/// </summary>
class FfiConverterTypeNetworkInfo: FfiConverterRustBuffer<NetworkInfo> {
    /// <summary>
    /// The converter keeps no state, so one shared instance serves every call.
    /// </summary>
    public static FfiConverterTypeNetworkInfo INSTANCE = new FfiConverterTypeNetworkInfo();

    public override NetworkInfo Read(BigEndianStream stream) {
        return new NetworkInfo(
            cards: FfiConverterSequenceTypeNetworkCard.INSTANCE.Read(stream),
            gatewayMac: FfiConverterOptionalString.INSTANCE.Read(stream)
        );
    }

    /// <summary>
    /// Returns the byte count Write will produce as the sum of the per-field sizes, so a buffer can
    /// be sized before writing.
    /// </summary>
    public override int AllocationSize(NetworkInfo value) {
        return 
            FfiConverterSequenceTypeNetworkCard.INSTANCE.AllocationSize(value.cards) +
            FfiConverterOptionalString.INSTANCE.AllocationSize(value.gatewayMac);
    }

    public override void Write(NetworkInfo value, BigEndianStream stream) {
            FfiConverterSequenceTypeNetworkCard.INSTANCE.Write(value.cards, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.gatewayMac, stream);
    }
}


/// <summary>
/// Describes one remote item: its name, whether it is a directory, its size, and a modified value,
/// with the last two held as unsigned 64-bit numbers.
/// </summary>
record RemoteEntry (
    string name, 
    bool dir, 
    ulong size, 
    ulong modified
) {
    public override string ToString() {
        var builder = new System.Text.StringBuilder();
        builder.Append("RemoteEntry { ");
        if (PrintMembers(builder)) {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    protected virtual bool PrintMembers(System.Text.StringBuilder builder) {
        #pragma warning disable CA1416
        RuntimeHelpers.EnsureSufficientExecutionStack();
        #pragma warning restore CA1416
        builder.Append("name = ");
        builder.Append(name);
        builder.Append(", dir = ");
        builder.Append(dir);
        builder.Append(", size = ");
        builder.Append(size);
        builder.Append(", modified = ");
        builder.Append(modified);
        return true;
    }
}




class FfiConverterTypeRemoteEntry: FfiConverterRustBuffer<RemoteEntry> {
    public static FfiConverterTypeRemoteEntry INSTANCE = new FfiConverterTypeRemoteEntry();

    /// <summary>
    /// Fields are read in declaration order (name, dir, size, modified), and Write and
    /// AllocationSize use that same order.
    /// </summary>
    public override RemoteEntry Read(BigEndianStream stream) {
        return new RemoteEntry(
            name: FfiConverterString.INSTANCE.Read(stream),
            dir: FfiConverterBoolean.INSTANCE.Read(stream),
            size: FfiConverterUInt64.INSTANCE.Read(stream),
            modified: FfiConverterUInt64.INSTANCE.Read(stream)
        );
    }

    /// <summary>
    /// Sums the four per-field sizes in the same order that Write emits the fields.
    /// </summary>
    public override int AllocationSize(RemoteEntry value) {
        return 
            FfiConverterString.INSTANCE.AllocationSize(value.name) +
            FfiConverterBoolean.INSTANCE.AllocationSize(value.dir) +
            FfiConverterUInt64.INSTANCE.AllocationSize(value.size) +
            FfiConverterUInt64.INSTANCE.AllocationSize(value.modified);
    }

    public override void Write(RemoteEntry value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.name, stream);
            FfiConverterBoolean.INSTANCE.Write(value.dir, stream);
            FfiConverterUInt64.INSTANCE.Write(value.size, stream);
            FfiConverterUInt64.INSTANCE.Write(value.modified, stream);
    }
}


/// <summary>
/// Width and height as unsigned 32-bit values. ToString on Resolution(1920, 1080) gives "Resolution
/// { width = 1920, height = 1080 }".
/// </summary>
record Resolution (
    uint width, 
    uint height
) {
    public override string ToString() {
        var builder = new System.Text.StringBuilder();
        builder.Append("Resolution { ");
        if (PrintMembers(builder)) {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    protected virtual bool PrintMembers(System.Text.StringBuilder builder) {
        #pragma warning disable CA1416
        RuntimeHelpers.EnsureSufficientExecutionStack();
        #pragma warning restore CA1416
        builder.Append("width = ");
        builder.Append(width);
        builder.Append(", height = ");
        builder.Append(height);
        return true;
    }
}




/// <summary>
/// Reads width before height, and Write emits them in the same order. Reversing one call would swap
/// the dimensions without raising any error, because both fields have the same type.
/// </summary>
class FfiConverterTypeResolution: FfiConverterRustBuffer<Resolution> {
    public static FfiConverterTypeResolution INSTANCE = new FfiConverterTypeResolution();

    public override Resolution Read(BigEndianStream stream) {
        return new Resolution(
            width: FfiConverterUInt32.INSTANCE.Read(stream),
            height: FfiConverterUInt32.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(Resolution value) {
        return 
            FfiConverterUInt32.INSTANCE.AllocationSize(value.width) +
            FfiConverterUInt32.INSTANCE.AllocationSize(value.height);
    }

    public override void Write(Resolution value, BigEndianStream stream) {
            FfiConverterUInt32.INSTANCE.Write(value.width, stream);
            FfiConverterUInt32.INSTANCE.Write(value.height, stream);
    }
}


/// <summary>
/// Host, port and a certSha256 value kept as text. The ushort type limits the port to the range 0
/// through 65535.
/// </summary>
record ServerInfo (
    string host, 
    ushort port, 
    string certSha256
) {
    public override string ToString() {
        var builder = new System.Text.StringBuilder();
        builder.Append("ServerInfo { ");
        if (PrintMembers(builder)) {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// The full certSha256 text is printed along with host and port.
    /// </summary>
    protected virtual bool PrintMembers(System.Text.StringBuilder builder) {
        #pragma warning disable CA1416
        RuntimeHelpers.EnsureSufficientExecutionStack();
        #pragma warning restore CA1416
        builder.Append("host = ");
        builder.Append(host);
        builder.Append(", port = ");
        builder.Append(port);
        builder.Append(", certSha256 = ");
        builder.Append(certSha256);
        return true;
    }
}




/// <summary>
/// The layout is the host string, then the 16-bit port, then the certSha256 string, and both
/// strings go through the same string converter.
/// </summary>
class FfiConverterTypeServerInfo: FfiConverterRustBuffer<ServerInfo> {
    public static FfiConverterTypeServerInfo INSTANCE = new FfiConverterTypeServerInfo();

    public override ServerInfo Read(BigEndianStream stream) {
        return new ServerInfo(
            host: FfiConverterString.INSTANCE.Read(stream),
            port: FfiConverterUInt16.INSTANCE.Read(stream),
            certSha256: FfiConverterString.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(ServerInfo value) {
        return 
            FfiConverterString.INSTANCE.AllocationSize(value.host) +
            FfiConverterUInt16.INSTANCE.AllocationSize(value.port) +
            FfiConverterString.INSTANCE.AllocationSize(value.certSha256);
    }

    public override void Write(ServerInfo value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.host, stream);
            FfiConverterUInt16.INSTANCE.Write(value.port, stream);
            FfiConverterString.INSTANCE.Write(value.certSha256, stream);
    }
}


/// <summary>
/// One video frame: its sequence number, keyframe flag, codec, dimensions, a list of parameter-set
/// byte arrays, the frame bytes in data, and captureUs.
/// </summary>
record VideoFrame (
    ulong sequence, 
    bool keyframe, 
    VideoCodec codec, 
    uint width, 
    uint height, 
    byte[][] parameterSets, 
    byte[] data, 
    ulong captureUs
) {
    public override string ToString() {
        var builder = new System.Text.StringBuilder();
        builder.Append("VideoFrame { ");
        if (PrintMembers(builder)) {
            builder.Append(' ');
        }
        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// parameterSets and data are appended through their ToString, so they show as type names and
    /// the frame bytes are not copied into the text.
    /// </summary>
    protected virtual bool PrintMembers(System.Text.StringBuilder builder) {
        #pragma warning disable CA1416
        RuntimeHelpers.EnsureSufficientExecutionStack();
        #pragma warning restore CA1416
        builder.Append("sequence = ");
        builder.Append(sequence);
        builder.Append(", keyframe = ");
        builder.Append(keyframe);
        builder.Append(", codec = ");
        builder.Append(codec);
        builder.Append(", width = ");
        builder.Append(width);
        builder.Append(", height = ");
        builder.Append(height);
        builder.Append(", parameterSets = ");
        builder.Append(parameterSets);
        builder.Append(", data = ");
        builder.Append(data);
        builder.Append(", captureUs = ");
        builder.Append(captureUs);
        return true;
    }
}




/// <summary>
/// Read, AllocationSize and Write handle the eight fields in one order: sequence, keyframe, codec,
/// width, height, parameterSets, data, captureUs. A new field has to go in at the same position in
/// all three methods.
/// </summary>
class FfiConverterTypeVideoFrame: FfiConverterRustBuffer<VideoFrame> {
    public static FfiConverterTypeVideoFrame INSTANCE = new FfiConverterTypeVideoFrame();

    public override VideoFrame Read(BigEndianStream stream) {
        return new VideoFrame(
            sequence: FfiConverterUInt64.INSTANCE.Read(stream),
            keyframe: FfiConverterBoolean.INSTANCE.Read(stream),
            codec: FfiConverterTypeVideoCodec.INSTANCE.Read(stream),
            width: FfiConverterUInt32.INSTANCE.Read(stream),
            height: FfiConverterUInt32.INSTANCE.Read(stream),
            parameterSets: FfiConverterSequenceByteArray.INSTANCE.Read(stream),
            data: FfiConverterByteArray.INSTANCE.Read(stream),
            captureUs: FfiConverterUInt64.INSTANCE.Read(stream)
        );
    }

    /// <summary>
    /// Sums all eight field sizes, and is computed per frame because it includes the parameterSets
    /// and data arrays.
    /// </summary>
    public override int AllocationSize(VideoFrame value) {
        return 
            FfiConverterUInt64.INSTANCE.AllocationSize(value.sequence) +
            FfiConverterBoolean.INSTANCE.AllocationSize(value.keyframe) +
            FfiConverterTypeVideoCodec.INSTANCE.AllocationSize(value.codec) +
            FfiConverterUInt32.INSTANCE.AllocationSize(value.width) +
            FfiConverterUInt32.INSTANCE.AllocationSize(value.height) +
            FfiConverterSequenceByteArray.INSTANCE.AllocationSize(value.parameterSets) +
            FfiConverterByteArray.INSTANCE.AllocationSize(value.data) +
            FfiConverterUInt64.INSTANCE.AllocationSize(value.captureUs);
    }

    public override void Write(VideoFrame value, BigEndianStream stream) {
            FfiConverterUInt64.INSTANCE.Write(value.sequence, stream);
            FfiConverterBoolean.INSTANCE.Write(value.keyframe, stream);
            FfiConverterTypeVideoCodec.INSTANCE.Write(value.codec, stream);
            FfiConverterUInt32.INSTANCE.Write(value.width, stream);
            FfiConverterUInt32.INSTANCE.Write(value.height, stream);
            FfiConverterSequenceByteArray.INSTANCE.Write(value.parameterSets, stream);
            FfiConverterByteArray.INSTANCE.Write(value.data, stream);
            FfiConverterUInt64.INSTANCE.Write(value.captureUs, stream);
    }
}


/// <summary>
/// Base of the error variants. Both constructors are private, so only nested classes can derive
/// from it, and the two shown here are InvalidArgument and Network.
/// </summary>
internal class CoreException: UniffiException {
    private CoreException() {
    }

    private CoreException(string message) : base(message) {
    }

    // Each variant is a nested class
    // Flat enums carries a string error message, so no special implementation is necessary.
    
    
    public class InvalidArgument : CoreException {
        public string @message;
        public InvalidArgument(
            string @message
        ) : base(
$"@message={ @message }") {
            this.@message = @message;
        }
    }
    
    /// <summary>
    /// Same shape as InvalidArgument, but it is written with tag 2 instead of 1.
    /// </summary>
    public class Network : CoreException {
        public string @message;
        public Network(
            string @message
        ) : base(
$"@message={ @message }") {
            this.@message = @message;
        }
    }
    
}

class FfiConverterTypeCoreError : FfiConverterRustBuffer<CoreException>, CallStatusErrorHandler<CoreException> {
    public static FfiConverterTypeCoreError INSTANCE = new FfiConverterTypeCoreError();

    /// <summary>
    /// Reads an integer tag and then the variant's string: 1 gives InvalidArgument and 2 gives
    /// Network. Any other tag, including 0, throws InternalException without reading further from
    /// the stream.
    /// </summary>
    public override CoreException Read(BigEndianStream stream) {
        var value = stream.ReadInt();
        switch (value) {
            case 1:
            return new CoreException.InvalidArgument(
                FfiConverterString.INSTANCE.Read(stream)
                );
            case 2:
            return new CoreException.Network(
                FfiConverterString.INSTANCE.Read(stream)
                );
            default:
            throw new InternalException(String.Format("invalid error value '{0}' in FfiConverterTypeCoreError.Read()", value));
        }
    }
    
    /// <summary>
    /// Counts four bytes for the integer tag that Write puts first, plus the message size. A null
    /// value or an unknown subclass matches no case, falls to default and throws.
    /// </summary>
    public override int AllocationSize(CoreException value) {
        switch(value) {
            case CoreException.InvalidArgument variant_value:
            return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.@message);
            case CoreException.Network variant_value:
            return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.@message);
            default:
            throw new InternalException(String.Format("invalid error value '{0}' in FfiConverterTypeCoreError.AllocationSize()", value));
        }
    }

    /// <summary>
    /// Writes the tag first and then the message, matching what Read expects, so the tag numbers
    /// here and in Read must stay in step.
    /// </summary>
    public override void Write(CoreException value, BigEndianStream stream) {
        switch(value) {
            case CoreException.InvalidArgument variant_value:
            stream.WriteInt(1);
            FfiConverterString.INSTANCE.Write(variant_value.@message, stream);
            break;
            case CoreException.Network variant_value:
            stream.WriteInt(2);
            FfiConverterString.INSTANCE.Write(variant_value.@message, stream);
            break;
            default:
            throw new InternalException(String.Format("invalid error value '{0}' in FfiConverterTypeCoreError.Write()", value));
        }
    }
}

}
#pragma warning restore 472
