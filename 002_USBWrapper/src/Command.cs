/*
 * Holds the one-byte opcodes that Usb puts first in every request payload, and the language and
 * output-mode byte values that go right after the opcode in SetLang and SetData.
 */
namespace USBWrapper
{
    // ReSharper disable InconsistentNaming
    internal enum Command : byte
    {
        /// <summary>
        /// SetLang takes a raw byte rather than a LanguageSetting, so callers cast, e.g.
        /// (byte)LanguageSetting.NonLatin sends 0x19.
        /// </summary>
        SetLang = 0x80,
        SetData = 0x82,
        Get = 0x83,
        GetQrSettings = 0x87,
        GetWiegandSettings = 0x8A,
        GetVersion = 0xC0,
        Reset = 0xCF,
        SetWiegandSensitivity = 0xC3,
        SetBaudRate = 0xC4,
        SetMfCardSetting = 0xC7,
        SetLightMode = 0xC8,
        SetCardWiegandMode = 0xC6,
        SetQrWiegandMode = 0xC9,
        SetWiegandFormat = 0xCA,
        SetWiegandMode = 0xCB,
        SetWiegandDirection = 0xCC,
        SetEmCardSetting = 0xCD
    }
    // ReSharper restore InconsistentNaming

    // ReSharper disable once InconsistentNaming
    // ReSharper disable once MemberCanBeInternal Otherwise the Wrapper is pretty useless!
    public enum LanguageSetting : byte
    {
        AmericanStyle = 0x00,
        NonLatin = 0x19
    }

    /// <summary>
    /// A Mode is sent right after the SetData opcode and read back from offset 5 of the Get reply.
    /// </summary>
    public enum Mode : byte
    {
        L10inD4bytes = 0x0F,
        L8inHEX = 0x0C,
        L8inDLast3bytes = 0x0B,
        L8inDLast4bytes = 0x09,
        L18inD = 0x06,
        L10inHEX = 0x07,
        L10inDReverse = 0x0A,
        L8inHEXReverse = 0x03,
        L00Plus8inDLast3Bytes = 0x0D,
        L5inD = 0x08,
        L13inD = 0x05,
        L8inDLast4bytesSecond = 0x0E,
        H2D4PlusH2D4 = 0x00,
        L14inHEX7bytes = 0x01,
        L14inHEXReverse7bytes = 0x02,
        L6inHEX = 0x04
    }
}
