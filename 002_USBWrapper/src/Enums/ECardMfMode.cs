// ReSharper disable once CheckNamespace - Published SDK depends on this.
namespace USBWrapper.Enums
{
    public enum ECardMfMode : byte
    {
        /// <summary>
        /// 0 is absent here, and SetQrData sends 0 for a disabled card.
        /// </summary>
        Card14443A = 0x01,
        Card14443B = 0x02,
        Card14443AB = 0x03
    }
}
