/*
 * Converts input events, mouse buttons, video codecs, optional values and arrays to and from a
 * byte stream, with one converter class per type and a shared INSTANCE for each. Every converter
 * has Read, AllocationSize and Write, and all three must agree on the layout: AllocationSize adds
 * up the same parts that Write emits, in the order that Read consumes them. Composite converters
 * hand each field or element to another converter, such as FfiConverterFloat or
 * FfiConverterTypeDisplayInfo. Enum values and variants are tagged with a 4-byte int numbered from
 * 1. Optionals carry a one-byte presence flag, and arrays carry a 4-byte count ahead of their
 * items.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace uniffi.rb_client;

/// <summary>
/// The four nested records are the only variants FfiConverterTypeInputEvent handles, with tags 1 to
/// 4 in declaration order. Adding a variant or reordering fields means changing Read,
/// AllocationSize and Write together.
/// </summary>
internal record InputEvent
{
    // Each variant is a nested class of `InputEvent`, which acts as the interface type
    // It's a record specifically to get equality members synthetisised by the compiler
    public record MouseMove(
        float x,
        float y
    ) : InputEvent;
    /// <summary>
    /// The button field is encoded by FfiConverterTypeMouseButton as its own 4-byte tag, separate
    /// from the outer variant tag.
    /// </summary>
    public record MouseButton(
        uniffi.rb_client.MouseButton button,
        bool down,
        float x,
        float y,
        byte clicks
    ) : InputEvent;
    public record Scroll(
        float dx,
        float dy
    ) : InputEvent;
    public record Key(
        ushort hid,
        bool down
    ) : InputEvent;
}

/// <summary>
/// Encodes an InputEvent as a 4-byte variant tag followed by that variant's fields, each written by
/// its own scalar or enum converter.
/// </summary>
internal class FfiConverterTypeInputEvent : FfiConverterRustBuffer<InputEvent> {
    /// <summary>
    /// Typed as the base converter, so callers see only the generic Read/AllocationSize/Write
    /// surface.
    /// </summary>
    public static FfiConverterRustBuffer<InputEvent> INSTANCE = new FfiConverterTypeInputEvent();

    override
    public InputEvent Read(BigEndianStream stream) {
        // The tag read here must match the number that Write emits for the same variant: 1
        // MouseMove, 2 MouseButton, 3 Scroll, 4 Key.
        var value = stream.ReadInt();
        switch(value) {
            // C# evaluates constructor arguments left to right, so the reads happen in the same
            // order as the fields are written in Write.
            case 1: return new InputEvent.MouseMove(
                FfiConverterFloat.INSTANCE.Read(stream),
                FfiConverterFloat.INSTANCE.Read(stream)
                );
            // Five reads in field order: button tag, down flag, x, y, then the clicks byte.
            case 2: return new InputEvent.MouseButton(
                FfiConverterTypeMouseButton.INSTANCE.Read(stream),
                FfiConverterBoolean.INSTANCE.Read(stream),
                FfiConverterFloat.INSTANCE.Read(stream),
                FfiConverterFloat.INSTANCE.Read(stream),
                FfiConverterUInt8.INSTANCE.Read(stream)
                );
            case 3: return new InputEvent.Scroll(
                FfiConverterFloat.INSTANCE.Read(stream),
                FfiConverterFloat.INSTANCE.Read(stream)
                );
            case 4: return new InputEvent.Key(
                FfiConverterUInt16.INSTANCE.Read(stream),
                FfiConverterBoolean.INSTANCE.Read(stream)
                );
            // Any tag outside 1 to 4, such as 0 from a zeroed stream, ends decoding with
            // InternalException instead of guessing a variant.
            default:
                throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeInputEvent.Read()");
        }
    }

    override
    public int AllocationSize(InputEvent value) {
        // Type patterns never match null, so a null value falls through to the default case and
        // throws.
        switch(value) {
            case InputEvent.MouseMove variant_value:
                // Size is the 4-byte tag plus the size of each field, e.g. MouseMove is 4 +
                // size(x) + size(y).
                return 4
                + FfiConverterFloat.INSTANCE.AllocationSize(variant_value.x)
                + FfiConverterFloat.INSTANCE.AllocationSize(variant_value.y);
            case InputEvent.MouseButton variant_value:
                // The button part always counts 4, because
                // FfiConverterTypeMouseButton.AllocationSize returns 4 for every value.
                return 4
                + FfiConverterTypeMouseButton.INSTANCE.AllocationSize(variant_value.button)
                + FfiConverterBoolean.INSTANCE.AllocationSize(variant_value.down)
                + FfiConverterFloat.INSTANCE.AllocationSize(variant_value.x)
                + FfiConverterFloat.INSTANCE.AllocationSize(variant_value.y)
                + FfiConverterUInt8.INSTANCE.AllocationSize(variant_value.clicks);
            case InputEvent.Scroll variant_value:
                return 4
                + FfiConverterFloat.INSTANCE.AllocationSize(variant_value.dx)
                + FfiConverterFloat.INSTANCE.AllocationSize(variant_value.dy);
            case InputEvent.Key variant_value:
                return 4
                + FfiConverterUInt16.INSTANCE.AllocationSize(variant_value.hid)
                + FfiConverterBoolean.INSTANCE.AllocationSize(variant_value.down);
            // Reached for null or for any InputEvent subtype other than the four listed, so the
            // size is never computed for an unknown layout.
            default:
                throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeInputEvent.AllocationSize()");
        }
    }

    override
    public void Write(InputEvent value, BigEndianStream stream) {
        // Each case writes its tag first and then the fields in the exact order that Read consumes
        // them.
        switch(value) {
            case InputEvent.MouseMove variant_value:
                stream.WriteInt(1);
                FfiConverterFloat.INSTANCE.Write(variant_value.x, stream);
                FfiConverterFloat.INSTANCE.Write(variant_value.y, stream);
                break;
            case InputEvent.MouseButton variant_value:
                stream.WriteInt(2);
                FfiConverterTypeMouseButton.INSTANCE.Write(variant_value.button, stream);
                FfiConverterBoolean.INSTANCE.Write(variant_value.down, stream);
                FfiConverterFloat.INSTANCE.Write(variant_value.x, stream);
                FfiConverterFloat.INSTANCE.Write(variant_value.y, stream);
                FfiConverterUInt8.INSTANCE.Write(variant_value.clicks, stream);
                break;
            case InputEvent.Scroll variant_value:
                stream.WriteInt(3);
                FfiConverterFloat.INSTANCE.Write(variant_value.dx, stream);
                FfiConverterFloat.INSTANCE.Write(variant_value.dy, stream);
                break;
            case InputEvent.Key variant_value:
                stream.WriteInt(4);
                FfiConverterUInt16.INSTANCE.Write(variant_value.hid, stream);
                FfiConverterBoolean.INSTANCE.Write(variant_value.down, stream);
                break;
            // Mirrors the AllocationSize default, so null or an unlisted subtype throws before
            // anything is written.
            default:
                throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeInputEvent.Write()");
        }
    }
}



/// <summary>
/// Maps MouseButton to a 4-byte int that is one more than the enum's numeric value, so the first
/// member travels as 1.
/// </summary>
internal class FfiConverterTypeMouseButton: FfiConverterRustBuffer<MouseButton> {
    public static FfiConverterTypeMouseButton INSTANCE = new FfiConverterTypeMouseButton();

    public override MouseButton Read(BigEndianStream stream) {
        // Undoes the +1 from Write, so a stream value of 1 becomes 0. A stream value of 0 becomes
        // -1, which fails the check below, and -1 is the number shown in the error message.
        var value = stream.ReadInt() - 1;
        // Rejects numbers that name no MouseButton member instead of casting them into an
        // undefined enum value.
        if (Enum.IsDefined(typeof(MouseButton), value)) {
            return (MouseButton)value;
        } else {
            throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeMouseButton.Read()");
        }
    }

    /// <summary>
    /// Fixed size: only the 4-byte int is written, whatever the member.
    /// </summary>
    public override int AllocationSize(MouseButton value) {
        return 4;
    }

    public override void Write(MouseButton value, BigEndianStream stream) {
        // The +1 here and the -1 in Read must stay paired, or every button decodes as its
        // neighbour.
        stream.WriteInt((int)value + 1);
    }
}


/// <summary>
/// Uses the same 1-based int scheme as the MouseButton converter, here for VideoCodec.
/// </summary>
internal class FfiConverterTypeVideoCodec: FfiConverterRustBuffer<VideoCodec> {
    public static FfiConverterTypeVideoCodec INSTANCE = new FfiConverterTypeVideoCodec();

    public override VideoCodec Read(BigEndianStream stream) {
        // A stream value of 1 becomes the codec whose numeric value is 0. A value with no defined
        // member throws below.
        var value = stream.ReadInt() - 1;
        if (Enum.IsDefined(typeof(VideoCodec), value)) {
            return (VideoCodec)value;
        } else {
            throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeVideoCodec.Read()");
        }
    }

    public override int AllocationSize(VideoCodec value) {
        return 4;
    }

    public override void Write(VideoCodec value, BigEndianStream stream) {
        stream.WriteInt((int)value + 1);
    }
}




/// <summary>
/// Encodes a nullable uint as a presence byte, 0 for null and 1 for a value, followed by the value
/// only when one is present.
/// </summary>
internal class FfiConverterOptionalUInt32: FfiConverterRustBuffer<uint?> {
    public static FfiConverterOptionalUInt32 INSTANCE = new FfiConverterOptionalUInt32();

    public override uint? Read(BigEndianStream stream) {
        // Only a 0 byte means null. Read treats any other flag value as present, although Write
        // only ever emits 1.
        if (stream.ReadByte() == 0) {
            return null;
        }
        return FfiConverterUInt32.INSTANCE.Read(stream);
    }

    public override int AllocationSize(uint? value) {
        // Null costs just the flag byte, which matches Write emitting only that byte.
        if (value == null) {
            return 1;
        } else {
            return 1 + FfiConverterUInt32.INSTANCE.AllocationSize((uint)value);
        }
    }

    public override void Write(uint? value, BigEndianStream stream) {
        if (value == null) {
            stream.WriteByte(0);
        } else {
            // The flag must come before the value, because Read decides whether to read anything
            // based on this byte.
            stream.WriteByte(1);
            FfiConverterUInt32.INSTANCE.Write((uint)value, stream);
        }
    }
}

/// <summary>
/// Same presence-byte scheme as FfiConverterOptionalUInt32, with the string body written by
/// FfiConverterString.
/// </summary>
internal class FfiConverterOptionalString: FfiConverterRustBuffer<string?> {
    public static FfiConverterOptionalString INSTANCE = new FfiConverterOptionalString();

    public override string? Read(BigEndianStream stream) {
        // A null string and an absent string are the same here: both produce and consume only a 0
        // byte.
        if (stream.ReadByte() == 0) {
            return null;
        }
        return FfiConverterString.INSTANCE.Read(stream);
    }

    public override int AllocationSize(string? value) {
        if (value == null) {
            return 1;
        } else {
            return 1 + FfiConverterString.INSTANCE.AllocationSize((string)value);
        }
    }

    public override void Write(string? value, BigEndianStream stream) {
        if (value == null) {
            stream.WriteByte(0);
        } else {
            stream.WriteByte(1);
            FfiConverterString.INSTANCE.Write((string)value, stream);
        }
    }
}

/// <summary>
/// Same presence-byte scheme, wrapping FfiConverterTypeDisplayInfo for a value that may be missing.
/// </summary>
internal class FfiConverterOptionalTypeDisplayInfo: FfiConverterRustBuffer<DisplayInfo?> {
    public static FfiConverterOptionalTypeDisplayInfo INSTANCE = new FfiConverterOptionalTypeDisplayInfo();

    public override DisplayInfo? Read(BigEndianStream stream) {
        if (stream.ReadByte() == 0) {
            return null;
        }
        return FfiConverterTypeDisplayInfo.INSTANCE.Read(stream);
    }

    public override int AllocationSize(DisplayInfo? value) {
        if (value == null) {
            return 1;
        } else {
            return 1 + FfiConverterTypeDisplayInfo.INSTANCE.AllocationSize((DisplayInfo)value);
        }
    }

    public override void Write(DisplayInfo? value, BigEndianStream stream) {
        if (value == null) {
            stream.WriteByte(0);
        } else {
            stream.WriteByte(1);
            FfiConverterTypeDisplayInfo.INSTANCE.Write((DisplayInfo)value, stream);
        }
    }
}


/// <summary>
/// Encodes a float array as a 4-byte item count followed by each item, in index order, through
/// FfiConverterFloat.
/// </summary>
internal class FfiConverterSequenceFloat: FfiConverterRustBuffer<float[]> {
    public static FfiConverterSequenceFloat INSTANCE = new FfiConverterSequenceFloat();

    public override float[] Read(BigEndianStream stream) {
        var len = stream.ReadInt();
        // A count of 0 yields a fresh empty array rather than null. A negative count makes the
        // array allocation below throw.
        if (len == 0) {
            return new float[] {};
        } else {
            var result = new float[len];
            // The method group is bound once outside the loop, so the loop calls the same delegate
            // for every item.
            Func<BigEndianStream, float> readItem = FfiConverterFloat.INSTANCE.Read;
            for (int i = 0; i < len; i++) {
                result[i] = readItem(stream);
            }
            return result;
        }
    }

    public override int AllocationSize(float[] value) {
        // The count prefix is always 4 bytes, even for an empty or null array.
        int sizeForLength = 4;

        
        // Null is sized as a bare count, matching Write, which emits a count of 0 for null. A null
        // array therefore reads back as an empty array, not as null.
        if (value == null) {
            return sizeForLength;
        }
        Func<float, int> allocationSizeFn = FfiConverterFloat.INSTANCE.AllocationSize;
        // Enumerable.Sum over ints is checked, so a total past int.MaxValue throws
        // OverflowException rather than wrapping around.
        int sizeForItems = value.Sum(item => allocationSizeFn(item));
        return sizeForLength + sizeForItems;
    }

    public override void Write(float[] value, BigEndianStream stream) {
        // Writing 0 for null keeps the output the same length that AllocationSize reported for
        // null.
        if (value == null) {
            stream.WriteInt(0);
        } else {
            // The count must equal the number of items that follow, because Read allocates exactly
            // that many slots and fills them from index 0 upward.
            stream.WriteInt(value.Length);
            Action<float, BigEndianStream> writeItem = FfiConverterFloat.INSTANCE.Write;
            value.ForEach(item => writeItem(item, stream));
        }
    }
}



/// <summary>
/// Same count-then-items layout as FfiConverterSequenceFloat, with each element encoded by
/// FfiConverterString.
/// </summary>
internal class FfiConverterSequenceString: FfiConverterRustBuffer<string[]> {
    public static FfiConverterSequenceString INSTANCE = new FfiConverterSequenceString();

    public override string[] Read(BigEndianStream stream) {
        var len = stream.ReadInt();
        if (len == 0) {
            return new string[] {};
        } else {
            var result = new string[len];
            Func<BigEndianStream, string> readItem = FfiConverterString.INSTANCE.Read;
            for (int i = 0; i < len; i++) {
                result[i] = readItem(stream);
            }
            return result;
        }
    }

    public override int AllocationSize(string[] value) {
        int sizeForLength = 4;

        
        if (value == null) {
            return sizeForLength;
        }
        Func<string, int> allocationSizeFn = FfiConverterString.INSTANCE.AllocationSize;
        int sizeForItems = value.Sum(item => allocationSizeFn(item));
        return sizeForLength + sizeForItems;
    }

    public override void Write(string[] value, BigEndianStream stream) {
        if (value == null) {
            stream.WriteInt(0);
        } else {
            stream.WriteInt(value.Length);
            Action<string, BigEndianStream> writeItem = FfiConverterString.INSTANCE.Write;
            value.ForEach(item => writeItem(item, stream));
        }
    }
}



/// <summary>
/// Same count-then-items layout, where each element is a whole byte array encoded by
/// FfiConverterByteArray. The outer count gives the number of arrays, not the number of bytes.
/// </summary>
internal class FfiConverterSequenceByteArray: FfiConverterRustBuffer<byte[][]> {
    public static FfiConverterSequenceByteArray INSTANCE = new FfiConverterSequenceByteArray();

    public override byte[][] Read(BigEndianStream stream) {
        var len = stream.ReadInt();
        if (len == 0) {
            return new byte[][] {};
        } else {
            // Only the outer array is allocated here; each inner byte array comes from readItem.
            var result = new byte[len][];
            Func<BigEndianStream, byte[]> readItem = FfiConverterByteArray.INSTANCE.Read;
            for (int i = 0; i < len; i++) {
                result[i] = readItem(stream);
            }
            return result;
        }
    }

    public override int AllocationSize(byte[][] value) {
        int sizeForLength = 4;

        
        if (value == null) {
            return sizeForLength;
        }
        Func<byte[], int> allocationSizeFn = FfiConverterByteArray.INSTANCE.AllocationSize;
        int sizeForItems = value.Sum(item => allocationSizeFn(item));
        return sizeForLength + sizeForItems;
    }

    public override void Write(byte[][] value, BigEndianStream stream) {
        if (value == null) {
            stream.WriteInt(0);
        } else {
            stream.WriteInt(value.Length);
            Action<byte[], BigEndianStream> writeItem = FfiConverterByteArray.INSTANCE.Write;
            value.ForEach(item => writeItem(item, stream));
        }
    }
}



/// <summary>
/// Same count-then-items layout for DisplayInfo values. The total size is 4 plus the sum of each
/// item's own size, e.g. 4 + s1 + s2 for two items.
/// </summary>
internal class FfiConverterSequenceTypeDisplayInfo: FfiConverterRustBuffer<DisplayInfo[]> {
    public static FfiConverterSequenceTypeDisplayInfo INSTANCE = new FfiConverterSequenceTypeDisplayInfo();

    public override DisplayInfo[] Read(BigEndianStream stream) {
        var len = stream.ReadInt();
        if (len == 0) {
            return new DisplayInfo[] {};
        } else {
            var result = new DisplayInfo[len];
            Func<BigEndianStream, DisplayInfo> readItem = FfiConverterTypeDisplayInfo.INSTANCE.Read;
            for (int i = 0; i < len; i++) {
                result[i] = readItem(stream);
            }
            return result;
        }
    }

    public override int AllocationSize(DisplayInfo[] value) {
        int sizeForLength = 4;

        
        if (value == null) {
            return sizeForLength;
        }
        Func<DisplayInfo, int> allocationSizeFn = FfiConverterTypeDisplayInfo.INSTANCE.AllocationSize;
        int sizeForItems = value.Sum(item => allocationSizeFn(item));
        return sizeForLength + sizeForItems;
    }

    /// <summary>
    /// As in the other sequence converters, null is written as an empty sequence, so it reads back
    /// as a zero-length DisplayInfo array.
    /// </summary>
    public override void Write(DisplayInfo[] value, BigEndianStream stream) {
        if (value == null) {
            stream.WriteInt(0);
        } else {
            stream.WriteInt(value.Length);
            Action<DisplayInfo, BigEndianStream> writeItem = FfiConverterTypeDisplayInfo.INSTANCE.Write;
            value.ForEach(item => writeItem(item, stream));
        }
    }
}
