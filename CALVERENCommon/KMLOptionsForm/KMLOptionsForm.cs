/*
 * Builds a tabbed dialog from the static Pages table: each setting becomes a row of editors, and
 * mEditors maps each registry value name to the control that edits it. The constructor lays out
 * the controls first and then fills every editor from the registry through GetKml, so ReadSettings
 * only sees editors AddRow has registered. OK walks the same map and writes each control's value
 * back through SetKml as text: check boxes as True or False, numbers as whole numbers, text and
 * choices as shown. A colour takes three map entries, one per part, so its three registry values
 * are read and written separately. Failures while building or saving are logged rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.LanguageData;

namespace CALVERENCommon.KMLOptionsForm
{
    //==============================================================================
    // The KML options dialog of the survey page and of the data viewer: it shows
    // the KML settings of the registry (CALVERENRegistry.KmlDefaults) that the
    // KML writers read, and OK writes them back. Colours are edited as red,
    // green and blue (0-255), scales in tenths.
    //==============================================================================
    public class KMLOptionsForm : Form
    {
        /// <summary>
        /// Kind chooses the editor AddRow builds: one NumericUpDown for Number, three of them for
        /// Colour, a CheckBox for Check, a TextBox for Text and a drop-down list for Choice.
        /// </summary>
        private enum Kind { Number, Colour, Check, Text, Choice }

        /// <summary>
        /// One row of a page; Name is the registry value name (for a colour, the stem its Red,
        /// Green and Blue values share), and Label is the text shown when LanguageData has no
        /// translation for Name.
        /// </summary>
        private class Setting
        {
            public string Name;
            public string Label;
            public Kind Kind;
            /// <summary>
            /// Minimum and Maximum bound the NumericUpDown of Number and Colour settings; Check,
            /// Text and Choice settings leave them at 0.
            /// </summary>
            public int Minimum;
            public int Maximum;
            /// <summary>
            /// Fills the drop-down of a Choice setting; ReadSettings selects the first entry when
            /// the registry value is not among them.
            /// </summary>
            public string[] Choices;
        }

        /// <summary>
        /// These prefixes pick, out of the registry's KML defaults, the per-field switches of the
        /// survey and data-log descriptions; Fields strips them off to make the labels.
        /// </summary>
        private const string ExportSurveyPrefix = "KmlExportSurvey";
        private const string ExportDataLogPrefix = "KmlExportDataLog";

        // the pages of the dialog and their settings; a colour names its three
        // registry values by the part before Red/Green/Blue
        private static readonly KeyValuePair<string, Setting[]>[] Pages =
        {
            new KeyValuePair<string, Setting[]>("Placemarks", new Setting[]
            {
                Number("KmlIconScale", "Icon scale (tenths)", 1, 100),
                Colour("KmlIconColourNormal", "Icon colour"),
                Colour("KmlIconColourHighlight", "Icon colour, highlighted"),
                new Setting { Name = "KmlIconPath", Label = "Icon", Kind = Kind.Text },
                Number("KmlLabelScale", "Label scale (tenths)", 1, 100),
                Number("KmlLabelColourOpacity", "Label opacity", 0, 255),
                Colour("KmlLabelColourNormal", "Label colour"),
                Colour("KmlLabelColourHighlight", "Label colour, highlighted"),
                new Setting { Name = "KmlLabelFormat", Label = "Label", Kind = Kind.Choice, Choices = new string[] { "NUMBER", "RX SET", "RX ID" } }
            }),
            new KeyValuePair<string, Setting[]>("Route", new Setting[]
            {
                Check("KmlDisplayLine", "Draw the route"),
                Colour("KmlLineColour", "Route colour"),
                Number("KmlLineWidth", "Route width", 1, 20)
            }),
            new KeyValuePair<string, Setting[]>("Filters", new Setting[]
            {
                Check("KmlFilterSurveyMeasurements", "Filter the survey points"),
                Check("KmlFilterDataLogs", "Filter the data-log records"),
                Number("KmlFilterSample", "Every n-th point", 1, 1000),
                Number("KmlFilterSatellites", "Satellites at least", 0, 32),
                Number("KmlFilterPrecision", "Horizontal dilution at most", 0, 100)
            }),
            new KeyValuePair<string, Setting[]>("Description", new Setting[]
            {
                new Setting { Name = "KmlTagFormat", Label = "Description", Kind = Kind.Choice, Choices = new string[] { "EXTERNAL", "TEXT" } },
                Colour("KmlTagHeaderColour", "Heading colour"),
                Colour("KmlTagLocateDataColour", "Locate data colour"),
                Colour("KmlTagMarkerDataColour", "Marker data colour")
            }),
            new KeyValuePair<string, Setting[]>("Survey fields", Fields(ExportSurveyPrefix)),
            new KeyValuePair<string, Setting[]>("Data-log fields", Fields(ExportDataLogPrefix))
        };

        /// <summary>
        /// Registry value name to editor control; filled by AddRow and walked by ReadSettings and
        /// the OK handler, so the values the dialog reads and writes are exactly those of the rows
        /// laid out.
        /// </summary>
        private readonly Dictionary<string, Control> mEditors = new Dictionary<string, Control>();
        private TabControl mTabControl;
        private Button mOkButton;
        private Button mCancelButton;

        public KMLOptionsForm()
        {
            try
            {
                // Layout must come first, since ReadSettings only fills editors already in
                // mEditors; an exception from either is logged and the constructor still returns.
                InitializeComponent();
                ReadSettings();
            }
            catch (Exception ex)
            {
                ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm.KMLOptionsForm", ex);
            }
        }

        #region Settings
        /// <summary>
        /// Number, Colour and Check are shorthand builders for the Pages table; Colour fixes the
        /// range at 0-255 for each part.
        /// </summary>
        private static Setting Number(string szName, string szLabel, int iMinimum, int iMaximum)
        {
            return new Setting { Name = szName, Label = szLabel, Kind = Kind.Number, Minimum = iMinimum, Maximum = iMaximum };
        }

        private static Setting Colour(string szName, string szLabel)
        {
            return new Setting { Name = szName, Label = szLabel, Kind = Kind.Colour, Minimum = 0, Maximum = 255 };
        }

        private static Setting Check(string szName, string szLabel)
        {
            return new Setting { Name = szName, Label = szLabel, Kind = Kind.Check };
        }

        // one check box per field of a placemark's description the writers know
        private static Setting[] Fields(string szPrefix)
        {
            List<Setting> settings = new List<Setting>();
            // Fields runs while Pages is initialised, so the check boxes follow the KmlDefaults
            // keys present then, in the order its Keys enumerate them.
            foreach (string szName in CALVERENRegistry.CALVERENRegistry.KmlDefaults.Keys)
            {
                if (szName.StartsWith(szPrefix))
                {
                    // The label is the key with its prefix removed: a key KmlExportSurveyX gets
                    // the label X, while the full key stays the registry value name.
                    settings.Add(Check(szName, szName.Substring(szPrefix.Length)));
                }
            }
            return settings.ToArray();
        }

        /// <summary>
        /// A colour expands to three registry names, e.g. KmlLineColour gives KmlLineColourRed,
        /// KmlLineColourGreen and KmlLineColourBlue; every other kind keeps its one name.
        /// </summary>
        private static string[] Parts(Setting setting)
        {
            if (setting.Kind == Kind.Colour)
            {
                return new string[] { setting.Name + "Red", setting.Name + "Green", setting.Name + "Blue" };
            }
            return new string[] { setting.Name };
        }
        #endregion

        #region Layout
        /// <summary>
        /// Each page becomes a TabPage titled by looking up KMLOptions_ plus the page key without
        /// spaces (Survey fields looks up KMLOptions_Surveyfields), falling back to the key; its
        /// settings go into a four-column table, room for a label and a colour's three parts.
        /// </summary>
        private void InitializeComponent()
        {
            mTabControl = new TabControl();
            mOkButton = new Button();
            mCancelButton = new Button();
            SuspendLayout();

            mTabControl.Dock = DockStyle.Top;
            mTabControl.Height = 330;
            foreach (KeyValuePair<string, Setting[]> page in Pages)
            {
                TabPage tabPage = new TabPage(LanguageData.LanguageData.Instance.GetTagFromName("KMLOptions_" + page.Key.Replace(" ", string.Empty), page.Key));
                tabPage.AutoScroll = true;
                TableLayoutPanel table = new TableLayoutPanel();
                table.ColumnCount = 4;
                table.AutoSize = true;
                table.Location = new Point(6, 6);
                foreach (Setting setting in page.Value)
                {
                    AddRow(table, setting);
                }
                tabPage.Controls.Add(table);
                mTabControl.TabPages.Add(tabPage);
            }

            mOkButton.Text = LanguageData.LanguageData.Instance.GetTagFromName("OkBtnText", "OK");
            mOkButton.DialogResult = DialogResult.OK;
            mOkButton.Location = new Point(300, 340);
            mOkButton.Click += new EventHandler(mOkButton_Click);
            mCancelButton.Text = LanguageData.LanguageData.Instance.GetTagFromName("CancelBtnText", "Cancel");
            mCancelButton.DialogResult = DialogResult.Cancel;
            mCancelButton.Location = new Point(385, 340);

            AcceptButton = mOkButton;
            CancelButton = mCancelButton;
            ClientSize = new Size(470, 372);
            Controls.Add(mTabControl);
            Controls.Add(mOkButton);
            Controls.Add(mCancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "KMLOptionsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = LanguageData.LanguageData.Instance.GetTagFromName("KMLOptionsFormTitle", "KML options");
            ResumeLayout(false);
        }

        private void AddRow(TableLayoutPanel table, Setting setting)
        {
            // RowCount++ reserves the next row index for this setting before any of its controls
            // are placed.
            int iRow = table.RowCount++;
            if (setting.Kind == Kind.Check)
            {
                // A check box carries its own text, so it needs no label and spans all four
                // columns.
                CheckBox checkBox = new CheckBox();
                checkBox.Text = LanguageData.LanguageData.Instance.GetTagFromName(setting.Name, setting.Label);
                checkBox.AutoSize = true;
                table.Controls.Add(checkBox, 0, iRow);
                table.SetColumnSpan(checkBox, 4);
                mEditors[setting.Name] = checkBox;
                return;
            }
            Label label = new Label();
            label.Text = LanguageData.LanguageData.Instance.GetTagFromName(setting.Name, setting.Label);
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            table.Controls.Add(label, 0, iRow);
            // Text and Choice get one wide editor in column 1 spanning columns 1-3.
            if (setting.Kind == Kind.Text || setting.Kind == Kind.Choice)
            {
                Control editor;
                if (setting.Kind == Kind.Text)
                {
                    editor = new TextBox();
                }
                else
                {
                    ComboBox comboBox = new ComboBox();
                    // DropDownList allows no typing, so the OK handler can only write one of the
                    // listed choices.
                    comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    comboBox.Items.AddRange(setting.Choices);
                    editor = comboBox;
                }
                editor.Width = 260;
                table.Controls.Add(editor, 1, iRow);
                table.SetColumnSpan(editor, 3);
                mEditors[setting.Name] = editor;
                return;
            }
            // Number gets one NumericUpDown in column 1; Colour gets three in columns 1, 2 and 3,
            // each registered under its own part name.
            string[] parts = Parts(setting);
            for (int i = 0; i < parts.Length; i++)
            {
                NumericUpDown number = new NumericUpDown();
                number.Minimum = setting.Minimum;
                number.Maximum = setting.Maximum;
                number.Width = 60;
                table.Controls.Add(number, 1 + i, iRow);
                mEditors[parts[i]] = number;
            }
        }
        #endregion

        #region Read and write
        //===========================================================================
        // Show the registry's values (a value that isn't one the editor can show
        // leaves the editor at its first value)
        //===========================================================================
        private void ReadSettings()
        {
            foreach (KeyValuePair<string, Control> editor in mEditors)
            {
                string szValue = string.Empty;
                // If szValue is still empty after GetKml, Convert.ToBoolean and Convert.ToDecimal
                // throw FormatException; it is logged for that editor and the loop goes on to the
                // rest.
                CALVERENRegistry.CALVERENRegistry.Instance.GetKml(editor.Key, ref szValue);
                try
                {
                    if (editor.Value is CheckBox)
                    {
                        ((CheckBox)editor.Value).Checked = Convert.ToBoolean(szValue);
                    }
                    else if (editor.Value is NumericUpDown)
                    {
                        NumericUpDown number = (NumericUpDown)editor.Value;
                        // The stored value is clamped into the editor's range, so a KmlIconScale
                        // of 150 shows as 100 and one of 0 as 1, where the Value setter would
                        // otherwise throw.
                        number.Value = Math.Min(number.Maximum, Math.Max(number.Minimum, Convert.ToDecimal(szValue)));
                    }
                    else if (editor.Value is ComboBox)
                    {
                        ComboBox comboBox = (ComboBox)editor.Value;
                        // IndexOf gives -1 for a value not in the list; Math.Max turns that into
                        // 0, the first choice.
                        comboBox.SelectedIndex = Math.Max(0, comboBox.Items.IndexOf(szValue));
                    }
                    else
                    {
                        editor.Value.Text = szValue;
                    }
                }
                catch (FormatException ex)
                {
                    ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm.ReadSettings " + editor.Key, ex);
                }
            }
        }

        /// <summary>
        /// Every editor is written, changed or not; the button's DialogResult closes the dialog
        /// whether or not this succeeds.
        /// </summary>
        private void mOkButton_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (KeyValuePair<string, Control> editor in mEditors)
                {
                    string szValue;
                    if (editor.Value is CheckBox)
                    {
                        // Boolean.ToString gives True or False, which Convert.ToBoolean reads back
                        // in ReadSettings.
                        szValue = ((CheckBox)editor.Value).Checked.ToString();
                    }
                    else if (editor.Value is NumericUpDown)
                    {
                        // The cast drops any fraction; the editors keep the default of no decimal
                        // places, so a value of 12 is written as 12.
                        szValue = ((int)((NumericUpDown)editor.Value).Value).ToString();
                    }
                    else
                    {
                        // For the drop-down list Text is the selected choice; for the text box it
                        // is what was typed.
                        szValue = editor.Value.Text;
                    }
                    CALVERENRegistry.CALVERENRegistry.Instance.SetKml(editor.Key, szValue);
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop, so editors after the failing one are not written.
                ExceptionLog.ExceptionLog.Instance.Write("KMLOptionsForm.mOkButton_Click", ex);
            }
        }
        #endregion
    }
}
