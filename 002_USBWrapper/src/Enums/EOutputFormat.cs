// ReSharper disable once CheckNamespace - Published SDK depends on this.
namespace USBWrapper.Enums
{
    /// <summary>
    /// Used for both the card and the QR Wiegand output.
    /// </summary>
    public enum EOutputFormat : byte
    {
        Wiegand26 = 0x00,
        Wiegand34 = 0x01,
        Wiegand58 = 0x02,
        Wiegand64 = 0x03
    }
}
