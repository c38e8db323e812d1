// ReSharper disable once CheckNamespace - Published SDK depends on this.
namespace USBWrapper.Enums
{
    public enum EModeGroup
    {
        /// <summary>
        /// Neither member has an explicit value, so they are 0 and 1.
        /// </summary>
        DEC,
        HEX
    }
}
