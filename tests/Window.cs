using System;
using System.IO;
using System.Reflection;
using UsbCardReaderSettings.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UsbCardReaderSettings.Tests;

/// <summary>Opens FormMain as the program does, with the settings kept in a temporary folder.</summary>
internal static class Window
{
    static Window()
    {
        var folder = Path.Combine(Path.GetTempPath(), "UsbCardReaderSettings.Tests." + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
    }

    /// <summary>
    /// A new window, shown as the program shows it (its bindings work from then on), started from default
    /// settings or from what the last window saved.
    /// </summary>
    public static FormMain Open(bool keepSaved = false)
    {
        if (!keepSaved)
            Settings.Default.Reset();
        var form = new FormMain();
        form.Show();
        return form;
    }

    public static T Get<T>(this FormMain form, string field) =>
        (T)typeof(FormMain).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(form);
}

/// <summary>Reads what the reader stand-in keeps beyond what Usb.Get returns.</summary>
internal static class Reader
{
    [System.Runtime.InteropServices.DllImport("usb.dll")]
    private static extern void hidWriteData(int start, int length, byte[] data);

    [System.Runtime.InteropServices.DllImport("usb.dll")]
    private static extern void hidReadData(int start, int length, byte[] data);

    /// <summary>The keyboard language last set, which the stand-in's Get reply carries at offset 21.</summary>
    public static byte Language()
    {
        hidWriteData(0, 6, new byte[] { 0xAA, 0, 1, 0x83, 0x82, 0xBB });
        var reply = new byte[30];
        hidReadData(0, reply.Length, reply);
        return reply[21];
    }
}
