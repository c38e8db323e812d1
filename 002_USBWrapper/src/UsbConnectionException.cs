using System;

namespace USBWrapper
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once MemberCanBeInternal
    public sealed class UsbConnectionException : Exception { }
}
