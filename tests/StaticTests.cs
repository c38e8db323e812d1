/*
 * Checks that Static.Serialize and Static.Deserialize carry a ReaderSettings through XML
 * unchanged, and that unusable input gives default settings.
 */
using USBWrapper;
using USBWrapper.Enums;
using Xunit;

namespace UsbCardReaderSettings.Tests;

public class StaticTests
{
    [Fact]
    public void SettingsSurviveTheXmlRoundTripAndBadXmlGivesDefaults()
    {
        var settings = new ReaderSettings
        {
            Type = DeviceType.STPR144QMFBK, Mode = Mode.L6inHEX, AddSeparator = ESeparator.Comma, AddEnter = true,
            FirstPrefixByte = "0D", FourthSuffixByte = "FF", CardMfMode = ECardMfMode.Card14443B, EnableCard = true,
            WiegandSensitivity = EWiegandSensitivity.Low
        };
        var xml = Static.Serialize(settings);

        var back = Static.Deserialize(xml);

        // Comparing the serialized text checks every serialized property at once, without
        // ReaderSettings needing its own equality.
        Assert.Equal(xml, Static.Serialize(back));
        Assert.Equal(Mode.L6inHEX, back.Mode);
        // A prefix byte that was never set is still null after the round trip.
        Assert.Null(back.SecondPrefixByte);
        // Empty, cut-off and null input must each give the same XML as a new ReaderSettings, so
        // Deserialize returns defaults for them.
        foreach (var bad in new[] { "", "<ReaderSettings><Type>", null })
            Assert.Equal(Static.Serialize(new ReaderSettings()), Static.Serialize(Static.Deserialize(bad)));
    }
}
