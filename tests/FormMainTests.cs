/*
 * Drives FormMain through its named editors and ribbon buttons, checking the lists and values the
 * window shows and what it sends to and reads from the reader. Each test opens a window with
 * Window.Open and picks values by setting an editor's EditValue. The Settings helper reads the
 * form's settings object, so a test can check what the window stored as well as what it shows.
 * Write and read tests first put known data into Usb, then click the ribbon's write or read button
 * and compare both sides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTab;
using USBWrapper;
using USBWrapper.Enums;
using Xunit;

namespace UsbCardReaderSettings.Tests;

/// <summary>
/// xUnit runs the tests of one collection one at a time; these tests put data into Usb and Reader
/// and read it back, so running them side by side could mix their data.
/// </summary>
[Collection("reader")]
public class FormMainTests
{
    /// <summary>
    /// The cast throws InvalidCastException if DataSource holds pairs with another value type, so T
    /// must match the editor.
    /// </summary>
    private static Tuple<string, T>[] List<T>(FormMain form, string lookUp) =>
        ((IEnumerable<Tuple<string, T>>)form.Get<LookUpEdit>(lookUp).Properties.DataSource).ToArray();

    private static Mode[] Modes(FormMain form) => List<Mode>(form, "lookUpEditMode").Select(item => item.Item2).ToArray();

    private static ReaderSettings Settings(FormMain form) => form.Get<ReaderSettings>("settings");

    /// <summary>
    /// With the stub editors, a value equal to the current one returns early and raises no
    /// EditValueChanged, so a test that needs a change must first choose something else.
    /// </summary>
    private static void Choose(FormMain form, string editor, object value) => form.Get<BaseEdit>(editor).EditValue = value;

    [Fact]
    public void StartShowsDeviceTypesAndDecModesInRussian()
    {
        using var form = Window.Open();

        Assert.Equal("Настройки ASM", form.Text);
        Assert.Equal(new[] { "ST-CE011-EM", "ST-CE011-MF", "ST-PR144-QEMBK", "ST-PR144-QMFBK" },
            List<DeviceType>(form, "lookUpEditDeviceType").Select(item => item.Item1));
        Assert.Equal(new[]
            {
                "H + 2'D + 4'D", "13'D", "18'D в D", "5'D в D", "8'D в D последние 4 байта", "10'D в D обратный",
                "8'D в D последние 3 байта", "00 + 8'D в последних 3 байтах",
                "8'D в D последние 4 байта, младший байт вторым", "10'D в D4"
            },
            List<Mode>(form, "lookUpEditMode").Select(item => item.Item1));
    }

    [Theory]
    [InlineData(DeviceType.STCE011EM, false, false, Mode.L13inD)]
    [InlineData(DeviceType.STPR144QEMBK, true, false, Mode.L13inD)]
    [InlineData(DeviceType.STPR144QMFBK, true, true, Mode.L18inD)]
    public void DeviceTypeSetsAdvancedTabMfRowAndModeList(DeviceType type, bool advanced, bool mfRow, Mode second)
    {
        using var form = Window.Open();
        // Choosing another type first makes the next choice a real change, and choosing a mode
        // other than the first makes the reset visible. For STCE011EM the first pick is
        // STPR144QMFBK; for the others it is STCE011EM.
        Choose(form, "lookUpEditDeviceType", type == DeviceType.STCE011EM ? DeviceType.STPR144QMFBK : DeviceType.STCE011EM);
        Choose(form, "lookUpEditMode", Mode.L10inD4bytes);

        Choose(form, "lookUpEditDeviceType", type);

        Assert.Equal(type, Settings(form).Type);
        Assert.Equal(advanced, form.Get<XtraTabPage>("xtraTabPageQrSettings").PageEnabled);
        Assert.Equal(mfRow ? LayoutVisibility.Always : LayoutVisibility.Never,
            form.Get<LayoutControlItem>("layoutControlItemMfCardSettings").Visibility);
        // The second mode in the list depends on the type, while the mode goes back to
        // H2D4PlusH2D4 in both the settings and the editor.
        Assert.Equal(second, Modes(form)[1]);
        Assert.Equal(Mode.H2D4PlusH2D4, Settings(form).Mode);
        Assert.Equal(Mode.H2D4PlusH2D4, form.Get<LookUpEdit>("lookUpEditMode").EditValue);
    }

    [Fact]
    public void HexFilterListsTheTypesHexModes()
    {
        using var form = Window.Open();
        var filter = form.Get<RadioGroup>("radioGroupModeFilter");
        Choose(form, "lookUpEditDeviceType", DeviceType.STCE011MF);

        // The filter index is taken as the EModeGroup value, so the filter's items must follow
        // that enum's order.
        filter.SelectedIndex = (int)EModeGroup.HEX;
        Assert.Equal(new[]
        {
            Mode.L14inHEX7bytes, Mode.L14inHEXReverse7bytes, Mode.L8inHEXReverse, Mode.L6inHEX, Mode.L10inHEX,
            Mode.L8inHEX
        }, Modes(form));
        Assert.Equal("13'D как 6'H последние 3 байта", List<Mode>(form, "lookUpEditMode")[3].Item1);
        Assert.Equal(Mode.L14inHEX7bytes, Settings(form).Mode);

        Choose(form, "lookUpEditDeviceType", DeviceType.STPR144QEMBK);
        Assert.Equal(new[] { Mode.L8inHEXReverse, Mode.L10inHEX, Mode.L8inHEX }, Modes(form));

        Choose(form, "lookUpEditDeviceType", DeviceType.STPR144QMFBK);
        Assert.Equal(Tuple.Create("13'D как 6'H последние 3 байта", Mode.L13inD), List<Mode>(form, "lookUpEditMode")[3]);
    }

    [Fact]
    public void SeparatorIsOfferedOnlyForSeparatorModes()
    {
        using var form = Window.Open();
        var check = form.Get<CheckEdit>("checkEditSeparator");
        var symbol = form.Get<RadioGroup>("radioGroupDelimiterSymbol");
        Choose(form, "lookUpEditMode", Mode.L18inD);
        Assert.False(check.Enabled);

        Choose(form, "lookUpEditMode", Mode.L00Plus8inDLast3Bytes);
        Assert.True(check.Enabled);
        // The symbol choice stays disabled until the check box is ticked; index 1 is then Slash.
        Assert.False(symbol.Enabled);
        check.Checked = true;
        Assert.True(symbol.Enabled);
        symbol.SelectedIndex = 1;
        Assert.Equal(ESeparator.Slash, Settings(form).AddSeparator);

        Choose(form, "lookUpEditMode", Mode.L10inD4bytes);
        // Moving to a mode without a separator unticks and disables both controls and sets
        // AddSeparator back to None.
        Assert.False(check.Enabled || check.Checked || symbol.Enabled);
        Assert.Equal(ESeparator.None, Settings(form).AddSeparator);
    }

    [Fact]
    public void WriteSendsTheWindowToTheReader()
    {
        // Returns the QR settings to their defaults, so the baud rate checked below does not come
        // from an earlier test.
        Usb.QrResetToDefaults();
        using var form = Window.Open();
        Choose(form, "lookUpEditDeviceType", DeviceType.STPR144QEMBK);
        var tabs = form.Get<XtraTabControl>("xtraTabControlSettings");
        tabs.SelectedTabPage = form.Get<XtraTabPage>("xtraTabPageQrSettings");
        Choose(form, "lookUpEditBaudRate", EBaud.Rate38400);
        Choose(form, "lookUpEditWiegandSensitivity", EWiegandSensitivity.Low);
        tabs.SelectedTabPage = form.Get<XtraTabPage>("xtraTabPageCommonSettings");
        // The QR values are set while the type is STPR144QEMBK, and then the type is switched. The
        // first write leaves the QR baud rate at 9600, and the second write, after switching back,
        // sends 38400 and Low.
        Choose(form, "lookUpEditDeviceType", DeviceType.STCE011EM);
        Choose(form, "lookUpEditMode", Mode.L8inDLast3bytes);
        // Only the check box is ticked, so the written separator, Comma, comes from the symbol
        // group's starting selection.
        form.Get<CheckEdit>("checkEditSeparator").Checked = true;
        form.Get<CheckEdit>("checkEditQMark").Checked = true;
        // The fields are written as eight bytes read as hex in either case: "1F" gives the first
        // byte 0x1F, "0a" gives the last byte 0x0A, and the other bytes are 0.
        Choose(form, "textEditFirstPrefix", "1F");
        Choose(form, "textEditFourthSuffix", "0a");
        // Language item 1 is written as AmericanStyle, and item 0, further down, as NonLatin.
        form.Get<RadioGroup>("radioGroupSelectLang").SelectedIndex = 1;

        form.Get<BarButtonItem>("barButtonItemWriteSettings").PerformClick();

        var (mode, semicolon, questionMark, separator, enter, prefixAndSuffix) = Usb.Get();
        Assert.Equal((Mode.L8inDLast3bytes, false, true, ESeparator.Comma, false),
            (mode, semicolon, questionMark, separator, enter));
        Assert.Equal(new byte[] { 0x1F, 0, 0, 0, 0, 0, 0, 0x0A }, prefixAndSuffix);
        Assert.Equal((byte)LanguageSetting.AmericanStyle, Reader.Language());
        Assert.Equal(EBaud.Rate9600, Usb.GetQrSettings().baudRate);

        Choose(form, "lookUpEditDeviceType", DeviceType.STPR144QEMBK);
        form.Get<RadioGroup>("radioGroupSelectLang").SelectedIndex = 0;
        form.Get<BarButtonItem>("barButtonItemWriteSettings").PerformClick();

        Assert.Equal((byte)LanguageSetting.NonLatin, Reader.Language());
        Assert.Equal(EBaud.Rate38400, Usb.GetQrSettings().baudRate);
        Assert.Equal(EWiegandSensitivity.Low, Usb.GetWiegandSettings().wiegandSensitivity);
    }

    [Fact]
    public void ReadFillsTheWindowFromTheReader()
    {
        // The reader holds a DEC mode with prefix byte 0x0D and suffix byte 0xAB, semicolon and
        // enter on, and Slash as separator. The form starts on the HEX filter, so the read must
        // switch it to DEC.
        Usb.SetData(Mode.L00Plus8inDLast3Bytes, new byte[] { 0x0D, 1, 2, 3, 4, 5, 6, 0xAB }, true, false,
            ESeparator.Slash, true);
        Usb.SetQrData(EBaud.Rate115200, ECardMfMode.Card14443AB, ELightMode.Off, EOutputFormat.Wiegand34,
            EOutputFormat.Wiegand64, true);
        Usb.SetWiegandSetting(EWiegandOutFormat.HEX, EWiegandMode.MSB, EWiegandDirection.Reverse,
            EWiegandSensitivity.Medium);
        using var form = Window.Open();
        Choose(form, "lookUpEditDeviceType", DeviceType.STPR144QMFBK);
        form.Get<RadioGroup>("radioGroupModeFilter").SelectedIndex = (int)EModeGroup.HEX;

        form.Get<BarButtonItem>("barButtonItemReadSettings").PerformClick();

        Assert.Equal((int)EModeGroup.DEC, form.Get<RadioGroup>("radioGroupModeFilter").SelectedIndex);
        Assert.Equal(Mode.L00Plus8inDLast3Bytes, form.Get<LookUpEdit>("lookUpEditMode").EditValue);
        Assert.True(form.Get<CheckEdit>("checkEditSemmi").Checked && form.Get<CheckEdit>("checkEditEnter").Checked);
        Assert.True(form.Get<CheckEdit>("checkEditSeparator").Checked);
        Assert.Equal(1, form.Get<RadioGroup>("radioGroupDelimiterSymbol").SelectedIndex);
        // Bytes come back as two uppercase hex digits: 0x0D shows as "0D" and 0xAB as "AB".
        Assert.Equal("0D", form.Get<TextEdit>("textEditFirstPrefix").EditValue);
        Assert.Equal("AB", form.Get<TextEdit>("textEditFourthSuffix").EditValue);
        Assert.StartsWith("USB reader stand-in", (string)form.Get<TextEdit>("textEditVersion").EditValue);
        // For both Card14443AB here and Card14443B after the second read, the test expects the
        // editor to show Card14443A.
        Assert.Equal(ECardMfMode.Card14443A, form.Get<LookUpEdit>("lookUpEditMfCardSettings").EditValue);
        // The output format editor shows the second format given to SetQrData, Wiegand64.
        Assert.Equal(EOutputFormat.Wiegand64, form.Get<LookUpEdit>("lookUpEditQrOutputFormat").EditValue);
        Assert.Equal(EWiegandSensitivity.Medium, form.Get<LookUpEdit>("lookUpEditWiegandSensitivity").EditValue);

        Usb.SetQrData(EBaud.Rate9600, ECardMfMode.Card14443B, ELightMode.Auto, EOutputFormat.Wiegand26,
            EOutputFormat.Wiegand26, false);
        form.Get<BarButtonItem>("barButtonItemReadSettings").PerformClick();
        Assert.Equal(ECardMfMode.Card14443A, form.Get<LookUpEdit>("lookUpEditMfCardSettings").EditValue);
    }

    [Fact]
    public void EnglishFromTheRibbonTranslatesTheWindowAndKeepsTheChoices()
    {
        using var form = Window.Open();
        Choose(form, "lookUpEditLightMode", ELightMode.Off);
        Choose(form, "lookUpEditMode", Mode.L5inD);
        var ribbon = form.Get<RibbonControl>("ribbonControlUsbReaderConfiguration");
        ribbon.SelectedTab = form.Get<RibbonPage>("ribbonPageSettings");
        // The command is found as the button with that text anywhere under the ribbon; Single
        // fails if no button or more than one has it.
        var english = Descendants(ribbon).OfType<Button>().Single(button => button.Text == "English");

        english.PerformClick();

        Assert.Equal("ASM Settings", form.Text);
        Assert.Equal(" Read", form.Get<BarButtonItem>("barButtonItemReadSettings").Caption);
        Assert.Equal("Only outside of Latin alphabet",
            form.Get<RadioGroup>("radioGroupSelectLang").Properties.Items[0].Description);
        // The lists are rebuilt with English captions, and the values chosen before, L5inD and
        // Off, stay selected.
        Assert.Contains(Tuple.Create("5'D in D", Mode.L5inD), List<Mode>(form, "lookUpEditMode"));
        Assert.Contains(Tuple.Create("Off", ELightMode.Off), List<ELightMode>(form, "lookUpEditLightMode"));
        Assert.Equal(Mode.L5inD, form.Get<LookUpEdit>("lookUpEditMode").EditValue);
        Assert.Equal(ELightMode.Off, form.Get<LookUpEdit>("lookUpEditLightMode").EditValue);
    }

    /// <summary>
    /// Lists every control below the given one, with each child followed by its own descendants.
    /// </summary>
    private static IEnumerable<Control> Descendants(Control control) =>
        control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));

    [Fact]
    public void ClosingKeepsConfigurationLanguageAndModeGroupForTheNextStart()
    {
        using (var form = Window.Open())
        {
            Choose(form, "lookUpEditDeviceType", DeviceType.STPR144QMFBK);
            form.Get<RadioGroup>("radioGroupModeFilter").SelectedIndex = (int)EModeGroup.HEX;
            Choose(form, "lookUpEditMode", Mode.L10inHEX);
            Choose(form, "textEditSecondPrefix", "7E");
            // The UI culture is set to English just before closing, and the next window's English
            // title checks that closing saved the language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en");
            form.Close();
        }

        // The second window opens with keepSaved: true, and its checks expect the values chosen
        // before closing.
        using var next = Window.Open(keepSaved: true);

        Assert.Equal("ASM Settings", next.Text);
        Assert.Equal((int)EModeGroup.HEX, next.Get<RadioGroup>("radioGroupModeFilter").SelectedIndex);
        Assert.Equal(DeviceType.STPR144QMFBK, next.Get<LookUpEdit>("lookUpEditDeviceType").EditValue);
        Assert.Equal(Mode.L10inHEX, next.Get<LookUpEdit>("lookUpEditMode").EditValue);
        Assert.Equal("7E", next.Get<TextEdit>("textEditSecondPrefix").EditValue);
    }
}
