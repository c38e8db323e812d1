// ReSharper disable once CheckNamespace - Published SDK depends on this.
namespace USBWrapper.Enums
{
    /// <summary>
    /// Sent as the index byte, not the actual baud value.
    /// </summary>
    public enum EBaud : byte
    {
        Rate9600 = 0x00,
        Rate19200 = 0x01,
        Rate38400 = 0x02,
        Rate57600 = 0x03,
        Rate115200 = 0x04
    }
}
