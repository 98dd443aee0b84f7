/*
 * Builds a settings editor inside a scrolling panel. Configuration records read through
 * CALVERENData become MenuEditorData's MenuConfiguration list, and the model drop-down lists their
 * RDMDisplay names. Picking a model clears panel2 and lays out one row of generated widgets per
 * menu option, grouped under page headers; each widget carries its MenuOption in Tag, and its
 * handler writes the user's choice back into MenuEditorData.Instance.MenuConfigurationValue by
 * option ID. Two worker threads, one to write settings and one to load configuration when the
 * registry asks for an upgrade, each pair with ManualResetEvents and a modal please-wait dialog
 * that blocks the UI thread until a completion method closes it. The product drop-down switches
 * the web service connection flag and reloads everything, and a settings dialog can leave a
 * pending setting that the next panel rebuild applies once and then clears.
 */
#region "System Reference Header"
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using ValtaVan.CALVERENThread;
using CALVERENCommon;
using CustomFrequenciesControl;
using LanguageData = CALVERENCommon.LanguageData;
using CALVERENRegistry = CALVERENCommon.CALVERENRegistry;
#endregion
#region "USER Reference Header"
using ValtaVan.CALVERENData;
using ValtaVan.MarkerDisclaimerForm;
using ValtaVan.PleaseWaitForm;
using ValtaVan.CALVERENData;
using CALVERENCommon.CALVERENOptionData;
using ValtaVan.SystemMessageData;
using ValtaVan.MenuEditorForm;
using ValtaVan.Event;
#endregion

namespace ValtaVan.MenuForm
{
    /// \brief  MenuForm Class
    /// <summary>
    /// The MenuForm Class
    /// </summary>
    public  partial class MenuForm : UserControl
    {
        #region "Delegates"
        /// <summary>
        /// Callback type for the end of a configuration-load run; mLoadMRXConfigThreadFinished
        /// holds an instance bound to LoadMRXConfigThreadProcessingCompleted.
        /// </summary>
        public delegate void LoadMRXConfigThreadFinished();
        /// <summary>
        /// Callback type for the end of a write run; mWriteSettingThreadFinished holds an instance
        /// bound to WriteSettingThreadProcessingCompleted.
        /// </summary>
        public delegate void WriteSettingThreadFinished();
        #endregion
        #region "Constants"
        /// <summary>
        /// Extra vertical gap added before each page header, so a new page starts 20 pixels further
        /// down than the next option row would.
        /// </summary>
        private const int Y_ADDITION = 20;
        /// <summary>
        /// Height given to a page header and to every ordinary option row; the layout loops advance
        /// their running y offset by this after each one.
        /// </summary>
        private const int Y_ADDITION_WIDGET = 30;
        /// <summary>
        /// Height given to the custom frequencies row, which is taller than an ordinary option row.
        /// </summary>
        private const int Y_ADDTIONAL_CUSTOMFR_WIDGET = 135;
        #endregion
        #region "Public Fields"
        /// <summary>
        /// One CustomFrequencies instance, created on first use and reused by every later panel
        /// rebuild; CreateWigetControls detaches it before disposing old rows so that it survives.
        /// It stays null until a model with a CustomFrequencies widget has been shown.
        /// </summary>
        public CustomFrequencies customFrequenciesControl;
        /// <summary>
        /// Bound in CreateWriteSettingThread to WriteSettingThreadProcessingCompleted, which closes
        /// the write please-wait dialog; public, and this form itself is handed to
        /// SettingWriteThread.
        /// </summary>
        public WriteSettingThreadFinished mWriteSettingThreadFinished;
        /// <summary>
        /// Bound in SetupThreadSignalingLoadMRXConfig to LoadMRXConfigThreadProcessingCompleted;
        /// public, and this form itself is handed to MRXConfigLoadThread.
        /// </summary>
        public LoadMRXConfigThreadFinished mLoadMRXConfigThreadFinished;
        /// <summary>
        /// Product drop-down holding Online and Offline; declared here instead of among the
        /// designer fields, but InitializeComponent creates, fills and wires it like the others.
        /// </summary>
        public ToolStripComboBox mMenuEditorSelectProductComboBox;
        #endregion
        #region "Public Constructors"
        /// \brief Constructor
        /// <summary>
        /// MenuForm class constructor 
        /// </summary>
        public MenuForm()
        {
            // Any exception in construction is logged and swallowed, so a failed setup leaves the
            // later event, delegate and dialog fields null instead of stopping the control from
            // being created.
            try
            {
                InitializeComponent();

                // Both setups must finish before WriteSettingsToMRX or ReadConfigFromWebservice
                // run, because those methods reset these events and show these dialogs without
                // creating them.
                SetupThreadSignalingLoadMRXConfig();
                CreateWriteSettingThread();
            }
            catch (Exception e)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("SetupForm.cs - constructor", e);
            }
        }
        #endregion
        #region "Public Destructors"
        /// <summary>
        ///  This function is used to release managed and unmanaged resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose; base.Dispose then disposes the
            // child controls, including panel2 and its generated rows.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region "Properties"

