using Microsoft.Win32;

namespace ObraLor;

/// <summary>Opening ObraLor when Windows starts: the current user's Run key.</summary>
internal static class Autostart
{
    const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

    public static void Apply(bool on)
    {
        try
        {
            using var key = Registry.CurrentUser.CreateSubKey(RunKey);
            if (on) key.SetValue("ObraLor", "\"" + Environment.ProcessPath + "\"");
            else key.DeleteValue("ObraLor", false);
        }
        catch (Exception e) { Log.Write("autostart: " + e.Message); }
    }
}
