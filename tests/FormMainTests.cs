using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraEditors;
using Xunit;

namespace UsbCardReaderSettings.Tests;

[Collection("reader")]
public class FormMainTests
{
    private static string[] Names<T>(LookUpEdit edit) =>
        ((IEnumerable<Tuple<string, T>>)edit.Properties.DataSource).Select(item => item.Item1).ToArray();

    [Fact]
    public void StartShowsDeviceTypesAndDecModesInRussian()
    {
        using var form = Window.Open();

        Assert.Equal("Настройки ASM", form.Text);
        Assert.Equal(new[] { "ST-CE011-EM", "ST-CE011-MF", "ST-PR144-QEMBK", "ST-PR144-QMFBK" },
            Names<DeviceType>(form.Get<LookUpEdit>("lookUpEditDeviceType")));
        Assert.Equal(new[]
            {
                "H + 2'D + 4'D", "13'D", "18'D в D", "5'D в D", "8'D в D последние 4 байта", "10'D в D обратный",
                "8'D в D последние 3 байта", "00 + 8'D в последних 3 байтах",
                "8'D в D последние 4 байта, младший байт вторым", "10'D в D4"
            },
            Names<USBWrapper.Mode>(form.Get<LookUpEdit>("lookUpEditMode")));
    }
}