        /// <summary>
        /// Returns the ToolStripButton to write the settings.
        /// </summary>
        public ToolStripButton WriteSettingToolStripButton
        {
            // Assigning only repoints the field; the toolstrip keeps holding the control that
            // InitializeComponent added.
            get { return WriteSettingsToMRXToolStripButton; }
            set { WriteSettingsToMRXToolStripButton = value; }
        }
        /// <summary>
        /// Returns the selected control.
        /// </summary>
        public ToolStripComboBox MenuEditorSelectModelComboBox
        {
            // Public name for the designer's model drop-down; Open and CreateModelList go through
            // this property while CreateControls reads the field, and both reach the same object
            // unless the setter repoints the field.
            get { return MenuEditorSelectModelComboBox1; }
            set { MenuEditorSelectModelComboBox1 = value; }
        }
        /// <summary>
        /// Returns the product selection control.
        /// </summary>
        public ToolStripComboBox MenuEditorSelectProductComboBox
        {
            // Same pattern for the product drop-down: the setter changes the field only, not the
            // toolstrip item.
            get { return mMenuEditorSelectProductComboBox; }
            set { mMenuEditorSelectProductComboBox = value; }
        }
        #endregion
        #region "Public Functions"
        /// \brief Event Handler
        /// <summary>
        /// Handles the Load event of the MenuForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuForm_Load(object sender, EventArgs e)
        {
            // Runs when the control first loads: translated texts, then either a deferred web
            // download or an immediate local load, then the initial product selection.
            try
            {
                // Toolbar texts are set before any loading, so they are already translated when a
                // deferred download shows its modal dialog.
                SetLanguages(sender, e);

                // check the registry to see if an update to the config file is required
                string upgradeCfg = string.Empty;
                // The registry value is compared with bool.TrueString ignoring case, so "true" or
                // "TRUE" also select the download path; any other value, including an empty
                // string, selects the local config file.
                CALVERENRegistry.CALVERENRegistry.Instance.GetConfigurationUpgrade(ref upgradeCfg);

                //get the configuration file from the web service
                if (String.Compare(upgradeCfg, bool.TrueString, true) == 0)
                {
                    // after the load: the thread's Invoke must find the page made
                    BeginInvoke(new MethodInvoker(ReadConfigFromWebservice));
                }
                else
                {
                    //read config.xml
                    CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadConfigFile();
                    //create the data structure
                    CreateMenuEditorDataStructure();
                    //create the model list
                    CreateModelList();
                }
                // A fresh product combo has index -1, so setting 0 selects Online and raises
                // mMenuEditorSelectProductComboBox_SelectedIndexChanged, which sets the connection
                // flag, rereads the config, rebuilds the model list and calls Open. In the local
                // path this repeats the reading done just above; in the download path it runs
                // before the posted ReadConfigFromWebservice, whose completion replaces the data
                // again.
                mMenuEditorSelectProductComboBox.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - MenuForm_Load", ex);
            }
        }
        /// <summary>
        /// Reselects the model named by the pending MenuSettingValue, only for the Catex agency,
        /// and forces a panel rebuild when that name is already the selected one.
        /// </summary>
        public void Open()
        {
            try
            {
                if (SetupFormData.Instance.Agency == CALVERENCommon.CALVERENData.AgencyEnum.Catex)
                {
                    string modelInputOld = string.Empty;
                    // With no selection modelInputOld stays empty, so any non-empty setting name
                    // counts as a change.
                    if (MenuEditorSelectModelComboBox.SelectedIndex != -1)
                    {
                        modelInputOld = MenuEditorSelectModelComboBox.SelectedItem.ToString();
                    }
                    // On a drop-down-list combo, assigning Text selects the item with that text
                    // and raises SelectedIndexChanged only when the index actually moves.
                    MenuEditorSelectModelComboBox.Text = ValtaVan.CALVERENData.MenuEditorData.Instance.MenuSettingValue.RDMDisplay;
                    // Case-sensitive comparison. Example: current model "A" and setting "A" leaves
                    // the index unchanged, so no event fires and the handler is called directly;
                    // setting "B" leaves the rebuild to the event raised by the assignment above.
                    if (String.Compare(modelInputOld, ValtaVan.CALVERENData.MenuEditorData.Instance.MenuSettingValue.RDMDisplay, false) == 0)
                    {
                        MenuEditorSelectModelComboBox_SelectedIndexChanged(this, new EventArgs());
                    }
                }
            }
            catch (Exception e)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - Open", e);
            }
        }
        public void Close()
        {
        }
        /// \brief          Set Languages
        /// <summary>
        /// Set languages
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        public void SetLanguages(object sender, EventArgs e)
        {
            // Each text is looked up in LanguageData by a section name and a tag name; the model
            // and product drop-downs share the ToolTipSelectProduct tip.
            try
            {
                WriteSettingToolStripButton.Text = LanguageData.LanguageData.Instance.GetTagFromName("LanguageFileSetupForm", "WriteSettingsToMRX");
                WriteSettingsToMRXToolStripButton.ToolTipText = LanguageData.LanguageData.Instance.GetTagFromName("LanguageToolTipFileSetupForm", "ToolTipWriteSettingsToMRX");
                WebServiceDownloadToolStripLabel.Text = LanguageData.LanguageData.Instance.GetTagFromName("LanguageFileSetupForm", "WebServiceDownload");
                WebServiceDownloadToolStripLabel.ToolTipText = LanguageData.LanguageData.Instance.GetTagFromName("LanguageToolTipFileSetupForm", "ToolTipDownloadLatestCatexData" + Environment.NewLine + "(Requires Internet Connection)");
                MenuEditorSelectModelComboBox1.ToolTipText = LanguageData.LanguageData.Instance.GetTagFromName("LanguageToolTipFileSetupForm", "ToolTipSelectProduct");
                mMenuEditorSelectProductComboBox.ToolTipText = LanguageData.LanguageData.Instance.GetTagFromName("LanguageToolTipFileSetupForm", "ToolTipSelectProduct");
                SettingsToolStripButton.Text = LanguageData.LanguageData.Instance.GetTagFromName("LanguageFileSetupForm", "MenuEditorSettings");
                SettingsToolStripButton.ToolTipText = LanguageData.LanguageData.Instance.GetTagFromName("LanguageToolTipFileSetupForm", "ToolTipMenuEditorSettings");
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - SetLanguages", ex);
            }
        }
        /// <summary>
        /// Handles the Click event of the WriteSettings control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void WriteSettings_Click(object sender, EventArgs e)
        {
            // WriteSettingsToMRX logs its own exceptions, so this catch only receives what its
            // recovery branch throws.
            try
            {
                //write the settings to the MRX
                WriteSettingsToMRX();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - WriteSettings_Click", ex);
            }
        }
        /// <summary>
        /// Write the configuration
        /// </summary>
        private void WriteSettingsToMRX()
        {
            // Both events are reset first so the new SettingWriteThread starts with them
            // unsignalled even if an earlier run left them set.
            try
            {
                mWriteSettingThreadFinishedSignalEvent.Reset();
                mDisconnectedSignalEvent.Reset();
                // A new Thread is created for every write; it is started before ShowDialog because
                // ShowDialog blocks this UI thread until WriteSettingThreadProcessingCompleted
                // closes the dialog.
                mWriteSettingThreadObj = new Thread(new ThreadStart(RunWriteThread));
                mWriteSettingThreadObj.Name = "Thread_CreateLoadSettingsInputs";
                mWriteSettingThreadObj.Start();
                // The please-wait text is looked up again on each run, so it follows the language
                // current at that moment.
                string pleaseWaitMessage = LanguageData.LanguageData.Instance.GetTagFromName("LanguageMenuEditor", "LanguageMenuEditorPleaseWaitMessage");
                mPleaseWaitForm2.SetText(pleaseWaitMessage);
                mPleaseWaitForm2.ShowDialog();
            }
            catch (ObjectDisposedException ex)
            {
                // A disposed please-wait form cannot be shown again, so a new one is created,
                // given the same text and shown in its place.
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - WriteSettingsToMRX", ex);
                mPleaseWaitForm2 = new PleaseWaitForm.PleaseWaitForm();
                string pleaseWaitMessage = LanguageData.LanguageData.Instance.GetTagFromName("LanguageMenuEditor", "LanguageMenuEditorPleaseWaitMessage");
                mPleaseWaitForm2.SetText(pleaseWaitMessage);
                mPleaseWaitForm2.ShowDialog();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - WriteSettingsToMRX", ex);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the MenuEditorSelectModelComboBox1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuEditorSelectModelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears panel2 before rebuilding it for the new model; the order matters because
            // CreateControls only adds rows and never removes any.
            try
            {
                CreateWigetControls();
                CreateControls();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - MenuEditorSelectModelComboBox1_SelectedIndexChanged", ex);
            }
        }


        /// <summary>
        /// Create a new MenuEditorData mInstance
        /// </summary>
        public void CreateMenuEditorDataStructure()
        {
            // Rebuilds MenuEditorData's configuration list from scratch: one MenuConfiguration per
            // ConfigData record, with pages and options gathered from the feature, marker and mode
            // link tables whose ConfigID equals the record's ID.
            try
            {
                // Clearing first lets this run repeatedly, on load, product switch and download,
                // without duplicating configurations.
                ValtaVan.CALVERENData.MenuEditorData.Instance.Clear();

                foreach (CALVERENCommon.CALVERENConfigData.ConfigData ceData in CALVERENCommon.CALVERENData.CALVERENData.Instance.ConfigData.ConfigData)
                {
                    MenuConfiguration menuConfiguration = new MenuConfiguration();
                    menuConfiguration.ID = ceData.ID;
                    menuConfiguration.Product = ceData.Product;
                    menuConfiguration.RDMDisplay = ceData.RDMDisplay;

                    // Feature links give options whose starting Value is the link's Default;
                    // Available keeps MenuOption's own initial value.
                    foreach (CALVERENCommon.CALVERENConfigData.ConfigFeatureLinkData cfData in CALVERENCommon.CALVERENData.CALVERENData.Instance.ConfigData.ConfigFeatureLinkData)
                    {
                        if (ceData.ID == cfData.ConfigID)
                        {
                            MenuOption newMenuOption = new MenuOption();
                            newMenuOption.ID = cfData.MenuOptionID;
                            newMenuOption.Value = cfData.Default;
                            string pageName = string.Empty;
                            string pageLanguageTag = string.Empty;
                            // FindConfig fills the option's page, name, widget and text fields
                            // from the menu option ID; on failure it logs and these keep whatever
                            // they held, so pageName and pageLanguageTag may stay empty.
                            FindConfig(     cfData.MenuOptionID,
                                            ref newMenuOption.Page,
                                            ref pageName,
                                            ref pageLanguageTag,
                                            ref newMenuOption.Option,
                                            ref newMenuOption.Widget,
                                            ref newMenuOption.DefaultText,
                                            ref newMenuOption.LanguageTag,
                                            ref newMenuOption.DefaultOptionsText,
                                            ref newMenuOption.OptionsLanguageTag,
                                            ref newMenuOption.DefaultDisclaimerText,
                                            ref newMenuOption.DisclaimerLanguageTag);                            

                            // Pages are deduplicated with List.Contains, which compares through
                            // MenuPage's equality; the first option found for a page fixes that
                            // page's place in the list and so the order of headers in the panel.
                            MenuPage newPage = new MenuPage(newMenuOption.Page,pageName, pageLanguageTag);
                            if (false == menuConfiguration.MenuPage.Contains(newPage))
                            {
                                menuConfiguration.MenuPage.Add(newPage);
                            }

                            // Options are deduplicated by Option name only, so the first link for
                            // a name wins. Features are scanned before markers and markers before
                            // modes, so a feature option hides a marker or mode option of the same
                            // name. Example: two feature links for "Volume" under one config keep
                            // only the first link's Default.
                            if (-1 == menuConfiguration.MenuOption.FindIndex(delegate(MenuOption m) { return m.Option == newMenuOption.Option; }))
                            {
                                menuConfiguration.MenuOption.Add(newMenuOption);
                            }
                        }
                    }

                    // Marker links set Value from Enabled and also set Available, the only one of
                    // the three sources here that fills Available.
                    foreach (CALVERENCommon.CALVERENConfigData.ConfigMarkerLinkData cmData in CALVERENCommon.CALVERENData.CALVERENData.Instance.ConfigData.ConfigMarkerLinkData)
                    {
                        if (ceData.ID == cmData.ConfigID)
                        {
                            MenuOption newMenuOption = new MenuOption();
                            newMenuOption.ID = cmData.MarkerID;
                            newMenuOption.Value = cmData.Enabled;
                            newMenuOption.Available = cmData.Available;
                            string pageName = string.Empty;
                            string pageLanguageTag = string.Empty;
                            FindConfig(     cmData.MarkerID,
                                            ref newMenuOption.Page,
                                            ref pageName,
                                            ref pageLanguageTag,
                                            ref newMenuOption.Option,
                                            ref newMenuOption.Widget,
                                            ref newMenuOption.DefaultText,
                                            ref newMenuOption.LanguageTag,
                                            ref newMenuOption.DefaultOptionsText,
                                            ref newMenuOption.OptionsLanguageTag,
                                            ref newMenuOption.DefaultDisclaimerText,
                                            ref newMenuOption.DisclaimerLanguageTag);

                            MenuPage newPage = new MenuPage(newMenuOption.Page, pageName, pageLanguageTag);
                            if (false == menuConfiguration.MenuPage.Contains(newPage))
                            {
                                menuConfiguration.MenuPage.Add(newPage);
                            }

                            if (-1 == menuConfiguration.MenuOption.FindIndex(delegate(MenuOption m) { return m.Option == newMenuOption.Option; }))
                            {
                                menuConfiguration.MenuOption.Add(newMenuOption);
                            }
                        }
                    }

                    // Mode links reach ConfigModeData through ModeID; each matching mode's
                    // MenuOptionID names the option, and the link's FrequencyEnabled becomes its
                    // starting value.
                    foreach (CALVERENCommon.CALVERENConfigData.ConfigModeLinkData cmData in CALVERENCommon.CALVERENData.CALVERENData.Instance.ConfigData.ConfigModeLinkData)
                    {
                        if (ceData.ID == cmData.ConfigID)
                        {
                            // Every mode record is scanned for each matching link, so the work
                            // grows with links times modes; a ModeID with no mode record adds
                            // nothing.
                            foreach (CALVERENCommon.CALVERENConfigData.ConfigModeData comeData in CALVERENCommon.CALVERENData.CALVERENData.Instance.ConfigData.ConfigModeData)
                            {
                                if (cmData.ModeID == comeData.ID)
                                {
                                    MenuOption newMenuOption = new MenuOption();
                                    newMenuOption.ID = comeData.MenuOptionID;
                                    newMenuOption.Value = cmData.FrequencyEnabled;
                                    string pageName = string.Empty;
                                    string pageLanguageTag = string.Empty;
                                    FindConfig(     comeData.MenuOptionID,
                                                    ref newMenuOption.Page,
                                                    ref pageName,
                                                    ref pageLanguageTag,
                                                    ref newMenuOption.Option,
                                                    ref newMenuOption.Widget,
                                                    ref newMenuOption.DefaultText,
                                                    ref newMenuOption.LanguageTag,
                                                    ref newMenuOption.DefaultOptionsText,
                                                    ref newMenuOption.OptionsLanguageTag,
                                                    ref newMenuOption.DefaultDisclaimerText,
                                                    ref newMenuOption.DisclaimerLanguageTag);

                                    MenuPage newPage = new MenuPage(newMenuOption.Page, pageName, pageLanguageTag);
                                    if (false == menuConfiguration.MenuPage.Contains(newPage))
                                    {
                                        menuConfiguration.MenuPage.Add(newPage);
                                    }

                                    if (-1 == menuConfiguration.MenuOption.FindIndex(delegate(MenuOption m) { return m.Option == newMenuOption.Option; }))
                                    {
                                        menuConfiguration.MenuOption.Add(newMenuOption);
                                    }
                                }
                            }
                        }
                    }

                    // The configuration is added even when no link matched it, which gives a model
                    // with no pages and an empty panel.
                    ValtaVan.CALVERENData.MenuEditorData.Instance.MenuConfiguration.Add(menuConfiguration);
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - CreateMenuEditorDataStructure", ex);
            }
        }

        /// <summary>
        /// Creates the combobox list of module names that uses the relevent settings file.
        /// RDM Display text is used for naming convention.
        /// </summary>
        public void CreateModelList()
        {
            // Item positions follow MenuConfiguration order, and a repeated RDMDisplay name is
            // listed twice although CreateControls resolves any name to its first configuration.
            try
            {
                // Clearing the items drops the selection to -1, so setting index 0 below counts as
                // a change and raises MenuEditorSelectModelComboBox_SelectedIndexChanged, which
                // rebuilds the panel for the first model.
                MenuEditorSelectModelComboBox.Items.Clear();
                foreach (MenuConfiguration mc in MenuEditorData.Instance.MenuConfiguration)
                {
                    MenuEditorSelectModelComboBox.Items.Add(mc.RDMDisplay);
                }

                // With no configurations the list is empty and index 0 is out of range; the
                // exception is logged and the model stays unselected.
                MenuEditorSelectModelComboBox.SelectedIndex = 0;
            }
            catch (Exception e)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("SetupForm.cs - PresentCTXxxOptions", e);
            }
        }

        /// <summary>
        /// Switches the product selection between its two entries.
        /// </summary>
        public void ToggleProductComboBox()
        {
            // Any text other than exactly "Offline", including an empty one, switches to Offline.
            // Assigning Text selects the item, so SelectedIndexChanged then changes the connection
            // flag, rereads the configuration and rebuilds the model list.
            if (mMenuEditorSelectProductComboBox.Text == "Offline")
            {
                mMenuEditorSelectProductComboBox.Text = "Online";
                return;
            }
            mMenuEditorSelectProductComboBox.Text = "Offline";
        }


        //////////////////////////////////////////////////////////////////////////
        // Private functions
        //////////////////////////////////////////////////////////////////////////

        /// \brief Function to find config
        /// <summary>
        /// Find Config
        /// </summary>
        private void FindConfig(int menuOptionID, ref string page, ref string pageName, ref string pageLanguageTag, ref string menuOption, ref string menuWidget, ref string defaultLanguageText, ref string languageTag, ref string defaultOptionsText, ref string optionsLanguageTag, ref string defaultDisclaimerText, ref string disclaimerLanguageTag)
        {
            // Passes all eleven output references straight to ConfigData.FindMenuDetails and logs
            // any exception, so after a failed lookup the caller sees the values as they stood
            // when the lookup stopped.
            try
            {
                //find config details from menu option id
                CALVERENCommon.CALVERENData.CALVERENData.Instance.ConfigData.FindMenuDetails(    menuOptionID,
                                                                        ref page,
                                                                        ref pageName,
                                                                        ref pageLanguageTag,
                                                                        ref menuOption,
                                                                        ref menuWidget,
                                                                        ref defaultLanguageText,
                                                                        ref languageTag,
                                                                        ref defaultOptionsText,
                                                                        ref optionsLanguageTag,
                                                                        ref defaultDisclaimerText,
                                                                        ref disclaimerLanguageTag);            
            }
            catch (Exception e)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - FindConfig", e);
            }
        }

        /// <summary>
        /// Tag holds the MenuOption set by CreateCheckbox2; the disclaimer is looked up by its
        /// DisclaimerLanguageTag with DefaultDisclaimerText as the second argument and posted as a
        /// warning followed by a divider.
        /// </summary>
        private void DisclaimerLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LinkLabel disclaimerLinkLabel = (LinkLabel)sender;
                MenuOption menuOption = (MenuOption)disclaimerLinkLabel.Tag;
                string disclaimerText = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName(menuOption.DisclaimerLanguageTag, menuOption.DefaultDisclaimerText);

                ValtaVan.SystemMessageData.SytemMessageData.Instance.Text(disclaimerText, ValtaVan.SystemMessageData.SytemMessageData.Message.Warning);
                ValtaVan.SystemMessageData.SytemMessageData.Instance.Divider(ValtaVan.SystemMessageData.SytemMessageData.Message.Warning);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - DisclaimerLinkLabel_LinkClicked", ex);
            }
        }

        /// <summary>
        /// Same lookup and warning as the link handler, for the icon beside the label, so clicking
        /// either shows the same disclaimer.
        /// </summary>
        private void DisclaimerLinkPictureBox_Click(object sender, EventArgs e)
        {
            try
            {
                PictureBox disclaimerPictureBox = (PictureBox)sender;
                MenuOption menuOption = (MenuOption)disclaimerPictureBox.Tag;
                string disclaimerText = CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName(menuOption.DisclaimerLanguageTag, menuOption.DefaultDisclaimerText);

                ValtaVan.SystemMessageData.SytemMessageData.Instance.Text(disclaimerText, ValtaVan.SystemMessageData.SytemMessageData.Message.Warning);
                ValtaVan.SystemMessageData.SytemMessageData.Instance.Divider(ValtaVan.SystemMessageData.SytemMessageData.Message.Warning);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - DisclaimerLinkPictureBox_Click", ex);
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the Radio control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void Radio_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being unchecked as well as for the one being
            // checked, so only the checked one writes a value.
            try
            {
                RadioButton radioButton = (RadioButton)sender;
                if (radioButton.Checked)
                {
                    MenuOption menuOption = (MenuOption)radioButton.Tag;

                    // The stored value is what FindTokenIndex returns for the button text within
                    // the full '|'-separated option text. CreateRadioButton and CreateRadioButton3
                    // check button n when the value is n, so this value must equal the token
                    // position for the same button to be checked on the next rebuild.
                    int index = CALVERENCommon.Utilities.Utilities.FindTokenIndex(radioButton.Text, LanguageData.LanguageData.Instance.GetTagFromName(menuOption.OptionsLanguageTag, menuOption.DefaultOptionsText));
                    MenuEditorData.Instance.MenuConfigurationValue.SetOptionValue(menuOption.ID, index);
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - Radio_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the Checkbox control, sets the option value.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Checkbox_Click(object sender, EventArgs e)
        {
            // AutoCheck is false on these boxes, so Checked only changes in this handler and in
            // Checkbox2_Click; this one flips the box and stores 1 or 0 as the option value.
            try
            {
                CheckBox checkbox = (CheckBox)sender;
                MenuOption menuOption = (MenuOption)checkbox.Tag;

                Panel parentPanel = (Panel)checkbox.Parent;

                if (!checkbox.Checked)
                {
                    // Ticking the value box also turns on every other unticked box in the same row
                    // through Checkbox2_Click, which may ask for the disclaimer first.
                    checkbox.Checked = true;
                    //check the other checkboxes of the option as well
                    foreach (Control control in parentPanel.Controls)
                    {
                        if (control is CheckBox)
                        {
                            // Boxes in a row are told apart by Name: the clicked box is skipped
                            // and only unticked ones are passed on.
                            if (String.Compare(control.Name, checkbox.Name) != 0 && !((CheckBox)control).Checked)
                            {
                                Checkbox2_Click(control, new EventArgs());
                            }
                        }
                    }
                }
                else
                {
                    checkbox.Checked = false;
                }

                // Read after the loop because Checkbox2_Click can call back into this method and
                // untick this box. Example: ticking a box whose option has disclaimer text and
                // then cancelling the dialog unticks it again, so this line stores 0.
                MenuEditorData.Instance.MenuConfigurationValue.SetOptionValue(menuOption.ID, Convert.ToInt32(checkbox.Checked));
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - Checkbox_Click", ex);
            }
        }

        /// <summary>
        /// Handles the Click event of the second Checkbox control, sets the option availability.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Checkbox2_Click(object sender, EventArgs e)
        {
            // Handles the availability box of a CreateCheckbox2 row; the outcome is stored as 1 or
            // 0 through SetOptionAvailable.
            try
            {
                CheckBox checkbox = (CheckBox)sender;
                MenuOption menuOption = (MenuOption)checkbox.Tag;

                Panel parentPanel = (Panel)checkbox.Parent;

                if (!checkbox.Checked)
                {
                    // Without DefaultDisclaimerText the box is ticked at once; otherwise
                    // MarkerDisclaimerForm must return OK first.
                    if (string.IsNullOrEmpty(menuOption.DefaultDisclaimerText))
                    {
                        checkbox.Checked = true;
                    }
                    else
                    {
                        MarkerDisclaimerForm.MarkerDisclaimerForm markerDisclaimerForm = new MarkerDisclaimerForm.MarkerDisclaimerForm();
                        DialogResult disclaimerResult = markerDisclaimerForm.ShowDialog();
                        // The dialog is disposed as soon as it closes; its result has already been
                        // kept in disclaimerResult.
                        markerDisclaimerForm.Dispose();
                        if (disclaimerResult == DialogResult.OK)
                        {
                            checkbox.Checked = true;
                        }
                        else //if cancel, uncheck the others
                        {
                            {
                                // On any result other than OK the availability box stays unticked
                                // and every ticked box in the row is unticked through
                                // Checkbox_Click, which stores 0 as its value.
                                foreach (Control control in parentPanel.Controls)
                                {
                                    if (control is CheckBox)
                                    {
                                        if (String.Compare(control.Name, checkbox.Name) != 0 && ((CheckBox)control).Checked)
                                        {
                                            Checkbox_Click(control, new EventArgs());
                                        }
                                    }
                                }
                            }
                        }
                    } 
                }
                else
                {
                    // Turning availability off also turns off the value box of the row, again
                    // through Checkbox_Click so its value is stored as 0.
                    checkbox.Checked = false;
                    foreach (Control control in parentPanel.Controls)
                    {
                        if (control is CheckBox)
                        {
                            if (String.Compare(control.Name, checkbox.Name) != 0 && ((CheckBox)control).Checked)
                            {
                                Checkbox_Click(control, new EventArgs());
                            }
                        }
                    }
                }

                // Read after the branches, so a cancelled disclaimer leaves Checked false and 0 is
                // stored.
                MenuEditorData.Instance.MenuConfigurationValue.SetOptionAvailable(menuOption.ID, Convert.ToInt32(checkbox.Checked)); 
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - Checkbox2_Click", ex);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the ComboBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the selected index as the option value; CreateCombobox attaches this handler
            // before setting the index, so it also runs once while the row is being built.
            try
            {
                ComboBox comboBox = (ComboBox)sender;
                MenuOption menuOption = (MenuOption)comboBox.Tag;

                MenuEditorData.Instance.MenuConfigurationValue.SetOptionValue(menuOption.ID, comboBox.SelectedIndex);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - ComboBox_SelectedIndexChanged", ex);
            }
        }

        /// <summary>
        /// Load settings form
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Args</param>
        private void LoadSettingsToolStripButton_Click(object sender, EventArgs e)
        {
            // Opens MenuEditorForm modally for the current model name; the completion handler is
            // registered before ShowDialog, and the form is disposed after ShowDialog returns.
            try
            {
                MenuEditorForm.MenuEditorForm menuEditorForm = new MenuEditorForm.MenuEditorForm();
                menuEditorForm.Initialise(MenuEditorSelectModelComboBox.Text);
                menuEditorForm.SetOpenSettingEvent(new OpenSettingEventHandler(menuEditorForm_MenuEditorCompletedEvent));
                menuEditorForm.ShowDialog();
                menuEditorForm.Dispose();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - LoadSettingsToolStripButton_Click", ex);
            }
        }

        /// <summary>
        /// Makes the chosen setting MenuEditorData's pending MenuSettingValue, reselects its model
        /// so that CreateControls applies it, then pushes its custom frequencies into the shared
        /// control.
        /// </summary>
        void menuEditorForm_MenuEditorCompletedEvent(object sender, SettingEventArgs e)
        {
            try
            {
                // The current model is read before any change to decide later whether the
                // selection really moves; with no selection this throws and the handler only logs.
                string previousRDMDisplay = MenuEditorSelectModelComboBox.SelectedItem.ToString();
                
                //insert the new menu configuration value within the main menu configuration data
                MenuEditorData.Instance.MenuSettingValue.Name = e.mMenuConfigurationValue.Name;
                MenuEditorData.Instance.MenuSettingValue.RDMDisplay = e.mMenuConfigurationValue.RDMDisplay;
                
                // Option values are copied one by one into new MenuOptionValue objects, so the
                // pending setting holds its own entries rather than the event's.
                MenuEditorData.Instance.MenuSettingValue.MenuOptionValue.Clear();
                foreach (MenuOptionValue menuOptionValue in e.mMenuConfigurationValue.MenuOptionValue)
                {
                    MenuOptionValue optionValue = new MenuOptionValue();
                    optionValue.ID = menuOptionValue.ID;
                    optionValue.Option = menuOptionValue.Option;
                    optionValue.Page = menuOptionValue.Page;
                    optionValue.Value = menuOptionValue.Value;
                    optionValue.Available = menuOptionValue.Available;
                    MenuEditorData.Instance.MenuSettingValue.MenuOptionValue.Add(optionValue);
                }


                //since the drop down didn't change we can fire the event manually
                MenuEditorSelectModelComboBox.Text = e.mMenuConfigurationValue.RDMDisplay;
                // If the model is unchanged no SelectedIndexChanged fires, so the handler is
                // called directly; either way CreateControls runs, applies the pending setting and
                // then clears it.
                if (String.Compare(previousRDMDisplay, e.mMenuConfigurationValue.RDMDisplay, false) == 0)
                {
                    MenuEditorSelectModelComboBox_SelectedIndexChanged(sender, e);
                }

                // Custom frequency slots are numbered from 1 in list order.
                int customFreqIndex = 1;
                foreach (CALVERENCommon.CALVERENOptionData.CustomFrequency customFrequency in e.mMenuConfigurationValue.CustomFrequencies)
                {
                    // If no CustomFrequencies row has ever been built the field is null, so the
                    // first call throws and the logged exception ends the loop.
                    customFrequenciesControl.Enable(customFreqIndex, customFrequency.enabled);
                    customFrequenciesControl.SetFrequency(customFreqIndex, customFrequency.frequency);
                    // With both bits of 0xC0000000 clear the slot is set to line and its CD state
                    // comes from bit 0x20000000; any set bit in that mask makes it sonde. Example:
                    // 0x20000100 gives line with CD on, while 0x40000100 gives sonde.
                    if ((customFrequency.frequency & 0xC0000000) == 0)
                    {
                        customFrequenciesControl.SetLineOrSonde(customFreqIndex, CustomFrequenciesControl.CustomFrequencies.LineOrSonde.line);
                        customFrequenciesControl.EnableCD(customFreqIndex, (customFrequency.frequency & 0x20000000) != 0);
                    }
                    else
                    {
                        customFrequenciesControl.SetLineOrSonde(customFreqIndex, CustomFrequenciesControl.CustomFrequencies.LineOrSonde.sonde);
                    }
                    customFreqIndex++;
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - loadSettingsForm_LoadCompletedEvent", ex);
            }
        }

        /// <summary>
        /// Handles the MouseEnter event of the panel2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void panel2_MouseEnter(object sender, EventArgs e)
        {
            // Gives panel2 focus when the pointer enters it, so focus-dependent input such as the
            // mouse wheel goes to the scrolling panel.
            panel2.Focus();
        }

        /// <summary>
        /// Creates the write setting thread.
        /// </summary>
        private void CreateWriteSettingThread()
        {
            // Creates what every write run reuses: two events starting unsignalled, the completion
            // delegate and the please-wait dialog. No thread is started here; WriteSettingsToMRX
            // creates one per run.
            try
            {
                mWriteSettingThreadFinishedSignalEvent = new ManualResetEvent(false);
                mDisconnectedSignalEvent = new ManualResetEvent(false);
                mWriteSettingThreadFinished = new WriteSettingThreadFinished(WriteSettingThreadProcessingCompleted);
                mPleaseWaitForm2 = new PleaseWaitForm.PleaseWaitForm();
                string message = LanguageData.LanguageData.Instance.GetTagFromName("LanguageMenuEditor", "LanguageMenuEditorPleaseWaitMessage");
                mPleaseWaitForm2.SetText(message);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - CreateConnectionThread", ex);
            }
        }

        /// \brief Function to check if the thread is running
        /// <summary>
        /// Check Thread Is Running Or Not
        /// </summary>
        private bool IsWriteSettingThreadRunning()
        {
            // False until the first write run creates a thread; afterwards it reports whether the
            // latest thread is still alive.
            if (mWriteSettingThreadObj != null)
                return mWriteSettingThreadObj.IsAlive;
            return false;
        }


        /// \brief Function to Run the write setting thread
        /// <summary>
        /// Run Thread
        /// </summary>
        private void RunWriteThread()
        {
            // Runs on the worker thread: SettingWriteThread receives both events and this form,
            // and its Run executes on this thread, so the thread ends when Run returns or throws.
            try
            {
                SettingWriteThread writeSettingThreadObj = new ValtaVan.CALVERENThread.SettingWriteThread( mWriteSettingThreadFinishedSignalEvent,
                                                                                                        mDisconnectedSignalEvent,
                                                                                                        this);
                writeSettingThreadObj.Run();
            }
            catch (Exception e)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - RunConnectionThread", e);
            }
        }

        /// <summary>
        /// Write Load thread complete
        /// </summary>
        private void WriteSettingThreadProcessingComplete()
        {
            // Closes the write dialog without the logging wrapper; the delegate field is bound to
            // WriteSettingThreadProcessingCompleted instead.
            mPleaseWaitForm2.Close(true);
        }

        /// <summary>
        /// Write load thread process compete
        /// </summary>
        private void WriteSettingThreadProcessingCompleted()
        {
            // Target of mWriteSettingThreadFinished; closing the please-wait dialog lets
            // ShowDialog in WriteSettingsToMRX return.
            try
            {
                mPleaseWaitForm2.Close(true);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - WriteSettingThreadProcessingCompleted", ex);
            }
        }

        /// \brief Function to Setup the load MRX configuration thread signaling
        /// <summary>
        /// Setup Thread
        /// </summary>
        private void SetupThreadSignalingLoadMRXConfig()
        {
            try
            {
                // Creates what every load run reuses: two events starting unsignalled, the
                // completion delegate and a please-wait dialog separate from the write one.
                mLoadMRXConfigThreadSignalEvent = new ManualResetEvent(false);
                mLoadMRXConfigThreadFinishedSignalEvent = new ManualResetEvent(false);
                mLoadMRXConfigThreadFinished = new LoadMRXConfigThreadFinished(LoadMRXConfigThreadProcessingCompleted);
                mPleaseWaitForm1 = new PleaseWaitForm.PleaseWaitForm();
                string message = LanguageData.LanguageData.Instance.GetTagFromName("LanguageMenuEditor", "LanguageMenuEditorPleaseWaitMessage");
                mPleaseWaitForm1.SetText(message);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - SetupThreadSignalingLoadMRXConfig", ex);
            }
        }

        /// \brief Function to check if the thread is running
        /// <summary>
        /// Check Thread Is Running Or Not
        /// </summary>
        private bool IsLoadMRXConfigThreadRunning()
        {
            // False until ReadConfigFromWebservice has created a thread; afterwards it reports
            // whether that thread is still alive.
            if (mLoadMRXConfigThreadObj != null)
                return mLoadMRXConfigThreadObj.IsAlive;
            return false;
        }

        /// \brief Function to Run the load MRX configuration thread
        /// <summary>
        /// Run Thread
        /// </summary>
        private void RunLoadMRXConfigThread()
        {
            try
            {
                // Runs on the worker started by ReadConfigFromWebservice; MRXConfigLoadThread
                // receives both events and this form.
                MRXConfigLoadThread MRXConfigLoadThreadObj = new MRXConfigLoadThread(   mLoadMRXConfigThreadSignalEvent,
                                                                                        mLoadMRXConfigThreadFinishedSignalEvent,
                                                                                        this);
                MRXConfigLoadThreadObj.Run();
            }
            catch (Exception e)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - RunConnectionThread", e);
            }
        }

        /// <summary>
        /// Connect to load mrx configuration thread complete
        /// </summary>
        private void LoadMRXConfigThreadProcessingComplete()
        {
            // Closes the load dialog without the logging wrapper; the delegate field is bound to
            // LoadMRXConfigThreadProcessingCompleted instead.
            mPleaseWaitForm1.Close(true);
        }

        /// <summary>
        /// Target of mLoadMRXConfigThreadFinished: closes the dialog so ReadConfigFromWebservice's
        /// ShowDialog returns, rebuilds the data and model list from the config file, selects the
        /// model matching the connected unit's product and clears the upgrade flag.
        /// </summary>
        private void LoadMRXConfigThreadProcessingCompleted()
        {
            try
            {
                mPleaseWaitForm1.Close(true);

                //read config.xml
                CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadConfigFile();
                CreateMenuEditorDataStructure();
                //create the model list
                CreateModelList();

                if (SetupFormData.Instance.Agency == CALVERENCommon.CALVERENData.AgencyEnum.Catex)
                {
                    // The text before the first '-' of the serial number is the product key.
                    // Example: "ABC-1234" gives "ABC", which must equal a ConfigData Product; a
                    // serial without '-' changes nothing.
                    if (SetupFormData.Instance.mConnectionDataObj.SerialNumber != string.Empty)
                    {
                        int index = SetupFormData.Instance.mConnectionDataObj.SerialNumber.IndexOf('-');
                        if (index != -1)
                        {
                            string product = SetupFormData.Instance.mConnectionDataObj.SerialNumber.Substring(0, index);

                            //find the name of the combobox from RDM product string from /config
                            CALVERENCommon.CALVERENConfigData.ConfigData configData = CALVERENCommon.CALVERENData.CALVERENData.Instance.ConfigData.ConfigData.Find(delegate(CALVERENCommon.CALVERENConfigData.ConfigData m) { return m.Product == product; });
                            // Find returns the first record with that product, or null, in which
                            // case nothing is selected.
                            string comboBoxName = (configData != null) ? configData.RDMDisplay : string.Empty;
                            if (!string.IsNullOrEmpty(comboBoxName))
                            {
                                // The name is selected only if it is in the list; when it differs
                                // from the current model, the selection change rebuilds the panel.
                                if (MenuEditorSelectModelComboBox.Items.Contains(comboBoxName))
                                {
                                    MenuEditorSelectModelComboBox.Text = comboBoxName;
                                }
                            }
                        }
                    }
                }

                // Written last: if anything above throws, the flag stays true and the next Load
                // downloads again.
                CALVERENCommon.CALVERENRegistry.CALVERENRegistry.Instance.SetConfigurationUpgrade(bool.FalseString);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - LoadMRXConfigThreadProcessingCompleted", ex);
            }
            
        }
        /// <summary>
        /// Handles the Click event of the WebServiceDownloadToolStripLabel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void WebServiceDownloadToolStripLabel_Click(object sender, EventArgs e)
        {
            // Rebuilds panel2 from the configured defaults of the selected model, without any
            // pending setting or locator values, then posts an information message.
            try
            {
                CreateWigetControls();
                CreateCTXControls();

                string status = LanguageData.LanguageData.Instance.GetTagFromName("LanguageMenuEditor", "LanguageMenuEditorWebServiceDownload");
                SytemMessageData.Instance.Text(status, SytemMessageData.Message.Information);
                SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - WebServiceDownloadToolStripLabel_Click", ex);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the product combobox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mMenuEditorSelectProductComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the exact text "Offline" marks the web service as not connected; any other
            // selection marks it connected. The flag is set before the config is reread, and Open
            // afterwards reapplies a pending setting for the Catex agency.
            if (mMenuEditorSelectProductComboBox.Text == "Offline")
            {
                CALVERENCommon.WebServiceInterface.WebServiceInterface.WebServiceConnected = CALVERENCommon.WebServiceInterface.WebServiceInterface.WebServiceConnectedEnum.NotConnected;
            }
            else
            {
                CALVERENCommon.WebServiceInterface.WebServiceInterface.WebServiceConnected = CALVERENCommon.WebServiceInterface.WebServiceInterface.WebServiceConnectedEnum.Connected;
            }
            CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadConfigFile();
            CreateMenuEditorDataStructure();
            CreateModelList();
            Open();
        }
#endregion

        #region "Private Functions"
        /// <summary>
        /// Posted by MenuForm_Load through BeginInvoke, so it runs after Load has returned; follows
        /// the same pattern as WriteSettingsToMRX with the load events and mPleaseWaitForm1.
        /// </summary>
        private void ReadConfigFromWebservice()
        {
            try
            {
                //setup the thread
                mLoadMRXConfigThreadSignalEvent.Reset();
                mLoadMRXConfigThreadFinishedSignalEvent.Reset();
                // The thread starts before ShowDialog, which blocks here until
                // LoadMRXConfigThreadProcessingCompleted closes the dialog.
                mLoadMRXConfigThreadObj = new Thread(new ThreadStart(RunLoadMRXConfigThread));
                mLoadMRXConfigThreadObj.Name = "Thread_UploadMRXConfig";
                mLoadMRXConfigThreadObj.Start();
                string pleaseWaitMessage = LanguageData.LanguageData.Instance.GetTagFromName("LanguageMenuEditor", "LanguageMenuEditorPleaseWaitMessage");
                mPleaseWaitForm1.SetText(pleaseWaitMessage);
                mPleaseWaitForm1.ShowDialog();
            }
            catch (ObjectDisposedException ex)
            {
                // A disposed please-wait form cannot be shown again, so a new one is created,
                // given the same text and shown instead.
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - ReadConfigFromWebservice", ex);
                mPleaseWaitForm1 = new PleaseWaitForm.PleaseWaitForm();
                string pleaseWaitMessage = LanguageData.LanguageData.Instance.GetTagFromName("LanguageMenuEditor", "LanguageMenuEditorPleaseWaitMessage");
                mPleaseWaitForm1.SetText(pleaseWaitMessage);
                mPleaseWaitForm1.ShowDialog();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - ReadConfigFromWebservice", ex);
            }
        }
        /// <summary>
        /// Empties panel2 and disposes the old rows together with the images and fonts they own.
        /// </summary>
        private void CreateWigetControls()
        {
            try
            {
                // The shared custom frequencies control is detached first because disposing a
                // control disposes its children, and the next rebuild reuses this instance.
                if (customFrequenciesControl != null && customFrequenciesControl.Parent != null)
                {
                    customFrequenciesControl.Parent.Controls.Remove(customFrequenciesControl);
                }
                // A copy is taken because Clear removes controls without disposing them, so the
                // copy is the only remaining way to reach and dispose them.
                Control[] oldControls = panel2.Controls.Cast<Control>().ToArray();
                panel2.Controls.Clear();
                foreach (Control oldControl in oldControls)
                {
                    // Images in PictureBoxes directly inside a row, such as the warning icon from
                    // CreateCheckbox2, are disposed explicitly because disposing a PictureBox does
                    // not dispose an Image assigned to it.
                    foreach (PictureBox pictureBox in oldControl.Controls.OfType<PictureBox>())
                    {
                        if (pictureBox.Image != null)
                        {
                            pictureBox.Image.Dispose();
                        }
                    }
                    // Top-level Labels are the page headers, each given its own Font by
                    // CreatePageHeader; the font is captured before the label is disposed and
                    // released after it.
                    Font headerFont = (oldControl is Label) ? oldControl.Font : null;
                    oldControl.Dispose();
                    if (headerFont != null)
                    {
                        headerFont.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - CreateWigetControls", ex);
            }
        }

        /// <summary>
        /// Create the controls
        /// </summary>
        private void CreateControls()
        {
            // Lays out one row per option of the selected model, recording each option's starting
            // value in MenuConfigurationValue before its widget is built, because the widget
            // handlers update that entry by ID.
            try
            {
                MenuEditorData.Instance.MenuConfigurationValue.Clear();
                // The model is found by RDMDisplay equal to the selected item's text, first match
                // winning; ReadLocatorSettings receives it by reference and may replace it before
                // use.
                MenuConfiguration menuConfiguration = MenuEditorData.Instance.MenuConfiguration.Find(delegate(MenuConfiguration m) { return m.RDMDisplay == MenuEditorSelectModelComboBox1.SelectedItem.ToString(); });
                MenuEditorData.Instance.ReadLocatorSettings(ref menuConfiguration);//load from locator
                // Publishes this form through the static MenuEditorData.mForm.
                MenuEditorData.mForm = this;
                string modelInput = MenuEditorSelectModelComboBox1.SelectedItem.ToString();
                // UseSetting decides from the model name whether the pending MenuSettingValue
                // applies; if it does, its name is shown and its values replace the configured
                // ones below.
                bool useSetting = MenuEditorData.Instance.MenuSettingValue.UseSetting(modelInput);
                if (useSetting)
                {
                    SettingNameToolStripLabel.Text = MenuEditorData.Instance.MenuSettingValue.Name;
                }
                else
                {
                    SettingNameToolStripLabel.Text = string.Empty;
                }
                // Layout is suspended for the whole build so adding many rows does not relayout
                // after each one.
                this.SuspendLayout();
                panel2.SuspendLayout();
                // Running vertical offset. Example: a page adds 20, so its header sits at y 37;
                // +30 gives 50 and the first option sits at 67; +30 gives 80 and the second at 97;
                // at 110 the next page adds 20 and its header sits at 147.
                int yAdd = 0;

                if (menuConfiguration != null)
                {
                    MenuEditorData.Instance.MenuConfigurationValue.RDMDisplay = menuConfiguration.RDMDisplay;
                    foreach (MenuPage mp in menuConfiguration.MenuPage)
                    {
                        yAdd += Y_ADDITION;

                        String defaultText = LanguageData.LanguageData.Instance.GetTagFromName(mp.LanguageTag, mp.DefaultText);
                        CreatePageHeader(defaultText, yAdd);
                        yAdd += Y_ADDITION_WIDGET;

                        foreach (MenuOption mo in menuConfiguration.MenuOption)
                        {
                            // Options are matched to the page ignoring case, and the whole option
                            // list is scanned again for each page, so rows appear under their own
                            // page in list order.
                            if (String.Compare(mo.Page, mp.Page, true) == 0)
                            {
                                int value = mo.Value;
                                int available = mo.Available;
                                if (useSetting)
                                {
                                    value = MenuEditorData.Instance.MenuSettingValue.GetOptionValue(mo.ID);
                                    available = MenuEditorData.Instance.MenuSettingValue.GetOptionAvailable(mo.ID);
                                }
                                // AddOption runs before the widget is built, and also for widget
                                // names not handled below; those get a value entry but no row and
                                // no vertical space.
                                MenuEditorData.Instance.MenuConfigurationValue.AddOption(new MenuOptionValue(mo.ID, mo.Option, mo.Page, value, available));
                                // Widget names are compared ignoring case.
                                if (String.Compare(mo.Widget, "Combobox", true) == 0)
                                {
                                    CreateCombobox(mo, yAdd, value);
                                    yAdd += Y_ADDITION_WIDGET;
                                }
                                else if (String.Compare(mo.Widget, "RadioButton", true) == 0)
                                {
                                    CreateRadioButton(mo, yAdd, value);
                                    yAdd += Y_ADDITION_WIDGET;
                                }
                                else if (string.Compare(mo.Widget, "Checkbox", true) == 0)
                                {
                                    CreateCheckbox(mo, yAdd, value);
                                    yAdd += Y_ADDITION_WIDGET;
                                }
                                else if (string.Compare(mo.Widget, "Checkbox2", true) == 0)
                                {
                                    CreateCheckbox2(mo, yAdd, value, available);
                                    yAdd += Y_ADDITION_WIDGET;
                                }
                                else if (string.Compare(mo.Widget, "CustomFrequencies", true) == 0)
                                {
                                    // The custom frequencies row takes 135 pixels instead of 30.
                                    CreateCustomFrequenciesControl(mo, yAdd, value);
                                    yAdd += Y_ADDTIONAL_CUSTOMFR_WIDGET;
                                }
                                else if (string.Compare(mo.Widget, "RadioButton3", true) == 0)
                                {
                                    // All three choices of a RadioButton3 row are shown here;
                                    // CreateCTXControls hides the first unless the product
                                    // contains Pipe_CableKeyword.
                                    CreateRadioButton3(mo, yAdd, value, true);
                                    yAdd += Y_ADDITION_WIDGET;
                                }
                            }
                        }
                    }
                }
                panel2.ResumeLayout(false);
                panel2.PerformLayout();
                this.ResumeLayout(false);
                this.PerformLayout();
                // Focus returns to panel2 once layout has resumed.
                panel2.Focus();
                // The pending setting is cleared whether or not it applied, so at most one rebuild
                // uses it.
                MenuEditorData.Instance.MenuSettingValue.Clear();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - CreateControls", ex);
            }
        }

        /// <summary>
        /// Create the controls from the default configuration values
        /// </summary>
        private void CreateCTXControls()
        {
            // Default-only rebuild used by the download label: rereads the config file, rebuilds
            // the data structure and lays out the selected model using only configured values.
            try
            {
                // No setting name is shown because no saved setting is applied here.
                SettingNameToolStripLabel.Text = string.Empty;
                MenuEditorData.Instance.MenuConfigurationValue.Clear();
                CALVERENCommon.CALVERENData.CALVERENData.Instance.ReadConfigFile();
                CreateMenuEditorDataStructure();
                // Unlike CreateControls, no ReadLocatorSettings call follows, so the configuration
                // is used as read.
                MenuConfiguration menuConfiguration = MenuEditorData.Instance.MenuConfiguration.Find(delegate(MenuConfiguration m) { return m.RDMDisplay == MenuEditorSelectModelComboBox1.SelectedItem.ToString(); });

                this.SuspendLayout();
                panel2.SuspendLayout();
                // Same running offset and row heights as CreateControls, so both builds place rows
                // identically.
                int yAdd = 0;
                MenuEditorData.Instance.MenuConfigurationValue.RDMDisplay = menuConfiguration.RDMDisplay;
                foreach (MenuPage mp in menuConfiguration.MenuPage)
                {
                    yAdd += Y_ADDITION;

                    String defaultText = LanguageData.LanguageData.Instance.GetTagFromName(mp.LanguageTag, mp.DefaultText);
                    CreatePageHeader(defaultText, yAdd);
                    yAdd += Y_ADDITION_WIDGET;

                    foreach (MenuOption mo in menuConfiguration.MenuOption)
                    {
                        if (String.Compare(mo.Page, mp.Page, true) == 0)
                        {
                            int value = mo.Value;
                            int available = mo.Available;
                            MenuEditorData.Instance.MenuConfigurationValue.AddOption(new MenuOptionValue(mo.ID, mo.Option, mo.Page, value, available));
                            if (String.Compare(mo.Widget, "Combobox", true) == 0)
                            {
                                CreateCombobox(mo, yAdd, value);
                                yAdd += Y_ADDITION_WIDGET;
                            }
                            else if (String.Compare(mo.Widget, "RadioButton", true) == 0)
                            {
                                CreateRadioButton(mo, yAdd, value);
                                yAdd += Y_ADDITION_WIDGET;
                            }
                            else if (string.Compare(mo.Widget, "Checkbox", true) == 0)
                            {
                                CreateCheckbox(mo, yAdd, value);
                                yAdd += Y_ADDITION_WIDGET;
                            }
                            else if (string.Compare(mo.Widget, "Checkbox2", true) == 0)
                            {
                                CreateCheckbox2(mo, yAdd, value, available);
                                yAdd += Y_ADDITION_WIDGET;
                            }
                            else if (string.Compare(mo.Widget, "CustomFrequencies", true) == 0)
                            {
                                CreateCustomFrequenciesControl(mo, yAdd, value);
                                yAdd += Y_ADDTIONAL_CUSTOMFR_WIDGET;
                            }
                            else if (string.Compare(mo.Widget, "RadioButton3", true) == 0)
                            {
                                // The first of the three choices is shown and enabled only when
                                // the product string contains MenuEditorData.Pipe_CableKeyword.
                                CreateRadioButton3(mo, yAdd, value, menuConfiguration.Product.Contains(MenuEditorData.Pipe_CableKeyword));
                                yAdd += Y_ADDITION_WIDGET;
                            }
                        }
                    }
                }
                panel2.ResumeLayout(false);
                panel2.PerformLayout();
                this.ResumeLayout(false);
                this.PerformLayout();
                panel2.Focus();
                // Cleared as in CreateControls, so a download also drops any pending setting.
                MenuEditorData.Instance.MenuSettingValue.Clear();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - CreateCTXXControls", ex);
            }
        }

        /// <summary>
        /// Create Page Header(title where a page's options are grouped)
        /// </summary>
        /// <param name="text"></param>
        /// <param name="yLocation"></param>
        private void CreatePageHeader(string text, int yLocation)
        {
            // Header label placed at x 36 and 17 pixels below yLocation; it owns a new Font that
            // CreateWigetControls disposes on the next rebuild. Its name is the header text plus
            // "Label".
            try
            {
                Label label = new Label();
                label.BackColor = System.Drawing.Color.DimGray;
                label.BorderStyle = BorderStyle.FixedSingle;
                label.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                label.ForeColor = System.Drawing.Color.WhiteSmoke;
                label.Location = new System.Drawing.Point(36, 17 + yLocation);
                label.Margin = new Padding(1);
                label.Name = text + "Label";
                label.Size = new System.Drawing.Size(350, 21);
                label.Text = text;
                label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                panel2.Controls.Add(label);
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - CreatePageHeader", ex);
            }
        }

        /// <summary>
        /// Two-choice row: a label on the left and radio buttons at x 200 and 337 for the first two
        /// '|'-separated tokens of the option text.
        /// </summary>
        private void CreateRadioButton(MenuOption menuOption, int yLocation, int value)
        {
            try
            {
                Panel panel = new Panel();
                Label label = new Label();
                RadioButton radioButtonEnable = new RadioButton();
                RadioButton radioButtonDisable = new RadioButton();

                string menuItemDefaultText = LanguageData.LanguageData.Instance.GetTagFromName(menuOption.LanguageTag, menuOption.DefaultText);
                string menuItemText = LanguageData.LanguageData.Instance.GetTagFromName(menuOption.OptionsLanguageTag, menuOption.DefaultOptionsText);
                // The option text needs at least two tokens; with fewer, indexing throws, the
                // catch logs it, and the row panel already in panel2 stays empty.
                string[] optionTokens = menuItemText.Split('|');
                
                // The row panel joins panel2 before it is filled and before its layout is
                // suspended.
                panel2.Controls.Add(panel);
                panel.SuspendLayout();

                label.Anchor = System.Windows.Forms.AnchorStyles.Left;
                label.AutoSize = true;
                label.Location = new System.Drawing.Point(18, 9);
                label.Name = menuOption.Option + "Label";
                label.Size = new System.Drawing.Size(35, 13);
                label.Text = menuItemDefaultText;
                label.ForeColor = System.Drawing.Color.White;

                radioButtonEnable.Anchor = System.Windows.Forms.AnchorStyles.Left;
                radioButtonEnable.AutoSize = true;
                radioButtonEnable.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
                radioButtonEnable.Location = new System.Drawing.Point(200, 7);
                radioButtonEnable.Name = optionTokens[0] + "RadioButton";
                radioButtonEnable.Size = new System.Drawing.Size(85, 17);
                radioButtonEnable.TabStop = true;
                radioButtonEnable.Text = optionTokens[0];
                radioButtonEnable.UseVisualStyleBackColor = true;
                // Value 0 checks the first button and 1 the second; any other value leaves both
                // unchecked. Checked is set before the handler is attached, so building the row
                // writes nothing back.
                radioButtonEnable.Checked = (value == 0) ? true : false;
                radioButtonEnable.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
                radioButtonEnable.Tag = menuOption;

                radioButtonDisable.Anchor = System.Windows.Forms.AnchorStyles.Left;
                radioButtonDisable.AutoSize = true;
                radioButtonDisable.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
                radioButtonDisable.Location = new System.Drawing.Point(337, 7);
                radioButtonDisable.Name = optionTokens[1] + "RadioButton";
                radioButtonDisable.Size = new System.Drawing.Size(85, 17);
                radioButtonDisable.TabStop = true;
                radioButtonDisable.Text = optionTokens[1];
                radioButtonDisable.UseVisualStyleBackColor = true;
                radioButtonDisable.Checked = (value == 1) ? true : false;
                radioButtonDisable.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
                radioButtonDisable.Tag = menuOption;

                // Both buttons share this row panel, so WinForms makes them exclusive of each
                // other without affecting radio buttons in other rows.
                panel.Controls.Add(label);
                panel.Controls.Add(radioButtonDisable);
                panel.Controls.Add(radioButtonEnable);
                panel.Location = new System.Drawing.Point(29, 17 + yLocation);
                panel.Name = menuOption.Option + "Panel";
                panel.Size = new System.Drawing.Size(520, 31);

                panel.ResumeLayout(false);
                panel.PerformLayout();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - CreateRadioButton", ex);
            }
        }

        /// <summary>
        /// Three-choice variant of CreateRadioButton; markerFlashFlag affects only the first
        /// choice, and three tokens are needed.
        /// </summary>
        private void CreateRadioButton3(MenuOption menuOption, int yLocation, int value, bool markerFlashFlag = true)
        {
            // Horizontal base for the buttons: 167 + 33 puts choice 0 at x 200; after adding 120,
            // choice 1 sits at 287 + 33 = 320 and choice 2 at 287 + 120 + 33 = 440.
            int radioButtonExtraX = 167;

            try
            {
                Panel panel = new Panel();
                Label label = new Label();
                RadioButton radioButtonOption0 = new RadioButton();
                RadioButton radioButtonOption1 = new RadioButton();
                RadioButton radioButtonOption2 = new RadioButton();

                string menuItemDefaultText = LanguageData.LanguageData.Instance.GetTagFromName(menuOption.LanguageTag, menuOption.DefaultText);
                string menuItemText = LanguageData.LanguageData.Instance.GetTagFromName(menuOption.OptionsLanguageTag, menuOption.DefaultOptionsText);
                string[] optionTokens = menuItemText.Split('|');

                panel2.Controls.Add(panel);
                panel.SuspendLayout();

                label.Anchor = System.Windows.Forms.AnchorStyles.Left;
                label.AutoSize = true;
                label.Location = new System.Drawing.Point(18, 9);
                label.Name = menuOption.Option + "Label";
                label.Size = new System.Drawing.Size(35, 13);
                label.Text = menuItemDefaultText;
                label.ForeColor = System.Drawing.Color.White;

                radioButtonOption0.Anchor = System.Windows.Forms.AnchorStyles.Left;
                radioButtonOption0.AutoSize = true;
                radioButtonOption0.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
                radioButtonOption0.Location = new System.Drawing.Point(radioButtonExtraX + 33, 7);
                radioButtonOption0.Name = optionTokens[0] + "RadioButton";
                radioButtonOption0.Size = new System.Drawing.Size(85, 17);
                radioButtonOption0.TabStop = true;
                radioButtonOption0.Text = optionTokens[0];
                radioButtonOption0.UseVisualStyleBackColor = true;
                radioButtonOption0.Checked = (value == 0) ? true : false;
                radioButtonOption0.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
                radioButtonOption0.Tag = menuOption;
                // When markerFlashFlag is false the first choice is hidden and disabled, while its
                // Checked state still follows value.
                radioButtonOption0.Enabled = markerFlashFlag;
                radioButtonOption0.Visible = markerFlashFlag;

                radioButtonExtraX += 120;

                radioButtonOption1.Anchor = System.Windows.Forms.AnchorStyles.Left;
                radioButtonOption1.AutoSize = true;
                radioButtonOption1.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
                radioButtonOption1.Location = new System.Drawing.Point(radioButtonExtraX+33, 7);
                radioButtonOption1.Name = optionTokens[1] + "RadioButton";
                radioButtonOption1.Size = new System.Drawing.Size(85, 17);
                radioButtonOption1.TabStop = true;
                radioButtonOption1.Text = optionTokens[1];
                radioButtonOption1.UseVisualStyleBackColor = true;
                radioButtonOption1.Checked = (value == 1) ? true : false;
                radioButtonOption1.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
                radioButtonOption1.Tag = menuOption;

                radioButtonOption2.Anchor = System.Windows.Forms.AnchorStyles.Left;
                radioButtonOption2.AutoSize = true;
                radioButtonOption2.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
                radioButtonOption2.Location = new System.Drawing.Point(radioButtonExtraX + 120+33, 7);
                radioButtonOption2.Name = optionTokens[2] + "RadioButton";
                radioButtonOption2.Size = new System.Drawing.Size(85, 17);
                radioButtonOption2.TabStop = true;
                radioButtonOption2.Text = optionTokens[2];
                radioButtonOption2.UseVisualStyleBackColor = true;
                radioButtonOption2.Checked = (value == 2) ? true : false;
                radioButtonOption2.CheckedChanged += new System.EventHandler(this.Radio_CheckedChanged);
                radioButtonOption2.Tag = menuOption;

                panel.Controls.Add(label);
                panel.Controls.Add(radioButtonOption0);
                panel.Controls.Add(radioButtonOption1);
                panel.Controls.Add(radioButtonOption2);
                panel.Location = new System.Drawing.Point(29, 17 + yLocation);
                panel.Name = menuOption.Option + "Panel";
                panel.Size = new System.Drawing.Size(520, 31);

                panel.ResumeLayout(false);
                panel.PerformLayout();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - CreateRadioButton3", ex);
            }
        }

        /// <summary>
        /// Single-box row; the box text is the option text and it is ticked only for value 1.
        /// </summary>
        private void CreateCheckbox(MenuOption menuOption, int yLocation, int value)
        {
            try
            {
                Panel panel = new Panel();
                Label label = new Label();
                CheckBox checkbox = new CheckBox();

                string menuItemDefaultText = LanguageData.LanguageData.Instance.GetTagFromName(menuOption.LanguageTag, menuOption.DefaultText);
                string menuItemText = LanguageData.LanguageData.Instance.GetTagFromName(menuOption.OptionsLanguageTag, menuOption.DefaultOptionsText);

                panel2.Controls.Add(panel);
                panel.SuspendLayout();

                label.Anchor = System.Windows.Forms.AnchorStyles.Left;
                label.AutoSize = true;
                label.Location = new System.Drawing.Point(18, 9);
                label.Name = menuOption.Option + "Label";
                label.Size = new System.Drawing.Size(35, 13);
                label.Text = menuItemDefaultText;
                label.ForeColor = System.Drawing.Color.White;

                checkbox.Anchor = System.Windows.Forms.AnchorStyles.Left;
                // AutoCheck is off so a click does not toggle the box by itself; Checkbox_Click
                // decides the new state.
                checkbox.AutoCheck = false;
                checkbox.AutoSize = true;
                checkbox.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
                checkbox.Location = new System.Drawing.Point(200, 7);
                // The box name is built from its text; Checkbox_Click and Checkbox2_Click compare
                // names to tell boxes in a row apart.
                checkbox.Name = menuItemText + "CheckBox";
                checkbox.Size = new System.Drawing.Size(85, 17);
                checkbox.TabStop = true;
                checkbox.Text = menuItemText;
                checkbox.UseVisualStyleBackColor = true;
                checkbox.Checked = (value == 1) ? true : false;
                checkbox.Click += new System.EventHandler(this.Checkbox_Click);
                checkbox.Tag = menuOption;

                panel.Controls.Add(label);
                panel.Controls.Add(checkbox);
                panel.Location = new System.Drawing.Point(29, 17 + yLocation);
                panel.Name = menuOption.Option + "Panel";
                panel.Size = new System.Drawing.Size(520, 31);
                panel.ResumeLayout(false);
                panel.PerformLayout();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - CreateCheckbox", ex);
            }
        }

        /// <summary>
        /// Row with a value box, an availability box and a LinkLabel title that shows the
        /// disclaimer when the option has a disclaimer language tag.
        /// </summary>
        private void CreateCheckbox2(MenuOption menuOption, int yLocation, int value, int available)
        {
            try
            {
                Panel panel = new Panel();
                LinkLabel label = new LinkLabel();
                CheckBox checkbox = new CheckBox();
                CheckBox checkbox2 = new CheckBox();

                string menuItemDefaultText = LanguageData.LanguageData.Instance.GetTagFromName(menuOption.LanguageTag, menuOption.DefaultText);
                string menuItemText = LanguageData.LanguageData.Instance.GetTagFromName(menuOption.OptionsLanguageTag, menuOption.DefaultOptionsText);

                panel2.Controls.Add(panel);
                panel.SuspendLayout();

                label.Anchor = System.Windows.Forms.AnchorStyles.Left;
                label.AutoSize = true;
                label.Location = new System.Drawing.Point(18, 9);
                label.Name = menuOption.Option + "Label";
                label.Size = new System.Drawing.Size(35, 13);
                label.Text = menuItemDefaultText;
                label.LinkColor = System.Drawing.Color.White;

                //disclaimer text check
                if (String.IsNullOrEmpty(menuOption.DisclaimerLanguageTag))
                {
                    label.Enabled = true;
                    label.ActiveLinkColor = System.Drawing.Color.White;
                    label.Cursor = System.Windows.Forms.Cursors.Arrow;
                    label.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
                }
                else
                {
                    label.Enabled = true;
                    label.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
                    label.Tag = menuOption;
                    label.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(DisclaimerLinkLabel_LinkClicked);
                    // Warning icon bitmap made for this row and disposed by CreateWigetControls on
                    // the next rebuild; it sits at x 0, left of the label.
                    Bitmap icon = System.Drawing.SystemIcons.Warning.ToBitmap();
                    PictureBox disclaimerLinkPictureBox = new PictureBox();
                    disclaimerLinkPictureBox.Location = new System.Drawing.Point(0, 6);
                    disclaimerLinkPictureBox.Size = new System.Drawing.Size(20, 20);
                    disclaimerLinkPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                    disclaimerLinkPictureBox.Image = icon;
                    disclaimerLinkPictureBox.Tag = menuOption;
                    disclaimerLinkPictureBox.Click += new System.EventHandler(DisclaimerLinkPictureBox_Click);
                    disclaimerLinkPictureBox.Cursor = Cursors.Hand;

                    panel.Controls.Add(disclaimerLinkPictureBox);
                }

                checkbox.Anchor = System.Windows.Forms.AnchorStyles.Left;
                checkbox.AutoCheck = false;
                checkbox.AutoSize = true;
                checkbox.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
                checkbox.Location = new System.Drawing.Point(200, 7);
                checkbox.Name = menuItemText + "CheckBox";
                checkbox.Size = new System.Drawing.Size(85, 17);
                checkbox.TabStop = true;
                checkbox.Text = menuItemText;
                checkbox.UseVisualStyleBackColor = true;
                // Value box at x 200, ticked for value 1.
                checkbox.Checked = (value == 1) ? true : false;
                //eventHandler
                checkbox.Click += new System.EventHandler(this.Checkbox_Click);
                checkbox.Tag = menuOption;

                //text and event handler
                string freeQueueText2 = LanguageData.LanguageData.Instance.GetTagFromName("LanguageMarkerFlashFreeQueue", "MarkerFlashFreeQueue2");
                checkbox2.Anchor = System.Windows.Forms.AnchorStyles.Left;
                checkbox2.AutoCheck = false;
                checkbox2.AutoSize = true;
                checkbox2.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
                checkbox2.Location = new System.Drawing.Point(287, 7);
                // Fixed name, distinct from the value box's name that is built from the option
                // text.
                checkbox2.Name = "_checkBox2";
                checkbox2.Size = new System.Drawing.Size(80, 17);
                checkbox2.TabStop = true;
                checkbox2.Text = freeQueueText2;
                checkbox2.UseVisualStyleBackColor = true;
                checkbox2.Checked = (available == 1) ? true : false;
                //eventHandler
                checkbox2.Click += new System.EventHandler(this.Checkbox2_Click);
                checkbox2.Tag = menuOption;

                panel.Controls.Add(label);
                panel.Controls.Add(checkbox);
                panel.Controls.Add(checkbox2);
                panel.Location = new System.Drawing.Point(29, 17 + yLocation);
                panel.Name = menuOption.Option + "Panel";
                panel.Size = new System.Drawing.Size(520, 31);
                panel.ResumeLayout(false);
                panel.PerformLayout();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - CreateCheckbox2", ex);
            }
        }

        /// <summary>
        /// Places the shared custom frequencies control in a new row, fills it from SetupFormData,
        /// writes its state back, and only then listens for changes.
        /// </summary>
        private void CreateCustomFrequenciesControl(MenuOption menuOption, int yLocation, int value)
        {
            try
            {
                Panel panel = new Panel();
                Label label = new Label();
                // Created once; on later rebuilds the existing handler is removed first so the +=
                // at the end does not stack a second subscription.
                if (customFrequenciesControl == null)
                {
                    customFrequenciesControl = new CustomFrequenciesControl.CustomFrequencies();
                }
                else
                {
                    customFrequenciesControl.FrequencyDataChanged -= new EventHandler(customFrequenciesControl_FrequencyDataChanged);
                }

                string menuItemDefaultText = LanguageData.LanguageData.Instance.GetTagFromName(menuOption.LanguageTag, menuOption.DefaultText);
                string menuItemText = LanguageData.LanguageData.Instance.GetTagFromName(menuOption.OptionsLanguageTag, menuOption.DefaultOptionsText);
                string[] tokens = menuItemText.Split('|');

                panel2.Controls.Add(panel);
                panel.SuspendLayout();

                label.Anchor = System.Windows.Forms.AnchorStyles.Left;
                label.AutoSize = true;
                label.Location = new System.Drawing.Point(18, 9);
                label.Name = menuOption.Option + "Label";
                label.Size = new System.Drawing.Size(35, 13);
                label.Text = menuItemDefaultText;
                label.ForeColor = System.Drawing.Color.White;

                customFrequenciesControl.Location = new System.Drawing.Point(200, 9);
                customFrequenciesControl.Name = menuOption.Option + "Control";
                customFrequenciesControl.Tag = menuOption;

                panel.Controls.Add(label);
                panel.Controls.Add(customFrequenciesControl);
                panel.Location = new System.Drawing.Point(29, 17 + yLocation);
                panel.Name = menuOption.Option + "Panel";
                // The row panel is sized to the control's right and bottom edges so the whole
                // control fits.
                panel.Size = new System.Drawing.Size(customFrequenciesControl.Right, customFrequenciesControl.Bottom);
                panel.ResumeLayout(false);
                panel.PerformLayout();

                // Show loads the saved values into the control, then Update rebuilds
                // SetupFormData's list from what the control holds; both run before the change
                // handler is attached.
                ShowCustomFrequencyValues();
                UpdateCustomFrequencyValues();

                customFrequenciesControl.FrequencyDataChanged += new EventHandler(customFrequenciesControl_FrequencyDataChanged);
            }
            catch (Exception ex) 
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - CreateCustomFrequenciesControl", ex);
            }
        }

        /// <summary>
        /// Handles the FrequencyDataChanged event of the CustomFrequencies control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void customFrequenciesControl_FrequencyDataChanged(object sender, EventArgs e)
        {
            // Any change in the control rewrites SetupFormData's custom frequency list.
            UpdateCustomFrequencyValues();
        }

        /// <summary>
        /// Shows the custom frequency values.
        /// </summary>
        private void ShowCustomFrequencyValues()
        {
            // Slots are numbered from 1 in list order.
            int custom_freq_num = 1;
            foreach (ValtaVan.CALVERENThread.CustomFrequency cf in SetupFormData.Instance.mCustomFrequenciesSection.CustomFrequencies)
            {
                // Enable state and line or sonde are set only when SetFrequency accepts the value;
                // otherwise a warning names the slot and value. Example: a rejected third entry
                // posts "Custom Freq 3 has an invalid frequency value of" followed by that value.
                if (customFrequenciesControl.SetFrequency(custom_freq_num, cf.frequency))
                {
                    customFrequenciesControl.Enable(custom_freq_num, cf.enabled);
                    // Both bits of 0xC0000000 clear means line, with CD taken from cd_enabled; any
                    // set bit in that mask means sonde.
                    if ((cf.frequency & 0xC0000000) == 0)
                    {
                        customFrequenciesControl.SetLineOrSonde(custom_freq_num, CustomFrequenciesControl.CustomFrequencies.LineOrSonde.line);
                        customFrequenciesControl.EnableCD(custom_freq_num, cf.cd_enabled);
                    }
                    else
                    {
                        customFrequenciesControl.SetLineOrSonde(custom_freq_num, CustomFrequenciesControl.CustomFrequencies.LineOrSonde.sonde);
                    }
                }
                else
                {
                    string invalidCustomFrequencyText = string.Format("Custom Freq {0} has an invalid frequency value of {1}", custom_freq_num, cf.frequency);
                    SytemMessageData.Instance.Text(invalidCustomFrequencyText, SytemMessageData.Message.Warning);
                }
                custom_freq_num++;
            }
        }

        /// <summary>
        /// Updates the custom frequency values.
        /// </summary>
        private void UpdateCustomFrequencyValues()
        {
            // Rewrites the saved list from the control: exactly five entries for slots 1 to 5,
            // whatever the list held before.
            SetupFormData.Instance.mCustomFrequenciesSection.CustomFrequencies.Clear();
            ValtaVan.CALVERENThread.CustomFrequency cf = new ValtaVan.CALVERENThread.CustomFrequency();
            for (int cf_index = 1; cf_index <= 5; cf_index++)
            {
                cf.enabled = customFrequenciesControl.IsEnabled(cf_index);
                cf.sonde_line = customFrequenciesControl.IsSonde(cf_index);
                cf.cd_enabled = customFrequenciesControl.IsCheckedCD(cf_index);
                if (cf.sonde_line == true)
                {
                    // Sonde slots get both bits of 0xC0000000 set, the same mask
                    // ShowCustomFrequencyValues tests, so they read back as sonde. Example: a
                    // sonde at 0x100 is stored as 0xC0000100.
                    cf.frequency = customFrequenciesControl.GetFrequency(cf_index) | 0xC0000000;
                }
                else
                {
                    cf.frequency = customFrequenciesControl.GetFrequency(cf_index);
                }
                SetupFormData.Instance.mCustomFrequenciesSection.CustomFrequencies.Add(cf);
                // UpdateCD is called for each slot after its entry is added.
                customFrequenciesControl.UpdateCD(cf_index);
            }
        }


        #region "Create Combobox"
        /// <summary>
        /// Creates a combobox for a menu option
        /// </summary>
        /// <param name="menuOption"></param>
        /// <param name="yLocation"></param>
        /// <param name="value"></param>
        private void CreateCombobox(MenuOption menuOption, int yLocation, int value)
        {
            // Drop-down row: label on the left and a 140-pixel drop-down list at x 200.
            try
            {
                Panel panel = new Panel();
                Label label = new Label();
                System.Windows.Forms.ComboBox comboBox = new System.Windows.Forms.ComboBox();

                string menuItemDefaultText = LanguageData.LanguageData.Instance.GetTagFromName(menuOption.LanguageTag, menuOption.DefaultText);
                string menuItemText = LanguageData.LanguageData.Instance.GetTagFromName(menuOption.OptionsLanguageTag, menuOption.DefaultOptionsText);
                // Each '|'-separated token becomes one item in order, so item n is the text for
                // value n.
                string[] tokens = menuItemText.Split('|');
                
                panel2.Controls.Add(panel);
                panel.SuspendLayout();

                label.Anchor = System.Windows.Forms.AnchorStyles.Left;
                label.AutoSize = true;
                label.Location = new System.Drawing.Point(18, 9);
                label.Name = menuOption.Option + "Label";
                label.Size = new System.Drawing.Size(35, 13);
                label.Text = menuItemDefaultText;
                label.ForeColor = System.Drawing.Color.White;

                comboBox.FormattingEnabled = true;
                comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                comboBox.Location = new System.Drawing.Point(200, 7);
                comboBox.Name = menuOption.Option + "ComboBox";
                comboBox.Size = new System.Drawing.Size(140, 21);
                // The handler is attached before SelectedIndex is set, so
                // ComboBox_SelectedIndexChanged runs during the build and writes the same value
                // back into the entry CreateControls added.
                comboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
                comboBox.Tag = menuOption;
                foreach (string token in tokens)
                {
                    comboBox.Items.Add(token);
                }
                // Values from -1 to the item count minus one are accepted; any other value throws,
                // the catch logs it, and the row panel already in panel2 stays empty.
                comboBox.SelectedIndex = value;

                panel.Controls.Add(label);
                panel.Controls.Add(comboBox);
                panel.Location = new System.Drawing.Point(29, 17 + yLocation);
                panel.Name = menuOption.Option + "Panel";
                panel.Size = new System.Drawing.Size(308, 31);
                panel.ResumeLayout(false);
                panel.PerformLayout();
            }
            catch (Exception ex)
            {
                CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write("MenuForm.cs - CreateCombobox", ex);
            }
        }


#endregion


        #region "Signaling events"
        // Create a manual reset event that is not signaled at first. 
        //SettingsThread
        private Thread mWriteSettingThreadObj;
        /// <summary>
        /// Reset before each write run and handed to SettingWriteThread.
        /// </summary>
        private ManualResetEvent mWriteSettingThreadFinishedSignalEvent;
        /// <summary>
        /// Second event handed to SettingWriteThread, also reset before each write run.
        /// </summary>
        private ManualResetEvent mDisconnectedSignalEvent;
        /// <summary>
        /// Modal dialog shown during a write run; replaced by a new one if found disposed.
        /// </summary>
        private PleaseWaitForm.PleaseWaitForm mPleaseWaitForm2;

        //LoadMRXConfigThread
        private Thread mLoadMRXConfigThreadObj;
        /// <summary>
        /// Reset before each load run and handed to MRXConfigLoadThread.
        /// </summary>
        private ManualResetEvent mLoadMRXConfigThreadSignalEvent;
        /// <summary>
        /// Second event handed to MRXConfigLoadThread, also reset before each load run.
        /// </summary>
        private ManualResetEvent mLoadMRXConfigThreadFinishedSignalEvent;
        /// <summary>
        /// Modal dialog shown during a load run; replaced by a new one if found disposed.
        /// </summary>
        private PleaseWaitForm.PleaseWaitForm mPleaseWaitForm1;
#endregion
#endregion

    }
}
