/*
 * Calls the Usb setters, then reads the values back through the matching getters and checks they
 * come back as sent. All tests share one reader's state, so each test sets every value it asserts
 * before reading.
 */
using System.Linq;
using USBWrapper;
using USBWrapper.Enums;
using Xunit;

namespace UsbCardReaderSettings.Tests;

/// <summary>
/// The named collection keeps these tests from running alongside each other against the shared
/// reader.
/// </summary>
[Collection("reader")]
public class UsbTests
{
    [Fact]
    public void SetDataAndSetLangAreReadBackByGet()
    {
        // All eight bytes are compared as one array against the prefix and suffix that Get
        // returns.
        var bytes = new byte[] { 0x0D, 0x0A, 0x41, 0xFF, 0x01, 0x02, 0x03, 0x04 };
        Usb.SetLang((byte)LanguageSetting.NonLatin);
        // The assertions below show the flags' order: semicolon true, question mark false, then
        // separator and enter.
        Usb.SetData(Mode.L8inDLast3bytes, bytes, true, false, ESeparator.Slash, true);

        var (mode, semicolon, questionMark, separator, enter, prefixAndSuffix) = Usb.Get();

        Assert.Equal(Mode.L8inDLast3bytes, mode);
        Assert.True(semicolon);
        Assert.False(questionMark);
        Assert.Equal(ESeparator.Slash, separator);
        Assert.True(enter);
        Assert.Equal(bytes, prefixAndSuffix);
    }

    [Fact]
    public void QrAndWiegandSettingsAndVersionAreReadBack()
    {
        Usb.SetQrData(EBaud.Rate57600, ECardMfMode.Card14443B, ELightMode.Off, EOutputFormat.Wiegand34,
            EOutputFormat.Wiegand64, true);
        Usb.SetWiegandSetting(EWiegandOutFormat.HEX, EWiegandMode.MSB, EWiegandDirection.Reverse,
            EWiegandSensitivity.Low);

        Assert.Equal((EBaud.Rate57600, ECardMfMode.Card14443B, ELightMode.Off, EOutputFormat.Wiegand34,
            EOutputFormat.Wiegand64, true), Usb.GetQrSettings());
        Assert.Equal((EWiegandOutFormat.HEX, EWiegandMode.MSB, EWiegandDirection.Reverse, EWiegandSensitivity.Low),
            Usb.GetWiegandSettings());
        Assert.Equal("USB reader stand-in 1.0", Usb.QrGetVersion());
    }

    [Fact]
    public void QrResetToDefaultsClearsQrAndWiegandSettings()
    {
        Usb.SetQrData(EBaud.Rate115200, ECardMfMode.Card14443AB, ELightMode.Always, EOutputFormat.Wiegand58,
            EOutputFormat.Wiegand58, true);
        Usb.SetWiegandSetting(EWiegandOutFormat.HEX, EWiegandMode.MSB, EWiegandDirection.Reverse,
            EWiegandSensitivity.Medium);

        // After the reset, every QR and Wiegand field reads back as zero, and enableCard reads
        // back as false.
        Usb.QrResetToDefaults();

        Assert.Equal(((EBaud)0, (ECardMfMode)0, (ELightMode)0, (EOutputFormat)0, (EOutputFormat)0, false),
            Usb.GetQrSettings());
        Assert.Equal(((EWiegandOutFormat)0, (EWiegandMode)0, (EWiegandDirection)0, (EWiegandSensitivity)0),
            Usb.GetWiegandSettings());
    }

    [Fact]
    public void FrameWhoseChecksumIsZeroIsStillTaken()
    {
        // len 17 ^ 0x82 ^ mode 0x0E ^ 0 0 0 0 ^ 0 1 0 ^ 0x9C, 0..0 gives a checksum of 0, which is still sent.
        var bytes = new byte[] { 0x9C, 0, 0, 0, 0, 0, 0, 0 };
        // The optional flags and separator are left at their defaults, since only mode and bytes
        // are checked.
        Usb.SetData(Mode.L8inDLast4bytesSecond, bytes);

        var (mode, _, _, _, _, prefixAndSuffix) = Usb.Get();

        Assert.Equal(Mode.L8inDLast4bytesSecond, mode);
        Assert.Equal(bytes, prefixAndSuffix);
    }

    [Fact]
    public void CardDisabledSendsMfModeZero()
    {
        Usb.SetQrData(EBaud.Rate9600, ECardMfMode.Card14443A, ELightMode.Auto, EOutputFormat.Wiegand26,
            EOutputFormat.Wiegand26, false);

        var settings = Usb.GetQrSettings();

        // The card was disabled, so the mode reads back as zero even though Card14443A was passed.
        Assert.Equal((ECardMfMode)0, settings.cardMfMode);
        Assert.False(settings.enableCard);
    }
}
