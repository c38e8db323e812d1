// ReSharper disable once CheckNamespace - Published SDK depends on this.
namespace USBWrapper.Enums
{
    public enum ELightMode : byte
    {
        /// <summary>
        /// Sent unchanged as the light mode byte.
        /// </summary>
        Auto = 0x00,
        Always = 0x01,
        Off = 0x02
    }
}
