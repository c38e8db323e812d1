// ReSharper disable once CheckNamespace - Published SDK depends on this.
namespace USBWrapper.Enums
{
    /// <summary>
    /// Implicit values: DEC is 0 and HEX is 1.
    /// </summary>
    public enum EWiegandOutFormat : byte
    {
        DEC,
        HEX
    }
}
