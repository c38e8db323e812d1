// ReSharper disable once CheckNamespace - Published SDK depends on this.
namespace USBWrapper.Enums
{
    /// <summary>
    /// Sent unchanged as the sensitivity byte.
    /// </summary>
    public enum EWiegandSensitivity : byte
    {
        High = 0x00,
        Medium = 0x01,
        Low = 0x02
    }
}
