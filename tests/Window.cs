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
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
    }

    /// <summary>A new window, started from default settings or from what the last window saved.</summary>
    public static FormMain Open(bool keepSaved = false)
    {
        if (!keepSaved)
            Settings.Default.Reset();
        return new FormMain();
    }

    public static T Get<T>(this FormMain form, string field) =>
        (T)typeof(FormMain).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(form);
}
