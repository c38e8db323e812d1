// ReSharper disable once CheckNamespace - Published SDK depends on this.
namespace USBWrapper.Enums
{
    /// <summary>
    /// Cast to a byte in SetData, so it is sent as 0, 1 or 2.
    /// </summary>
    public enum ESeparator
    {
        None,
        Comma,
        Slash
    }
}
