/*
 * Gives DevExpress bar items a caption with a matching two-part tooltip, and converts
 * ReaderSettings to and from XML text. Both conversions catch every exception, print it to the
 * console and return a fallback value instead of throwing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using DevExpress.Utils;
using DevExpress.XtraBars;

namespace UsbCardReaderSettings
{
    internal static class Static
    {
        /// <summary>
        /// Each call builds a fresh SuperToolTip whose title repeats the caption, replacing any
        /// tooltip the item already had.
        /// </summary>
        public static void SetCaptionAndDescription(this BarItem item, string text, string hint)
        {
            item.Caption = text;

            var tt = new SuperToolTip();
            var titleItem = new ToolTipTitleItem { Text = text };
            var contentItem = new ToolTipItem { Text = hint };
            tt.Items.Add(titleItem);
            tt.Items.Add(contentItem);
            item.SuperTip = tt;
        }

        public static string Serialize(ReaderSettings settings)
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(ReaderSettings));
                using (StringWriter writer = new StringWriter())
                {
                    xs.Serialize(writer, settings);
                    return writer.ToString();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // Callers can only detect a failure through this empty result.
                return String.Empty;
            }
        }

        public static ReaderSettings Deserialize(string settings)
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(ReaderSettings));
                using (StringReader reader = new StringReader(settings))
                {
                    return (ReaderSettings)xs.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // Null or empty input also ends here, because StringReader rejects null and an
                // empty document has no root element, so the caller gets default settings.
                return new ReaderSettings();
            }
        }
    }
}
