// ReSharper disable once CheckNamespace - Published SDK depends on this.
namespace USBWrapper.Enums
{
    public enum ECardOutputFormat
    {
        /// <summary>
        /// Same values as the first three members of EOutputFormat.
        /// </summary>
        Wiegand26 = 0x00,
        Wiegand34 = 0x01,
        Wiegand58 = 0x02
    }
}
