// ReSharper disable once CheckNamespace - Published SDK depends on this.
namespace USBWrapper.Enums
{
    /// <summary>
    /// Implicit int values 0 and 1, sent as a byte.
    /// </summary>
    public enum EWiegandDirection
    {
        Normal,
        Reverse
    }
}
