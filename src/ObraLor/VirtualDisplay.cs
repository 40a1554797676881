using System.Runtime.InteropServices;
using System.Text;
using uniffi.rb_client;

namespace ObraLor;

/// <summary>
/// The program's own virtual screen, for a PC with no screen of its own: without one, Windows stops
/// at the sign-in screen and there is nothing to share. Its driver package travels in the app's
/// folder (VirtualDisplay\ObraLorDisplay.inf); without it, nothing here is offered.
/// </summary>
internal static class VirtualDisplay
{
    private static readonly string Inf = Path.Combine(AppContext.BaseDirectory, "VirtualDisplay", "ObraLorDisplay.inf");
    private const string HardwareId = @"Root\ObraLorDisplay";

    public static bool Packaged => File.Exists(Inf);

    /// <summary>No active display of its own.</summary>
    public static bool Needed() => RbClientMethods.WindowsDisplays().Length == 0;

    /// <summary>Some virtual display is there already, ours or not.</summary>
    public static bool Installed() => RbClientMethods.WindowsVirtualDisplay() is not null;

    /// <summary>Adds the driver package and creates its device. Null, or what went wrong.</summary>
    public static string? Install()
    {
        var className = new char[64];
        if (!SetupDiGetINFClassW(Inf, out var classGuid, className, (uint)className.Length, out _)) return Failed("SetupDiGetINFClass");
        var set = SetupDiCreateDeviceInfoList(ref classGuid, 0);
        if (set == -1) return Failed("SetupDiCreateDeviceInfoList");
        try
        {
            var device = new SP_DEVINFO_DATA { cbSize = (uint)Marshal.SizeOf<SP_DEVINFO_DATA>() };
            var ids = Encoding.Unicode.GetBytes(HardwareId + "\0\0");
            if (!SetupDiCreateDeviceInfoW(set, new string(className).TrimEnd('\0'), ref classGuid, null, 0, DICD_GENERATE_ID, ref device)) return Failed("SetupDiCreateDeviceInfo");
            if (!SetupDiSetDeviceRegistryPropertyW(set, ref device, SPDRP_HARDWAREID, ids, (uint)ids.Length)) return Failed("SetupDiSetDeviceRegistryProperty");
            if (!SetupDiCallClassInstaller(DIF_REGISTERDEVICE, set, ref device)) return Failed("DIF_REGISTERDEVICE");
        }
        finally { SetupDiDestroyDeviceInfoList(set); }
        if (!UpdateDriverForPlugAndPlayDevicesW(0, HardwareId, Inf, INSTALLFLAG_FORCE, out _)) return Failed("UpdateDriverForPlugAndPlayDevices");
        Log.Write("virtual display installed");
        return null;
    }

    /// <summary>Removes its devices and its driver package.</summary>
    public static void Uninstall()
    {
        var set = SetupDiGetClassDevsW(0, null, 0, DIGCF_ALLCLASSES);
        if (set != -1)
        {
            try
            {
                var device = new SP_DEVINFO_DATA { cbSize = (uint)Marshal.SizeOf<SP_DEVINFO_DATA>() };
                var buffer = new byte[1024];
                for (uint i = 0; SetupDiEnumDeviceInfo(set, i, ref device); i++)
                {
                    if (SetupDiGetDeviceRegistryPropertyW(set, ref device, SPDRP_HARDWAREID, out _, buffer, (uint)buffer.Length, out var size)
                        && Encoding.Unicode.GetString(buffer, 0, (int)size).Split('\0').Contains(HardwareId, StringComparer.OrdinalIgnoreCase)
                        && !SetupDiCallClassInstaller(DIF_REMOVE, set, ref device))
                        Log.Write(Failed("DIF_REMOVE"));
                }
            }
            finally { SetupDiDestroyDeviceInfoList(set); }
        }
        Log.Write(DiUninstallDriverW(0, Inf, 0, out _) ? "virtual display uninstalled" : Failed("DiUninstallDriver"));
    }

    /// <summary>Makes the virtual display the main screen, when there is one.</summary>
    public static void MakeMain()
    {
        if (RbClientMethods.WindowsVirtualDisplay() is not { } id) return;
        try { if (RbClientMethods.WindowsMakePrimary(id)) Log.Write("virtual display is the main screen"); }
        catch (Exception e) { Log.Write("virtual display main: " + Api.Describe(e)); }
    }

    private static string Failed(string what) => $"virtual display: {what} failed ({Marshal.GetLastWin32Error()})";

    private const uint DICD_GENERATE_ID = 1, SPDRP_HARDWAREID = 1, DIF_REGISTERDEVICE = 0x19, DIF_REMOVE = 5,
        INSTALLFLAG_FORCE = 1, DIGCF_ALLCLASSES = 4;

    [StructLayout(LayoutKind.Sequential)]
    private struct SP_DEVINFO_DATA { public uint cbSize; public Guid ClassGuid; public uint DevInst; public nint Reserved; }

    [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool SetupDiGetINFClassW(string infName, out Guid classGuid, [Out] char[] className, uint size, out uint required);
    [DllImport("setupapi.dll", SetLastError = true)]
    private static extern nint SetupDiCreateDeviceInfoList(ref Guid classGuid, nint parent);
    [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool SetupDiCreateDeviceInfoW(nint set, string name, ref Guid classGuid, string? description, nint parent, uint flags, ref SP_DEVINFO_DATA device);
    [DllImport("setupapi.dll", SetLastError = true)]
    private static extern bool SetupDiSetDeviceRegistryPropertyW(nint set, ref SP_DEVINFO_DATA device, uint property, byte[] value, uint size);
    [DllImport("setupapi.dll", SetLastError = true)]
    private static extern bool SetupDiCallClassInstaller(uint function, nint set, ref SP_DEVINFO_DATA device);
    [DllImport("setupapi.dll", SetLastError = true)]
    private static extern bool SetupDiDestroyDeviceInfoList(nint set);
    [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern nint SetupDiGetClassDevsW(nint classGuid, string? enumerator, nint parent, uint flags);
    [DllImport("setupapi.dll", SetLastError = true)]
    private static extern bool SetupDiEnumDeviceInfo(nint set, uint index, ref SP_DEVINFO_DATA device);
    [DllImport("setupapi.dll", SetLastError = true)]
    private static extern bool SetupDiGetDeviceRegistryPropertyW(nint set, ref SP_DEVINFO_DATA device, uint property, out uint type, byte[] buffer, uint size, out uint required);
    [DllImport("newdev.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool UpdateDriverForPlugAndPlayDevicesW(nint parent, string hardwareId, string infPath, uint flags, out bool reboot);
    [DllImport("newdev.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool DiUninstallDriverW(nint parent, string infPath, uint flags, out bool reboot);
}
