// ReSharper disable once CheckNamespace - Published SDK depends on this.
namespace USBWrapper.Enums
{
    /// <summary>
    /// Implicit values: LSB is 0 and MSB is 1.
    /// </summary>
    public enum EWiegandMode
    {
        LSB,
        MSB
    }
}
