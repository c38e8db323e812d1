/*
 * Turns the two exports of usb.dll into a request/reply protocol for setting up the reader. Each
 * public method builds a payload that starts with a Command opcode and hands it to Write. Write
 * frames the payload, sends it and then calls Read for the device's 30-byte reply. Getters decode
 * fixed offsets of that reply into enums and flags. Settings that span several commands go out as
 * back-to-back round trips, so calls run in strict order. Every method throws
 * UsbConnectionException when a reply's first byte is zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using USBWrapper.Enums;

namespace USBWrapper
{
    /// <summary>
    /// This is the USB Wrapper.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public static class Usb
    {
        private const byte UnknowSetaddTextConst = 0;
        private const byte Stx = 0xAA;
        private const byte Etx = 0xBB;

        [DllImport("usb.dll", EntryPoint = "hidReadData")]
        // ReSharper disable once InconsistentNaming
        unsafe static extern void hidReadData(int start, int length, byte* array);

        [DllImport("usb.dll", EntryPoint = "hidWriteData")]
        // ReSharper disable once InconsistentNaming
        unsafe static extern void hidWriteData(int start, int length, byte* array);

        /// <summary>
        /// Always reads 30 bytes into a new buffer and returns it whole, so callers index raw reply
        /// offsets and get no trimming to the frame length.
        /// </summary>
        private static unsafe byte[] Read()
        {
            var array = new byte[30];
            // Pins the buffer only for the native call, so the garbage collector cannot move it
            // while usb.dll fills it.
            fixed (byte* ptr = array)
            {
                hidReadData(0, array.Length, ptr);
            }

            // A zero first byte counts as no reply, and that is how every public method comes to
            // throw UsbConnectionException.
            if (array[0] == 0)
            {
                throw new UsbConnectionException(); //connection error
            }

            return array;
        }

        /// <summary>
        /// Callers must put the opcode first. Each send blocks on Read, so every call is a full
        /// round trip.
        /// </summary>
        private static unsafe byte[] Write(IEnumerable<byte> array)
        {
            var list = array.ToList();
            // Prepends the payload length as one byte, and the cast wraps past 255, so a 300-byte
            // payload announces 44.
            var fff = new byte[] { (byte)list.Count }.Concat(list).ToArray();
            // XORs the length byte with every payload byte, starting from 0.
            var Unknow = fff.Aggregate(0, (seed, value) => seed = seed ^ value);
            // The checksum is always sent as one byte, even when it is zero. Example:
            // payload {80, 00} gives body {02, 80, 00}, checksum 82, frame AA 00 02 80 00 82 BB.
            var sendData = new byte[] { Stx, 0 }.Concat(fff).Concat(
                    new byte[] { (byte)Unknow })
                .Concat(new byte[] { Etx }).ToArray();
            fixed (byte* ptr = sendData)
            {
                hidWriteData(0, sendData.Length, ptr);
            }

            return Read();
        }
        /// <summary>
        /// Sends nine fixed bytes (opcode, mode, three flags as 0/1, the separator as its enum
        /// index 0 to 2, then 0, 1, 0) followed by the caller's bytes unchanged. The reply is
        /// discarded.
        /// </summary>
        public static void SetData(Mode mode, IEnumerable<byte> prefixAndSuffixArr, bool addSemicolon = false, bool addQuestionMark = false, ESeparator separator = ESeparator.None, bool addEnter = false)
        {
            Write(new byte[] { (byte)Command.SetData, (byte)mode, Convert.ToByte(addSemicolon), Convert.ToByte(addQuestionMark), Convert.ToByte(separator), Convert.ToByte(addEnter), 0, 1, 0 }.Concat(prefixAndSuffixArr));
        }

        public static void SetLang(byte langType)
        {
            Write(new byte[] { (byte)Command.SetLang, langType });
        }

        /// <summary>
        /// Decodes fixed offsets: mode at 5, flags at 6, 7 and 9, and separator at 8. It always
        /// returns eight prefix/suffix bytes from offsets 13 to 20, whatever length was set. Any
        /// nonzero flag byte reads as true.
        /// </summary>
        public static (Mode mode, bool addSemicolon, bool addQuestionMark, ESeparator separator, bool addEnter, byte[] prefixAndSuffix) Get()
        {
            var result = Write(new byte[] { (byte)Command.Get });
            return ((Mode)result[5], Convert.ToBoolean(result[6]), Convert.ToBoolean(result[7]), (ESeparator)result[8], Convert.ToBoolean(result[9]), new byte[] { result[13], result[14], result[15], result[16], result[17], result[18], result[19], result[20] });
        }

        /// <summary>
        /// Six separate round trips in this order. If one throws, the earlier settings have already
        /// reached the device. A disabled card sends 0 as the MF mode, which matches no ECardMfMode
        /// member.
        /// </summary>
        public static void SetQrData(EBaud baudRate, ECardMfMode cardMfMode, ELightMode lightMode,EOutputFormat cardOutputFormat, EOutputFormat qrOutputFormat, bool enableCard)
        {
            Write(new byte[] { (byte)Command.SetBaudRate, (byte)baudRate });
            Write(new byte[] { (byte)Command.SetMfCardSetting, enableCard ? (byte)cardMfMode : (byte)0 });
            Write(new byte[] { (byte)Command.SetEmCardSetting, Convert.ToByte(enableCard) });
            Write(new byte[] { (byte)Command.SetLightMode, (byte)lightMode });
            Write(new byte[] { (byte)Command.SetCardWiegandMode, (byte)cardOutputFormat });
            Write(new byte[] { (byte)Command.SetQrWiegandMode, (byte)qrOutputFormat });
        }

        /// <summary>
        /// EWiegandMode and EWiegandDirection are int-based enums cast to byte, so each sends 0 or
        /// 1.
        /// </summary>
        public static void SetWiegandSetting(EWiegandOutFormat wiegandFormat, EWiegandMode wiegandMode, EWiegandDirection wiegandDirection, EWiegandSensitivity wiegandSensitivity)
        {
            Write(new byte[] { (byte)Command.SetWiegandFormat, (byte)wiegandFormat });
            Write(new byte[] { (byte)Command.SetWiegandMode, (byte)wiegandMode });
            Write(new byte[] { (byte)Command.SetWiegandDirection, (byte)wiegandDirection });
            Write(new byte[] { (byte)Command.SetWiegandSensitivity, (byte)wiegandSensitivity });
        }

        /// <summary>
        /// Reads from offset 4, one byte earlier than Get. Each byte is cast with no range check,
        /// so a 0 at offset 5 gives an unnamed ECardMfMode.
        /// </summary>
        public static (EBaud baudRate, ECardMfMode cardMfMode, ELightMode lightMode, EOutputFormat cardOutputFormat, EOutputFormat qrOutputFormat, bool enableCard) GetQrSettings()
        {
            var result = Write(new byte[] { (byte)Command.GetQrSettings });
            return ((EBaud)result[4], (ECardMfMode)result[5], (ELightMode)result[6], (EOutputFormat)result[7], (EOutputFormat)result[8], Convert.ToBoolean(result[9]));
        }

        /// <summary>
        /// Uses the same offset-4 layout as GetQrSettings, with unchecked casts.
        /// </summary>
        public static (EWiegandOutFormat wiegandFormat, EWiegandMode wiegandMode, EWiegandDirection wiegandDirection, EWiegandSensitivity wiegandSensitivity) GetWiegandSettings()
        {
            var result = Write(new byte[] { (byte)Command.GetWiegandSettings });
            return ((EWiegandOutFormat)result[4], (EWiegandMode)result[5], (EWiegandDirection)result[6], (EWiegandSensitivity)result[7]);
        }
        
        public static string QrGetVersion()
        {
            var result = Write(new byte[] { (byte)Command.GetVersion });
            // Decodes everything from offset 4 to the end of the 30-byte buffer, less the trailing
            // zero bytes: XML can't hold them, so a kept configuration with them would not load.
            return System.Text.Encoding.ASCII.GetString(result.Skip(4).ToArray()).TrimEnd('\0');
        }

        /// <summary>
        /// Sends the bare opcode and ignores the reply content. A dead connection still throws
        /// through Read.
        /// </summary>
        public static void QrResetToDefaults()
        {
            Write(new byte[] { (byte)Command.Reset });
        }
    }
}
