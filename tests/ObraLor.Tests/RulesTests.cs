using System.Text.Json;
using System.Text.RegularExpressions;
using ObraLor;
using uniffi.rb_client;
using Xunit;

namespace ObraLor.Tests;

public class RulesTests
{
    [Theory]
    [InlineData("412667899", "412 667 899")]
    [InlineData(" 412-667 8991234", "412 667 899")]
    [InlineData("41", "41")]
    public void RemoteIdsAreNineDigitsInGroupsOfThree(string typed, string shown) =>
        Assert.Equal(shown, RemoteIdFormat.Format(typed));

    [Fact]
    public void EnglishComesFromTheTableAndKnownServerCodesGetTheirOwnText()
    {
        Assert.True(L.English);                                  // RB_LANG=en
        Assert.Equal("Connect", L.T("Conectar"));
        Assert.Equal("Texto sin fila", L.T("Texto sin fila"));
        Assert.StartsWith("Your plan doesn't allow more computers", L.Api("DEVICE_LIMIT", "Tu plan no permite más equipos"));
        Assert.StartsWith("All your plan's simultaneous connections", L.Api("SEAT_LIMIT", "x"));
        Assert.Equal("Connect", L.Api("OTHER", "Conectar"));
    }

    /// <summary>Every literal that src/ hands to L.T, L.F or a Ui helper has its English row.</summary>
    [Fact]
    public void EveryScreenStringHasAnEnglishRow()
    {
        var src = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src"));
        var table = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path.Combine(src, "l10n.en.json")))!;
        var call = new Regex(@"\b(?:L\.T|L\.F|Ui\.(?:Text|Caption|Button|AccentButton))\(\s*""((?:[^""\\]|\\.)+)""");
        var missing = Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
            .Where(f => !f.Contains("/obj/") && !f.Contains("/bin/"))
            .SelectMany(f => call.Matches(File.ReadAllText(f)).Select(m => Regex.Unescape(m.Groups[1].Value)))
            .Where(s => Regex.IsMatch(s.Replace("ObraLor", ""), @"\p{Ll}{3}") && !table.ContainsKey(s))
            .Distinct().ToList();
        Assert.Empty(missing);
    }

    [Fact]
    public void AgentMessagesSurviveTheirLineAndLeaveOutWhatIsNotSet()
    {
        var sent = new AgentMessage { Type = "status", State = HostStatus.Sharing, RemoteId = "412667899", Names = ["a.txt"], AllowControl = false };
        var line = sent.Serialize();
        Assert.DoesNotContain("SecurityCode", line);
        var read = AgentMessage.Parse(line)!;
        Assert.Equal((sent.Type, sent.State, sent.RemoteId, sent.AllowControl), (read.Type, read.State, read.RemoteId, read.AllowControl));
        Assert.Equal(sent.Names, read.Names);
        Assert.Null(AgentMessage.Parse("not json"));
    }

    static T RoundTrip<T>(FfiConverterRustBuffer<T> converter, T value)
    {
        var memory = new MemoryStream();
        converter.Write(value, new BigEndianStream(memory));
        Assert.Equal(converter.AllocationSize(value), memory.Length);
        memory.Position = 0;
        return converter.Read(new BigEndianStream(memory));
    }

    [Fact]
    public void RecordsAndEnumsCrossTheFfiUnchanged()
    {
        InputEvent[] events =
        [
            new InputEvent.MouseMove(0.25f, 1f),
            new InputEvent.MouseButton(MouseButton.Right, true, 0.5f, 0.75f, 2),
            new InputEvent.Scroll(0f, -1f),
            new InputEvent.Key(0x4C, false),
        ];
        foreach (var e in events) Assert.Equal(e, RoundTrip(FfiConverterTypeInputEvent.INSTANCE, e));

        var frame = new VideoFrame(7, true, VideoCodec.H264, 1920, 1080, [[1, 2], [3]], [9, 8, 7], ulong.MaxValue);
        var back = RoundTrip(FfiConverterTypeVideoFrame.INSTANCE, frame);
        Assert.Equal((frame.sequence, frame.keyframe, frame.codec, frame.width, frame.height, frame.captureUs),
                     (back.sequence, back.keyframe, back.codec, back.width, back.height, back.captureUs));
        Assert.Equal(frame.parameterSets, back.parameterSets);
        Assert.Equal(frame.data, back.data);

        DisplayInfo[] displays = [new(1, "Pantalla ñ", 2560, 1440)];
        Assert.Equal(displays, RoundTrip(FfiConverterSequenceTypeDisplayInfo.INSTANCE, displays));
        Assert.Null(RoundTrip(FfiConverterOptionalString.INSTANCE, null));
    }
}
