/*
 * Runs a settings window for a reader device reached through the Usb calls. It restores the last
 * configuration from application settings and binds its editors two-way to one ReaderSettings
 * object. It then sends that object to the device, or fills it from the device. The mode lookup is
 * filtered twice, by the DEC/HEX radio group and by device Type, so FilterDecMode, FilterHexMode,
 * SetupFilterOnUI and CreateModesLookupRepository must agree on which group lists each mode. The
 * separator is not data-bound: a check box and a delimiter radio group are mapped to ESeparator by
 * hand in both directions. Captions and lookup lists are rebuilt from Localization when the UI
 * culture changes, and configuration, culture and mode group are saved on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using UsbCardReaderSettings.Properties;
using USBWrapper;
using USBWrapper.Enums;

namespace UsbCardReaderSettings;

internal sealed partial class FormMain : XtraForm
{
    /// <summary>
    /// The one settings object that every binding, handler and Usb call works on. It is readonly
    /// because each DataBindings entry holds a reference to it; a new instance would leave the
    /// editors bound to the old one.
    /// </summary>
    private readonly ReaderSettings settings;

    public FormMain()
    {
        this.InitializeComponent();
        // The UI culture is set before SetupUI runs, so the Localization strings and lookup labels
        // it reads come in the saved language.
        System.Threading.Thread.CurrentThread.CurrentUICulture =
            CultureInfo.GetCultureInfo(Settings.Default.Lang);
        // settings must exist before the mode group index is set and before SetupUI, since
        // UpdateUi and the mode filters read its Type and Mode.
        this.settings = Static.Deserialize(Settings.Default.LastConfiguration);
        // Restores the group chosen at the last close; the saved EModeGroup value is used directly
        // as the radio index.
        this.radioGroupModeFilter.SelectedIndex = (int)Settings.Default.ModeGroup;
        this.SetupUI();
        // SetupUI has already filled the lookup data sources by the time Subscribes binds the
        // editors to them.
        this.Subscribes();
        // Run once here for the restored Mode, since no settings change has happened yet to
        // trigger it.
        this.SetupSeparatorEnabling();
    }

    /// <summary>
    /// Pairs each value of enum T with the Localization string named after that value, in enum
    /// declaration order: Item1 is the caption and Item2 the value. The ! only silences the
    /// nullable warning, and a name with no resource still gives a null caption.
    /// </summary>
    private List<Tuple<string, T>> SetupLookupDataSource<T>() =>
        Enum.GetValues(typeof(T))
            .OfType<T>()
            .Select(it => Tuple.Create(Localization.ResourceManager.GetString(it.ToString())!, it))
            .ToList();

    /// <summary>
    /// Connects the form to settings. The separator controls are set once from AddSeparator by
    /// hand, and each other listed editor gets a two-way binding to one settings property.
    /// OnPropertyChanged pushes each edit to settings as soon as the value changes, rather than
    /// when the editor is validated on leaving.
    /// </summary>
    private void Subscribes()
    {
        this.settings.PropertyChanged += this.SettingsOnPropertyChanged;
        // AddSeparator has no binding because the check box and the delimiter group encode it
        // together. It is pushed to them here, and their CheckedChanged and SelectedIndexChanged
        // handlers read it back.
        this.SetupSeparatorOnUI(this.settings.AddSeparator);
        this.checkEditEnter.DataBindings.Add("EditValue", this.settings, nameof(this.settings.AddEnter),
            false,
            DataSourceUpdateMode.OnPropertyChanged);
        this.checkEditQMark.DataBindings.Add("EditValue", this.settings, nameof(this.settings.AddQuestionMark),
            false,
            DataSourceUpdateMode.OnPropertyChanged);
        this.checkEditSemmi.DataBindings.Add("EditValue", this.settings, nameof(this.settings.AddSemicolon),
            false,
            DataSourceUpdateMode.OnPropertyChanged);
        this.lookUpEditMode.DataBindings.Add("EditValue", this.settings, nameof(this.settings.Mode), false,
            DataSourceUpdateMode.OnPropertyChanged);
        this.lookUpEditDeviceType.DataBindings.Add("EditValue", this.settings, nameof(this.settings.Type),
            false,
            DataSourceUpdateMode.OnPropertyChanged);

        // Prefix and suffix bytes are bound as text holding hex strings such as "0A". They are
        // parsed only when writing, in ConvertToBytePrefAndSuff.
        this.textEditFirstPrefix.DataBindings.Add("EditValue", this.settings, nameof(this.settings.FirstPrefixByte),
            false, DataSourceUpdateMode.OnPropertyChanged);
        this.textEditSecondPrefix.DataBindings.Add("EditValue", this.settings, nameof(this.settings.SecondPrefixByte),
            false, DataSourceUpdateMode.OnPropertyChanged);
        this.textEditThirdPrefix.DataBindings.Add("EditValue", this.settings, nameof(this.settings.ThirdPrefixByte),
            false,
            DataSourceUpdateMode.OnPropertyChanged);
        this.textEditFourthPrefix.DataBindings.Add("EditValue", this.settings, nameof(this.settings.FourthPrefixByte),
            false,
            DataSourceUpdateMode.OnPropertyChanged);

        this.textEditFirstSuffix.DataBindings.Add("EditValue", this.settings, nameof(this.settings.FirstSuffixByte),
            false,
            DataSourceUpdateMode.OnPropertyChanged);
        this.textEditSecondSuffix.DataBindings.Add("EditValue", this.settings, nameof(this.settings.SecondSuffixByte),
            false, DataSourceUpdateMode.OnPropertyChanged);
        this.textEditThirdSuffix.DataBindings.Add("EditValue", this.settings, nameof(this.settings.ThirdSuffixByte),
            false,
            DataSourceUpdateMode.OnPropertyChanged);
        this.textEditFourthSuffix.DataBindings.Add("EditValue", this.settings, nameof(this.settings.FourthSuffixByte),
            false, DataSourceUpdateMode.OnPropertyChanged);

        // Version is filled from Usb.QrGetVersion on a read, and the write handler never sends it.
        this.textEditVersion.DataBindings.Add("EditValue", this.settings, nameof(this.settings.Version), false,
            DataSourceUpdateMode.OnPropertyChanged);
        this.lookUpEditBaudRate.DataBindings.Add("EditValue", this.settings, nameof(this.settings.BaudRate), false,
            DataSourceUpdateMode.OnPropertyChanged);
        this.lookUpEditLightMode.DataBindings.Add("EditValue", this.settings, nameof(this.settings.LightMode),
            false,
            DataSourceUpdateMode.OnPropertyChanged);
        this.lookUpEditMfCardSettings.DataBindings.Add("EditValue", this.settings, nameof(this.settings.CardMfMode),
            false, DataSourceUpdateMode.OnPropertyChanged);
        this.checkEditEmCardSettings.DataBindings.Add("EditValue", this.settings, nameof(this.settings.EnableCard),
            false, DataSourceUpdateMode.OnPropertyChanged);
        this.lookUpEditCardOutputFormat.DataBindings.Add("EditValue", this.settings,
            nameof(this.settings.CardOutputFormat),
            false, DataSourceUpdateMode.OnPropertyChanged);
        this.lookUpEditQrOutputFormat.DataBindings.Add("EditValue", this.settings,
            nameof(this.settings.QrOutputFormat), false,
            DataSourceUpdateMode.OnPropertyChanged);

        this.lookUpEditWiegandFormat.DataBindings.Add("EditValue", this.settings,
            nameof(this.settings.WiegandOutFormat),
            false, DataSourceUpdateMode.OnPropertyChanged);

        this.lookUpEditWiegandMode.DataBindings.Add("EditValue", this.settings,
            nameof(this.settings.WiegandMode),
            false, DataSourceUpdateMode.OnPropertyChanged);
        this.lookUpEditWiegandDirection.DataBindings.Add("EditValue", this.settings,
            nameof(this.settings.WiegandDirection),
            false, DataSourceUpdateMode.OnPropertyChanged);
        this.lookUpEditWiegandSensitivity.DataBindings.Add("EditValue", this.settings,
            nameof(this.settings.WiegandSensitivity),
            false, DataSourceUpdateMode.OnPropertyChanged);
    }

    /// <summary>
    /// Handles every settings property change. Only a Type change rebuilds the device-specific UI,
    /// with reload on, so Mode becomes the first mode the new type lists. After any change the
    /// separator state is re-checked, since Mode may have changed.
    /// </summary>
    private void SettingsOnPropertyChanged(object? sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        if (propertyChangedEventArgs.PropertyName == nameof(this.settings.Type))
            this.UpdateUi();
        this.SetupSeparatorEnabling();
    }

    /// <summary>
    /// Only three modes allow a separator. For them the check box is enabled and the delimiter
    /// group follows its checked state. For every other mode both controls are disabled.
    /// </summary>
    private void SetupSeparatorEnabling()
    {
        switch (this.settings.Mode)
        {
            case Mode.L8inDLast3bytes:
            case Mode.L00Plus8inDLast3Bytes:
            case Mode.H2D4PlusH2D4:
                this.checkEditSeparator.Enabled = true;
                this.radioGroupDelimiterSymbol.Enabled = this.checkEditSeparator.Checked;
                break;
            default:
                // The chained assignment also unchecks the box, so a mode without separator
                // support never shows it checked.
                this.checkEditSeparator.Enabled = this.checkEditSeparator.Checked = false;
                this.radioGroupDelimiterSymbol.Enabled = false;
                break;
        }
    }

    /// <summary>
    /// Writes every caption from Localization in the current UI culture and rebuilds every lookup
    /// list. It runs at start and again after each language change.
    /// </summary>
    private void SetupUI()
    {
        this.Text = Localization.FormTitle;
        this.layoutControlGroupDeviceType.Text = Localization.DeviceType;
        this.checkEditSeparator.Text = Localization.AddCommaInMiddle;
        this.checkEditEnter.Text = Localization.AddEnter;
        this.checkEditQMark.Text = Localization.AddQuestionMark;
        this.checkEditSemmi.Text = Localization.AddSemicolon;
        this.layoutControlGroupMode.Text = Localization.Mode;
        this.layoutControlGroupAdditional.Text = Localization.Additionally;
        this.layoutControlGroupPrefixAndSuffixSettings.Text = Localization.PrefixAndSuffixSettings;
        this.layoutControlGroupLang.Text = Localization.LanguageSettings;
        // The language group needs at least two items; the write handler sends 25 for index 0 and
        // 0 for any other index.
        this.radioGroupSelectLang.Properties.Items[0].Description = Localization.NonLatin;
        this.radioGroupSelectLang.Properties.Items[1].Description = Localization.AmericanStyle;
        this.labelControlPrefix.Text = Localization.Prefix;
        this.labelControlSuffix.Text = Localization.Suffix;
        this.layoutControlItemFirstPrefix.Text = this.layoutControlItemFirstSuffix.Text = Localization.FirstByte;
        this.layoutControlItemSecondPrefix.Text = this.layoutControlItemSecondSuffix.Text = Localization.SecondByte;
        this.layoutControlItemThirdPrefix.Text = this.layoutControlItemThirdSuffix.Text = Localization.ThirdByte;
        this.layoutControlItemFourthPrefix.Text = this.layoutControlItemFourthSuffix.Text = Localization.FourthByte;

        this.ribbonPageMain.Text = Localization.Main;
        this.ribbonPageSettings.Text = Localization.Settings;
        this.ribbonPageGroupLang.Text = Localization.Language;
        this.ribbonPageGroupMain.Text = Localization.ReadWriteGroup;
        Static.SetCaptionAndDescription(this.barButtonItemReadSettings, Localization.ReadButtonText,
            Localization.ReadButtonDesc);
        Static.SetCaptionAndDescription(this.barButtonItemWriteSettings, Localization.WriteButtonText,
            Localization.WriteButtonDesc);

        this.xtraTabPageCommonSettings.Text = Localization.Settings;
        this.xtraTabPageQrSettings.Text = Localization.AdvancedSettings;
        this.layoutControlItemVersion.Text = Localization.Version;
        this.layoutControlItemBaudRate.Text = Localization.BaudRate;
        this.layoutControlItemLightMode.Text = Localization.LightMode;
        this.layoutControlItemMfCardSettings.Text = Localization.MfCardSettings;
        this.layoutControlItemEmCardSettings.Text = Localization.EmCardSettings;
        this.layoutControlGroupOutputFormat.Text = Localization.WiegandFormat;
        this.layoutControlItemCardOutputFormat.Text = Localization.CardOutputFormat;
        this.layoutControlItemQrOutputFormat.Text = Localization.QrOutputFormat;
        this.layoutControlGroupWiegandSettings.Text = Localization.WiegandSettings;
        this.layoutControlItemWiegandFormat.Text = Localization.WiegandOutFormat;
        this.layoutControlItemWiegandMode.Text = Localization.WiegandMode;
        this.layoutControlItemWiegandDirection.Text = Localization.WiegandDirection;
        this.layoutControlItemWiegandSensitivity.Text = Localization.WiegandSensitivity;
        // false keeps the user's Mode; true would replace it with the first listed mode only
        // because the language changed.
        this.UpdateUi(false);
        // The other lists are rebuilt in the current language too; each keeps its chosen value.
        this.lookUpEditDeviceType.Properties.DataSource = this.SetupLookupDataSource<DeviceType>();
        this.lookUpEditBaudRate.Properties.DataSource = this.SetupLookupDataSource<EBaud>();
        this.lookUpEditMfCardSettings.Properties.DataSource = this.SetupLookupDataSource<ECardMfMode>();
        this.lookUpEditLightMode.Properties.DataSource = this.SetupLookupDataSource<ELightMode>();
        // Wiegand64 is offered for QR output but never for card output.
        this.lookUpEditCardOutputFormat.Properties.DataSource = this.SetupLookupDataSource<EOutputFormat>()
            .Where(it => it.Item2 != EOutputFormat.Wiegand64)
            .ToList();
        this.lookUpEditQrOutputFormat.Properties.DataSource = this.SetupLookupDataSource<EOutputFormat>();

        this.lookUpEditWiegandFormat.Properties.DataSource = this.SetupLookupDataSource<EWiegandOutFormat>();
        this.lookUpEditWiegandMode.Properties.DataSource = this.SetupLookupDataSource<EWiegandMode>();
        this.lookUpEditWiegandDirection.Properties.DataSource = this.SetupLookupDataSource<EWiegandDirection>();
        this.lookUpEditWiegandSensitivity.Properties.DataSource = this.SetupLookupDataSource<EWiegandSensitivity>();
    }

    /// <summary>
    /// Fills settings from the device. For the STCE011 types it stops after the base settings;
    /// other types also load version, QR and Wiegand settings. Any exception shows the connection
    /// error, and values assigned before the failing call stay in settings.
    /// </summary>
    private void barButtonItemReadSettings_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        try
        {
            // The tuple order is fixed by Usb.Get, and prefSuffBytes needs at least eight entries,
            // since it is read by index below.
            var (mode, addSemmi, qMark, separator, addEnter, prefSuffBytes) = Usb.Get();
            this.settings.Mode = mode;
            this.settings.AddSeparator = separator;
            this.settings.AddEnter = addEnter;
            this.settings.AddQuestionMark = qMark;
            this.settings.AddSemicolon = addSemmi;
            // Indexes 0 to 3 are prefix bytes and 4 to 7 suffix bytes, the order
            // ConvertToBytePrefAndSuff sends back. X2 gives two uppercase hex digits, e.g. 10
            // becomes "0A" and 255 "FF".
            this.settings.FirstPrefixByte = $"{prefSuffBytes[0]:X2}";
            this.settings.SecondPrefixByte = $"{prefSuffBytes[1]:X2}";
            this.settings.ThirdPrefixByte = $"{prefSuffBytes[2]:X2}";
            this.settings.FourthPrefixByte = $"{prefSuffBytes[3]:X2}";
            this.settings.FirstSuffixByte = $"{prefSuffBytes[4]:X2}";
            this.settings.SecondSuffixByte = $"{prefSuffBytes[5]:X2}";
            this.settings.ThirdSuffixByte = $"{prefSuffBytes[6]:X2}";
            this.settings.FourthSuffixByte = $"{prefSuffBytes[7]:X2}";
            // Mode is assigned before the group switch, so
            // radioGroupModeFilter_SelectedIndexChanged finds it in the new group and keeps it
            // instead of moving to that group's first entry.
            this.SetupFilterOnUI(this.settings.Mode);
            // Refreshed by hand because AddSeparator has no binding.
            this.SetupSeparatorOnUI(this.settings.AddSeparator);
            // STCE011EM and STCE011MF take only the base settings, so the QR, card and Wiegand
            // reads are skipped for them.
            if (this.settings.Type == DeviceType.STCE011EM || this.settings.Type == DeviceType.STCE011MF)
                return;
            this.settings.Version = Usb.QrGetVersion();
            var (baud, mfMode, ligthMode, cardFormat, qrFormat, enableCard) = Usb.GetQrSettings();
            this.settings.BaudRate = baud;
            this.settings.LightMode = ligthMode;
            this.settings.CardOutputFormat = cardFormat;
            this.settings.QrOutputFormat = qrFormat;
            // After a read, the form never holds Card14443AB, nor the 0 of a disabled card, which
            // XmlSerializer can't store. Both are replaced by Card14443A, so the next write sends it.
            this.settings.CardMfMode = mfMode is ECardMfMode.Card14443AB or 0 ? ECardMfMode.Card14443A : mfMode;
            this.settings.EnableCard = enableCard;
            var (outFormat, wMode, wDirectory, wSensitivity) = Usb.GetWiegandSettings();
            this.settings.WiegandOutFormat = outFormat;
            this.settings.WiegandMode = wMode;
            this.settings.WiegandDirection = wDirectory;
            this.settings.WiegandSensitivity = wSensitivity;
        }
        catch (Exception)
        {
            XtraMessageBox.Show(Localization.ConnectionError, Localization.Error, MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Sends settings to the device in the read's order. Base settings and language go for every
    /// type, then QR and Wiegand settings for all but the STCE011 types. An error at any step shows
    /// the connection error, and calls made before it are not undone.
    /// </summary>
    private void barButtonItemWriteSettings_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
        try
        {
            // The sequence is lazy. Each hex string is parsed when the sequence is enumerated, so
            // an entry that is not hex or exceeds FF throws at that point rather than here.
            var bytes = this.ConvertToBytePrefAndSuff();
            Usb.SetData(this.settings.Mode, bytes, this.settings.AddSemicolon, this.settings.AddQuestionMark,
                this.settings.AddSeparator,
                this.settings.AddEnter);
            // The language is not part of settings and is read straight from the radio group.
            Usb.SetLang(this.radioGroupSelectLang.SelectedIndex == 0 ? (byte)25 : (byte)0);
            // Same type check as the read handler: the STCE011 types take no QR or Wiegand
            // settings.
            if (this.settings.Type == DeviceType.STCE011EM || this.settings.Type == DeviceType.STCE011MF)
                return;
            Usb.SetQrData(this.settings.BaudRate, this.settings.CardMfMode, this.settings.LightMode,
                this.settings.CardOutputFormat, this.settings.QrOutputFormat, this.settings.EnableCard);
            Usb.SetWiegandSetting(settings.WiegandOutFormat, settings.WiegandMode, settings.WiegandDirection,
                settings.WiegandSensitivity);
        }
        catch (Exception)
        {
            XtraMessageBox.Show(Localization.ConnectionError, Localization.Error, MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Switches the UI culture to the gallery item's Tag and reruns SetupUI to redo captions and
    /// lookup lists. A Tag that is not a string falls back to "ru". FormMain_FormClosing saves the
    /// culture chosen here.
    /// </summary>
    private void ribbonGalleryBarItemLang_GalleryItemClick(object sender,
        DevExpress.XtraBars.Ribbon.GalleryItemClickEventArgs e)
    {
        var lang = e.Item.Tag as string;
        System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(lang ?? "ru");
        this.SetupUI();
    }


    /// <summary>
    /// Refreshes the QR tab, the MF item and the mode list for the new device type without
    /// resetting Mode. Resetting Mode on a Type change is left to SettingsOnPropertyChanged.
    /// </summary>
    private void lookUpEditDeviceType_EditValueChanged(object sender, EventArgs e)
    {
        this.UpdateUi(false);
    }

    /// <summary>
    /// Updates the parts that depend on Type. The QR tab is enabled only for STPR144QEMBK and
    /// STPR144QMFBK, and the MF card item is visible only for STPR144QMFBK. The mode list is
    /// rebuilt because both filters read Type; reloadDatasource decides whether Mode is reset to
    /// the first listed entry.
    /// </summary>
    private void UpdateUi(bool reloadDatasource = true)
    {
        this.xtraTabPageQrSettings.PageEnabled = this.settings.Type == DeviceType.STPR144QEMBK ||
                                                 this.settings.Type == DeviceType.STPR144QMFBK;
        this.layoutControlItemMfCardSettings.Visibility = this.settings.Type == DeviceType.STPR144QMFBK
            ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
            : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        this.CreateModesLookupRepository(reloadDatasource);
    }

    private void radioGroupModeFilter_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A group selected to show the current Mode (at start, after a Read) keeps it; another group
        // starts at its first entry.
        var listed = (EModeGroup)this.radioGroupModeFilter.SelectedIndex == EModeGroup.DEC
            ? this.FilterDecMode(this.settings.Mode)
            : this.FilterHexMode(this.settings.Mode);
        // An empty label means the current Mode is not listed in the selected group, so the list
        // is rebuilt with reload and Mode moves to that group's first entry. Example: with Mode
        // L8inHEX and DEC selected, FilterDecMode falls to its default and gives an empty label,
        // so Mode becomes the first DEC mode in enum order.
        this.CreateModesLookupRepository(string.IsNullOrEmpty(listed.Item1));
    }

    /// <summary>
    /// Builds the mode lookup from every Mode value in enum order, keeping only those the selected
    /// group's filter labels. An index that is neither DEC nor HEX labels nothing and gives an
    /// empty list. With reloadMode true the list must have an entry, since First supplies the new
    /// Mode.
    /// </summary>
    private void CreateModesLookupRepository(bool reloadMode = true)
    {
        var dataSource = Enum.GetValues(typeof(Mode))
            .OfType<Mode>()
            .Select(mode => (EModeGroup)this.radioGroupModeFilter.SelectedIndex switch
            {
                EModeGroup.DEC => this.FilterDecMode(mode),
                EModeGroup.HEX => this.FilterHexMode(mode),
                _ => Tuple.Create(string.Empty, mode)
            })
            .Where(item => !string.IsNullOrEmpty(item.Item1))
            .ToList();
        this.lookUpEditMode.Properties.DataSource = dataSource;
        // With reloadMode false, Mode stays as it is even when this list does not contain it.
        if (reloadMode)
            this.settings.Mode = dataSource.First().Item2;
    }

    /// <summary>
    /// This must mirror FilterDecMode and FilterHexMode. L13inD belongs to DEC or HEX
    /// depending on Type, and a mismatch selects a group that does not list the mode.
    /// </summary>
    private void SetupFilterOnUI(Mode mode)
    {
        // Selects the radio group that lists the given mode, so the mode lookup can show it after
        // a read. Modes matched by no case leave the group unchanged.
        switch (mode)
        {
            case Mode.L13inD:
                if (this.settings.Type == DeviceType.STCE011MF || this.settings.Type == DeviceType.STCE011EM ||
                    this.settings.Type == DeviceType.STPR144QEMBK)
                {
                    this.radioGroupModeFilter.SelectedIndex = (int)EModeGroup.DEC;
                    break;
                }
                // For a type outside these four, L13inD leaves the group as it was.
                if (this.settings.Type == DeviceType.STPR144QMFBK)
                    this.radioGroupModeFilter.SelectedIndex = (int)EModeGroup.HEX;
                break;
            case Mode.L10inD4bytes:
            case Mode.L8inDLast3bytes:
            case Mode.L8inDLast4bytes:
            case Mode.L8inDLast4bytesSecond:
            case Mode.L18inD:
            case Mode.L10inDReverse:
            case Mode.L00Plus8inDLast3Bytes:
            case Mode.L5inD:
            case Mode.H2D4PlusH2D4:
                this.radioGroupModeFilter.SelectedIndex = (int)EModeGroup.DEC;
                break;
            case Mode.L14inHEX7bytes:
            case Mode.L14inHEXReverse7bytes:
            case Mode.L8inHEX:
            // In the HEX filter, L6inHEX is listed only for STCE011MF. There it takes the same
            // label the HEX filter gives L13inD on STPR144QMFBK.
            case Mode.L6inHEX:
            case Mode.L10inHEX:
            case Mode.L8inHEXReverse:
                this.radioGroupModeFilter.SelectedIndex = (int)EModeGroup.HEX;
                break;
        }
    }

    /// <summary>
    /// L13inD is listed under DEC only for these types. For STPR144QMFBK it appears
    /// under HEX with a different label.
    /// </summary>
    private Tuple<string, Mode> FilterDecMode(Mode mode) => mode switch
    {
        Mode.L13inD when this.settings.Type == DeviceType.STCE011MF ||
                                     this.settings.Type == DeviceType.STCE011EM ||
                                     this.settings.Type == DeviceType.STPR144QEMBK => Tuple.Create(
            Localization.ResourceManager.GetString(mode.ToString()), mode),
        Mode.L10inD4bytes or Mode.L8inDLast3bytes or Mode.L8inDLast4bytes or Mode.L8inDLast4bytesSecond or
            Mode.L18inD or Mode.L10inDReverse or Mode.L00Plus8inDLast3Bytes or Mode.L5inD
            or Mode.H2D4PlusH2D4 => Tuple.Create(Localization.ResourceManager.GetString(mode.ToString()), mode),
        _ => Tuple.Create(string.Empty, mode)
    };

    /// <summary>
    /// The when clause covers both L14inHEX7bytes and L14inHEXReverse7bytes, so they are offered only for STCE011MF and
    /// STPR144QMFBK.
    /// </summary>
    private Tuple<string, Mode> FilterHexMode(Mode mode) => mode switch
    {
        Mode.L14inHEX7bytes or Mode.L14inHEXReverse7bytes when this.settings.Type == DeviceType.STCE011MF ||
                                          this.settings.Type == DeviceType.STPR144QMFBK =>
            Tuple.Create(Localization.ResourceManager.GetString(mode.ToString()), mode),
        Mode.L8inHEX or Mode.L10inHEX or Mode.L8inHEXReverse =>
            Tuple.Create(Localization.ResourceManager.GetString(mode.ToString()), mode),
        Mode.L13inD when this.settings.Type == DeviceType.STPR144QMFBK => Tuple.Create(
            Localization.L13inDasL6inHEXLast3bytes, mode),
        Mode.L6inHEX when this.settings.Type == DeviceType.STCE011MF => Tuple.Create(
            Localization.L13inDasL6inHEXLast3bytes, mode),
        _ => Tuple.Create(string.Empty, mode)
    };

    /// <summary>
    /// Both separator handlers compute AddSeparator the same way. Unchecked gives None; checked
    /// maps delimiter option i to ESeparator value i + 1, so option 1 gives value 2. Running it
    /// from both controls keeps AddSeparator current whichever control the user changes.
    /// </summary>
    private void checkEditSeparator_CheckedChanged(object sender, EventArgs e)
    {
        this.settings.AddSeparator = this.checkEditSeparator.Checked
            ? (ESeparator)(this.radioGroupDelimiterSymbol.SelectedIndex + 1)
            : ESeparator.None;
    }

    private void radioGroupDelimiterSymbol_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A delimiter change while the box is unchecked leaves AddSeparator at None.
        this.settings.AddSeparator = this.checkEditSeparator.Checked
            ? (ESeparator)(this.radioGroupDelimiterSymbol.SelectedIndex + 1)
            : ESeparator.None;
    }


    /// <summary>
    /// Reverses the handlers' mapping. A value above None checks the box, enables the delimiter
    /// group and selects option value - 1, so value 2 selects option 1. None unchecks the box,
    /// disables the group and selects option 0.
    /// </summary>
    private void SetupSeparatorOnUI(ESeparator separator)
    {
        this.checkEditSeparator.Checked = this.radioGroupDelimiterSymbol.Enabled = separator > ESeparator.None;
        this.radioGroupDelimiterSymbol.SelectedIndex =
            separator > ESeparator.None ? (int)separator - 1 : 0;
    }

    /// <summary>
    /// Turns the eight hex strings into bytes, prefixes first and suffixes after. A null or empty
    /// entry counts as "0". AllowHexSpecifier reads digits as hex, so "1F" gives 31 and "100"
    /// overflows a byte.
    /// </summary>
    private IEnumerable<byte> ConvertToBytePrefAndSuff()
    {
        var bytes = new[]
        {
            string.IsNullOrEmpty(this.settings.FirstPrefixByte) ? "0" : this.settings.FirstPrefixByte,
            string.IsNullOrEmpty(this.settings.SecondPrefixByte) ? "0" : this.settings.SecondPrefixByte,
            string.IsNullOrEmpty(this.settings.ThirdPrefixByte) ? "0" : this.settings.ThirdPrefixByte,
            string.IsNullOrEmpty(this.settings.FourthPrefixByte) ? "0" : this.settings.FourthPrefixByte,
            string.IsNullOrEmpty(this.settings.FirstSuffixByte) ? "0" : this.settings.FirstSuffixByte,
            string.IsNullOrEmpty(this.settings.SecondSuffixByte) ? "0" : this.settings.SecondSuffixByte,
            string.IsNullOrEmpty(this.settings.ThirdSuffixByte) ? "0" : this.settings.ThirdSuffixByte,
            string.IsNullOrEmpty(this.settings.FourthSuffixByte) ? "0" : this.settings.FourthSuffixByte
        }.Select(
            item => byte.Parse(item, NumberStyles.AllowHexSpecifier));
        return bytes;
    }

    /// <summary>
    /// Saves state for the next start: the serialized settings the constructor deserializes, the UI
    /// culture name it restores, and the mode group index. Save persists all three; the assignments
    /// alone are not stored.
    /// </summary>
    private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
    {
        Settings.Default.LastConfiguration = Static.Serialize(this.settings);
        Settings.Default.Lang = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
        Settings.Default.ModeGroup = (EModeGroup)this.radioGroupModeFilter.SelectedIndex;
        Settings.Default.Save();
    }

    private void checkEditEmCardSettings_CheckedChanged(object sender, EventArgs e)
    {
        // The MF card lookup is editable only while the card check box is checked. CardMfMode
        // keeps its value either way and is still sent on write.
        this.lookUpEditMfCardSettings.Properties.Enabled = this.checkEditEmCardSettings.Checked;
    }
}
