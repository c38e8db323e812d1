/*
 * Holds one reader's configuration as a bindable object. Every property setter goes through
 * SetProperty, which stores the new value and raises PropertyChanged only when it differs from the
 * old one. Static turns instances into XML text and back with XmlSerializer, which writes each
 * public read/write property. Any property added here therefore becomes part of the saved
 * configuration and must hold a value XmlSerializer can write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using USBWrapper.Enums;

namespace UsbCardReaderSettings
{
    /// <summary>
    /// XmlSerializer stores these by member name, so renaming a member makes a configuration saved
    /// under the old name fail to load, and Static.Deserialize then returns default settings
    /// instead.
    /// </summary>
    public enum DeviceType
    {
        STCE011EM,
        STCE011MF,
        STPR144QEMBK,
        STPR144QMFBK,
    }

    [Serializable]
    public class ReaderSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Left unassigned, a new instance's type is the first member, STCE011EM, because enum
        /// fields start at zero.
        /// </summary>
        private DeviceType type;

        public DeviceType Type
        {
            get => type;
            set => SetProperty(ref type, value);
        }

        private USBWrapper.Mode mode;

        public USBWrapper.Mode Mode
        {
            get => mode;
            set => SetProperty(ref mode, value);
        }

        private bool addSemicolon;

        public bool AddSemicolon
        {
            get => addSemicolon;
            set => SetProperty(ref addSemicolon, value);
        }

        private bool addQuestionMark;

        public bool AddQuestionMark
        {
            get => addQuestionMark;
            set => SetProperty(ref addQuestionMark, value);
        }

        /// <summary>
        /// Unlike the neighbouring Add flags, this holds an enum choice rather than an on/off
        /// value.
        /// </summary>
        private ESeparator addSeparator;

        public ESeparator AddSeparator
        {
            get => addSeparator;
            set => SetProperty(ref addSeparator, value);
        }

        private bool addEnter;

        public bool AddEnter
        {
            get => addEnter;
            set => SetProperty(ref addEnter, value);
        }

        /// <summary>
        /// The four prefix values and four suffix values are kept as text rather than bytes and
        /// start as null. XmlSerializer leaves a null string out of the XML, so such a value reads
        /// back as null.
        /// </summary>
        private string firstPrefixByte;

        public string FirstPrefixByte
        {
            get => firstPrefixByte;
            set => SetProperty(ref firstPrefixByte, value);
        }

        private string secondPrefixByte;

        public string SecondPrefixByte
        {
            get => secondPrefixByte;
            set => SetProperty(ref secondPrefixByte, value);
        }

        private string thirdPrefixByte;

        public string ThirdPrefixByte
        {
            get => thirdPrefixByte;
            set => SetProperty(ref thirdPrefixByte, value);
        }

        private string fourthPrefixByte;

        public string FourthPrefixByte
        {
            get => fourthPrefixByte;
            set => SetProperty(ref fourthPrefixByte, value);
        }

        private string firstSuffixByte;

        public string FirstSuffixByte
        {
            get => firstSuffixByte;
            set => SetProperty(ref firstSuffixByte, value);
        }

        private string secondSuffixByte;

        public string SecondSuffixByte
        {
            get => secondSuffixByte;
            set => SetProperty(ref secondSuffixByte, value);
        }

        private string thirdSuffixByte;

        public string ThirdSuffixByte
        {
            get => thirdSuffixByte;
            set => SetProperty(ref thirdSuffixByte, value);
        }

        private string fourthSuffixByte;

        public string FourthSuffixByte
        {
            get => fourthSuffixByte;
            set => SetProperty(ref fourthSuffixByte, value);
        }

        private string version;

        public string Version
        {
            get => version;
            set => SetProperty(ref version, value);
        }

        private EBaud baudRate;

        public EBaud BaudRate
        {
            get => baudRate;
            set => SetProperty(ref baudRate, value);
        }

        private ELightMode lightMode;

        public ELightMode LightMode
        {
            get => lightMode;
            set => SetProperty(ref lightMode, value);
        }

        private EOutputFormat cardOutputFormat;

        public EOutputFormat CardOutputFormat
        {
            get => cardOutputFormat;
            set => SetProperty(ref cardOutputFormat, value);
        }

        private EOutputFormat qrOutputFormat;

        public EOutputFormat QrOutputFormat
        {
            get => qrOutputFormat;
            set => SetProperty(ref qrOutputFormat, value);
        }

        /// <summary>
        /// Starts at a listed mode: XmlSerializer can't write 0, which ECardMfMode lacks, and the whole
        /// configuration would go unsaved.
        /// </summary>
        private ECardMfMode cardMfMode = ECardMfMode.Card14443A;

        public ECardMfMode CardMfMode
        {
            get => cardMfMode;
            set => SetProperty(ref cardMfMode, value);
        }

        /// <summary>
        /// The explicit false matches the type's default, so a new instance starts with the card
        /// flag off.
        /// </summary>
        private bool enableCard = false;

        public bool EnableCard
        {
            get => enableCard;
            set => SetProperty(ref enableCard, value);
        }

        private EWiegandOutFormat wiegandOutFormat;

        public EWiegandOutFormat WiegandOutFormat
        {
            get => wiegandOutFormat;
            set => SetProperty(ref wiegandOutFormat, value);
        }

        private EWiegandMode wiegandMode;

        public EWiegandMode WiegandMode
        {
            get => wiegandMode;
            set => SetProperty(ref wiegandMode, value);
        }

        private EWiegandDirection wiegandDirection;

        public EWiegandDirection WiegandDirection
        {
            get => wiegandDirection;
            set => SetProperty(ref wiegandDirection, value);
        }

        private EWiegandSensitivity wiegandSensitivity;

        public EWiegandSensitivity WiegandSensitivity
        {
            get => wiegandSensitivity;
            set => SetProperty(ref wiegandSensitivity, value);
        }

        /// <summary>
        /// Assigns before raising the event, so handlers that read the property see the new value,
        /// and the caller's property name fills propertyName. Example: setting AddEnter to true
        /// while it is false stores true, raises PropertyChanged with "AddEnter" and returns true.
        /// Setting it to true again returns false and raises nothing.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T newValue, [CallerMemberName] string propertyName = null)
        {
            // The default comparer compares strings by value and treats two nulls as equal, so
            // reassigning an equal prefix string raises no event.
            if (EqualityComparer<T>.Default.Equals(field, newValue))
                return false;

            field = newValue;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// XmlSerializer ignores events, so subscribers are not part of the saved XML.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call does nothing when no handler is attached, which is the
            // case for an instance XmlSerializer has just built.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
