/*
 * A user control for five channel rows, each with an on/off checkbox, a frequency spinner, a
 * line/sonde radio pair and a CD checkbox. On Load it gathers the designer controls into arrays
 * indexed 1-5, leaving slot 0 null, and resets every row. The public Set/Get/Is methods then read
 * and write the controls by that channel number. Any change to a row control, whether made by the
 * user or by code, is reported through the single FrequencyDataChanged event, which does not say
 * which channel changed. Spinner edits also pass through three one-shot warning checks, and a CD
 * checkbox narrows or restores its row's frequency range.
 */
using System;
using System.Windows.Forms;


namespace CustomFrequenciesControl {
    /// <summary> Zdĺeći sloužící pro nastavní frekvencí ve vlastním frekvenčním pásmu vyhledavače Hercules.
    /// Nastaví se jenom frekvence pĺáslušného kanálu a typ vyhledávaného objektu-linka nebo sonda. 
    /// </summary>
    public partial class CustomFrequencies : UserControl {
        /// <summary> FrequencyDataChanged handler </summary>
        public event EventHandler FrequencyDataChanged;

        #region Public variables

        //vyčet pro rozpoznání objektu Sonda-Line
        /// <summary> Type of Tracker </summary>
        public enum LineOrSonde { line, sonde }

        #endregion

        #region Private variables

        //pole ovládacích ZDĚCÍ
        private CheckBox[] cbFrequency;                   //pole 5 ks check box - 5 sond či 5 pásem VN
        /// <summary>
        /// Spinners are indexed 1-5 like cbFrequency. They start with the designer range 50-1000,
        /// and only UpdateCD changes Minimum and Maximum. SetFrequency checks against whatever
        /// range is current.
        /// </summary>
        private NumericUpDown[] nudFrequency;             //netastavitelná (limitovaná) hodnota frequencí
        /// <summary>
        /// rbLine[i] and rbSonde[i] sit in the same row panel, so WinForms keeps them mutually
        /// exclusive. GetLineOrSonde reads only rbLine and treats anything else as sonde.
        /// </summary>
        private RadioButton[] rbLine;                     //jednotlivé slupiny pole
        private RadioButton[] rbSonde;                    //jednotlivé slupiny pole
        /// <summary>
        /// The CD checkboxes are indexed 1-5. They start disabled in the designer, and UpdateCD
        /// enables a box only while its row is in line mode.
        /// </summary>
        private CheckBox[] cbCheckAllCD;

        /// <summary>
        /// One-shot flags for the three frequency warnings. They are shared by all five rows and
        /// never cleared in this class, so each warning appears at most once per control instance,
        /// whichever row triggers it first.
        /// </summary>
        private bool SpecialValueOn440;
        private bool bSpecialValue698;
        private bool bSpecialValue980;

        #endregion

        /// <summary>
        /// CustomFrequencies class constructor
        /// </summary>
        public CustomFrequencies()
        {
            // This only builds the designer controls. The index arrays stay null until the Load
            // event, so the public accessors throw NullReferenceException if they are called
            // before the control has loaded.
            InitializeComponent();
        }

        /// <summary>
        /// Each array is built just before the loop that uses it, because Enable, EnableCD,
        /// SetFrequency and SetLineOrSonde all index into their array. Most reset loops only repeat
        /// designer defaults; the line radios start unchecked, so checking them here raises
        /// FrequencyDataChanged during load.
        /// </summary>
        private void CustomFrequencies_Load(object sender, EventArgs e)
        {
            #region CheckBoxes

            //registrujeme checkboxy VN
            cbFrequency = new CheckBox[6];  //null-navic, 1-reálne checkboxy
            // Slot 0 stays null so that channel numbers 1-5 map directly to indexes. The accessors
            // reject 0 and anything above 5.
            cbFrequency[1] = checkBox1;     //1
            cbFrequency[2] = checkBox2;     //2
            cbFrequency[3] = checkBox3;     //3
            cbFrequency[4] = checkBox4;     //4
            cbFrequency[5] = checkBox5;     //5
			
            //všechny vn disable 
            for (int i = 1; i < 6; i++) Enable(i, false);


            //registrujeme checkboxy pro counter drone
            cbCheckAllCD = new CheckBox[6];  //null-navic, 1-reálne checkboxy
            // This mapping is shifted by one against the control names: checkBoxCheckAll is
            // channel 1 and checkBoxCheckAllCDn is channel n+1. The UpdateCD calls in their
            // handlers use the same mapping.
            cbCheckAllCD[1] = checkBoxCheckAll;        //1
            cbCheckAllCD[2] = checkBoxCheckAllCD1;     //2
            cbCheckAllCD[3] = checkBoxCheckAllCD2;     //3
            cbCheckAllCD[4] = checkBoxCheckAllCD3;     //4
            cbCheckAllCD[5] = checkBoxCheckAllCD4;     //5

            //pouze v pásmu 1-5 nastavujeme indexy
            for (int i = 1; i < 6; i++) EnableCD(i, false);

            this.toolTip1.SetToolTip(checkBox1, "Zapnutí VN používaného v prvním frekvenčním pásmu. Zadej požadovanou frekvenci.");
            this.toolTip1.SetToolTip(checkBox2, "Zapnutí VN používaného v druhém frekvenčním pásmu. Zadej požadovanou frekvenci.");
            this.toolTip1.SetToolTip(checkBox3, "Zapnutí VN používaného v třetím frekvenčním pásmu. Zadej požadovanou frekvenci.");
            this.toolTip1.SetToolTip(checkBox4, "Zapnutí VN používaného ve čtvrtém frekvenčním pásmu. Zadej požadovanou frekvenci.");
            this.toolTip1.SetToolTip(checkBox5, "Zapnutí VN používaného v pátém frekvenčním pásmu. Zadej požadovanou frekvenci.");

            #endregion

            #region Frequencies

            ///registrujeme frekvence
            nudFrequency = new NumericUpDown[6] { null, numericUpDown1, numericUpDown2, numericUpDown3, numericUpDown4, numericUpDown5 };

            //inicializace ul-nastavovacich prvku
            for (int i = 1; i < 6; i++) SetFrequency(i, 50);

            // These spinner tooltips last only until UpdateCD runs for that row, which replaces
            // them with a text that names the row's range.
            this.toolTip1.SetToolTip(numericUpDown1, "Nastavení frekvence kanálu nebo sondy.");
            this.toolTip1.SetToolTip(numericUpDown2, "Nastavení frekvence kanálu nebo sondy.");
            this.toolTip1.SetToolTip(numericUpDown3, "Nastavení frekvence kanálu nebo sondy.");
            this.toolTip1.SetToolTip(numericUpDown4, "Nastavení frekvence kanálu nebo sondy.");
            this.toolTip1.SetToolTip(numericUpDown5, "Nastavení frekvence kanálu nebo sondy.");

            #endregion

            #region LineOrSonde

            //registrujeme spinbox LINE or SONDE
            //pole radiobuttonu Line-Sonde
            rbLine = new RadioButton[6] 
                {    
                    null, 
                    rbLine1, 
                    rbLine2, 
                    rbLine3, 
                    rbLine4, 
                    rbLine5};
            rbSonde = new RadioButton[6] { null, rbSonde1, rbSonde2, rbSonde3, rbSonde4, rbSonde5 };

            //inicializace pro Line 
            for (int i = 1; i < 6; i++) SetLineOrSonde(i, LineOrSonde.line);

            this.toolTip1.SetToolTip(rbLine1, "Používaná frekvence kanálu VN slouží pro detekci kabelových linek.");
            this.toolTip1.SetToolTip(rbLine2, "Používaná frekvence kanálu VN slouží pro detekci kabelových linek.");
            this.toolTip1.SetToolTip(rbLine3, "Používaná frekvence kanálu VN slouží pro detekci kabelových linek.");
            this.toolTip1.SetToolTip(rbLine4, "Používaná frekvence kanálu VN slouží pro detekci kabelových linek.");
            this.toolTip1.SetToolTip(rbLine5, "Používaná frekvence kanálu VN slouží pro detekci kabelových linek.");

            this.toolTip1.SetToolTip(rbSonde1, "Používaná frekvence kanálu VN slouží pro detekci sond VN-1.");
            this.toolTip1.SetToolTip(rbSonde2, "Používaná frekvence kanálu VN slouží pro detekci sond VN-1.");
            this.toolTip1.SetToolTip(rbSonde3, "Používaná frekvence kanálu VN slouží pro detekci sond VN-1.");
            this.toolTip1.SetToolTip(rbSonde4, "Používaná frekvence kanálu VN slouží pro detekci sond VN-1.");
            this.toolTip1.SetToolTip(rbSonde5, "Používaná frekvence kanálu VN slouží pro detekci sond VN-1.");

            #endregion
        }

        //interfacove funkce pro nastavení a čtení
        /// <summary>
        /// Enabled channel
        /// </summary>
        /// <param name="index">1-5</param>
        /// <param name="check">Channel value</param>
        public void Enable(int index, bool check)
        {
            // Indexes outside 1-5 are ignored without notice. Changing Checked raises the box's
            // CheckedChanged, so a call that really changes the state also fires
            // FrequencyDataChanged.
            if (index >= 1 && index <= 5) 
                cbFrequency[index].Checked = check;
        }

        /// <summary>
        /// Checks the CD box of a channel
        /// </summary>
        /// <param name="index">1-5</param>
        /// <param name="check">Channel value</param>
        public void EnableCD(int index, bool check)
        {
            // Setting Checked works even while the box is disabled. A change runs the matching
            // CheckAll handler, so UpdateCD applies the range switch, and in sonde mode it clears
            // the box again at once.
            if (index >= 1 && index <= 5)
                cbCheckAllCD[index].Checked = check;
        }
        
        /// <summary>
        /// Returns true if the channel is checked
        /// </summary>
        /// <param name="index">1-5</param>
        /// <returns>bool</returns>
        public bool IsEnabled(int index)
        {
            // Returns false for any index outside 1-5, the same as for an unchecked channel, so
            // callers cannot tell the two cases apart.
            if (index >= 1 && index <= 5) return cbFrequency[index].Checked;
            else return false;
        }

        /// <summary>
        /// Returns true if the CD box of a channel is checked
        /// </summary>
        /// <param name="index">1-5</param>
        /// <returns>bool</returns>
        public bool IsCheckedCD(int index)
        {
            if (index >= 1 && index <= 5) return cbCheckAllCD[index].Checked;
            else return false;
        }

        /// <summary>
        /// Sets the frequency of channel
        /// </summary>
        /// <param name="index">1-5</param>
        /// <param name="frequency">frequency(Hz)</param>
        /// <returns>bool</returns>
        public bool SetFrequency(int index, uint frequency)
        {
            // Together the two masks clear the top three bits, and the second mask alone already
            // covers the first. For example, 0x80000032 becomes 50 and passes the range check,
            // while values up to 0x1FFFFFFF are unchanged.
            frequency &= 0x3FFFFFFF;
            frequency &= 0x1FFFFFFF;

            // The range used is the spinner's current one: 50-1000 normally, 220-679 while the
            // row's CD mode is on. For example, SetFrequency(2, 100) in CD mode returns false and
            // keeps the old value. Assigning a new value runs the warning checks and raises
            // FrequencyDataChanged.
            if ((index >= 1) && (index <= 5))
                if ((frequency >= (uint)nudFrequency[index].Minimum) && (frequency <= (uint)nudFrequency[index].Maximum))
                {
                    //nastavim udgui
                    nudFrequency[index].Value = frequency;
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Returns the frequency of channel
        /// </summary>
        /// <param name="index">1-5</param>
        /// <returns>frequency</returns>
        public uint GetFrequency(int index)
        {
            // The 0 returned for a bad index lies below the minimum of either range, so callers
            // can treat it as a sign of invalid input.
            if (index >= 1 && index <= 5) return (uint)nudFrequency[index].Value;
            else return 0;
        }

        /// <summary>
        /// Sets the type of channel
        /// </summary>
        /// <param name="index">1-5</param>
        /// <param name="lineOrSondeParam">Line or Sonde</param>
        public void SetLineOrSonde(int index, LineOrSonde lineOrSondeParam)
        {
            if (index >= 1 && index <= 5)
            {
                // Each radio whose checked state changes fires its CheckedChanged handler and so
                // raises FrequencyDataChanged. The row's CD range is not re-evaluated here.
                if (lineOrSondeParam == LineOrSonde.line)
                {
                    rbLine[index].Checked = true;
                    rbSonde[index].Checked = false;
                }
                else
                {
                    rbLine[index].Checked = false;
                    rbSonde[index].Checked = true;
                }
            }
        }

        /// <summary>
        /// Returns the type of channel
        /// </summary>
        /// <param name="index">1-5</param>
        /// <returns>LineOrSonde</returns>
        public LineOrSonde GetLineOrSonde(int index)
        {
            if (index >= 1 && index <= 5)
            {
                // Anything that is not line counts as sonde, including the case where both radios
                // are unchecked.
                if (rbLine[index].Checked) return LineOrSonde.line;
                else return LineOrSonde.sonde;
            }

            //default
            return LineOrSonde.line;
        }

        /// <summary>
        /// Returns the type of channel
        /// </summary>
        /// <param name="index">1-5</param>
        /// <returns>bool</returns>
        public bool IsSonde(int index)
        { 
            // For an invalid index GetLineOrSonde yields line, so IsSonde returns false.
            return GetLineOrSonde(index) == LineOrSonde.sonde;
        }


        /// <summary>
        /// Updates the CD parameters of a channel
        /// </summary>
        /// <param name="i">1-5: channels</param>
        public void UpdateCD(int i)
        {
            // There is no index check here, so i must be 1-5: 0 hits the null slot and larger
            // values throw. If the row is in sonde mode, the next line clears the CD box, which
            // re-enters UpdateCD once through its CheckedChanged handler; the inner pass finds
            // nothing more to change.
            CheckBox cb = cbCheckAllCD[i];
            cb.Checked = cbCheckAllCD[i].Checked && rbLine[i].Checked;
            // The box stays enabled only in line mode, so a sonde row cannot reach the narrower
            // range from the UI.
            cbCheckAllCD[i].Enabled = rbLine[i].Checked;
            // For example, row 3 in line mode with its CD box ticked gets 220-679. Unticking it,
            // or switching to sonde mode, gives 50-1000 again. Narrowing clamps a value such as 50
            // up to 220, which raises the spinner's ValueChanged and with it the warning checks
            // and FrequencyDataChanged.
            if (rbLine[i].Checked && cbCheckAllCD[i].Checked)
            {
                nudFrequency[i].Maximum = 679;
                nudFrequency[i].Minimum = 220;       //220 Mhz
                this.toolTip1.SetToolTip(nudFrequency[i], String.Format("Zadej frekvenci kanálu {0} v rozsahu 220-679 MHz", i));
            }
            else
            {
                // Restoring leaves the current value where it is, since 220-679 already lies
                // inside 50-1000.
                nudFrequency[i].Minimum = 50;
                nudFrequency[i].Maximum = 1000;         //1000-Hz
                this.toolTip1.SetToolTip(nudFrequency[i], String.Format("Zadej frekvenci kanálu {0} v rozsahu 50-1000 Hz", i));
            }
        }

        /// <summary>
        /// The radio and channel-checkbox handlers only forward to FrequencyDataChanged, passing
        /// this control as sender, so subscribers must re-read the rows through the accessors. A
        /// radio fires on being unchecked as well, so one line/sonde switch raises the event twice.
        /// </summary>
        private void rbLine5_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void rbLine2_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void rbLine1_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        /// <summary>
        /// Error: 440Hz nelze naklatovat, testovací frekvence modulase
        /// </summary>
        /// <param name="nud">NumericUpDown</param>
        private void SpecialValue440(NumericUpDown nud)
        {
            // This fires only on exactly 440, and only the first time any row reaches that value.
            // Sleep pauses the UI thread for half a second before and after the dialog.
            if (!SpecialValueOn440)
            {
                if (nud.Value == 440)
                {
                    SpecialValueOn440 = true;
                    System.Threading.Thread.Sleep(500);

                    string message = "VÝSTRAHA !"  + Environment.NewLine + "Při frekvenci 440 Hz nemůže systém 512 TRAP detekovat linku a sondu" + Environment.NewLine +
                                                   "kvůli testovací kótě tomodulátoru tvůrce. Varianta Line je na této frekvenci " + Environment.NewLine +
                                                   "zapracována v systému. V případě potřeby detekce sondy nastav jinou frekvenci." + Environment.NewLine + Environment.NewLine  +
                                                   "Opravdu chceš zadat do spinboxu hodnotu 440 Hz ? ";

                    DialogResult dialogResult = MessageBox.Show(message, "Vystrzené Zariadenie TRAP 512", MessageBoxButtons.YesNo);
                    // Answering No resets the spinner to its current Minimum: 50, or 220 in CD
                    // mode. That re-enters the ValueChanged handler, which skips the 440 check
                    // because the flag is already set, and both the inner and outer handler calls
                    // raise FrequencyDataChanged. Answering Yes keeps 440.
                    if(dialogResult == DialogResult.No) nud.Value = nud.Minimum;
                          
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Special values frequencie pro combinovaný system 100%
        /// </summary>
        /// <param name="nud">frequency</param>
        private void SpecialValue698(NumericUpDown nud)
        {
            if (!bSpecialValue698)
            {
                // The band is inclusive: 692 and 704 trigger the message, while 691 and 705 do
                // not. The message is for information only and never changes the value.
                if (nud.Value >= 692 && nud.Value <= 704)
                {
                    bSpecialValue698 = true;
                    System.Threading.Thread.Sleep(500);
                    string message = "INFO !" + Environment.NewLine +
                                                "Při nastavené frekvenci v tomto pásu je varianta line absolutně nerezonanční " + Environment.NewLine +
                                                "vůči zapracovaným variantám do systému TRAP 512"  + Environment.NewLine +
                                               "a to 116 Hz, 581 Hz, 1392 Hz, 2198 Hz, 2283 Hz.";
                                            
                    MessageBox.Show(message, "Vystrzené Zariadenie TRAP 512", MessageBoxButtons.OK);
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Special values frequencie pro combinovaný system 50%
        /// </summary>
        /// <param name="nud">frequency</param>
        private void SpecialValue980(NumericUpDown nud)
        {
            if (!bSpecialValue980)
            {
                // The band is inclusive, 981-993: 985 triggers the message, while 980 and 994 do
                // not. As in SpecialValue698, the value is never changed.
                if (nud.Value >= 981 && nud.Value <= 993)
                {
                    bSpecialValue980 = true;
                    System.Threading.Thread.Sleep(500);
                    string message = "INFO !" + Environment.NewLine +
                                                "Při nastavené frekvenci v tomto pásu je varianta line absolutně nerezonanční " + Environment.NewLine +
                                                "vůči zapracovaným variantám do systému TRAP 512" + Environment.NewLine +
                                               "a to 116 Hz, 581 Hz, 1392 Hz, 1458 Hz, 2283 Hz.";

                    MessageBox.Show(message, "Vystrzené Zariadenie TRAP 512", MessageBoxButtons.OK);
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// The 440 check runs first, so if the user declines, the two band checks see the reset
        /// value rather than 440. The five spinner handlers differ only in which spinner they pass.
        /// </summary>
        private void numericUpDown5_ValueChanged(object sender, EventArgs e)
        {
            //error 440 Hz, modulation test frequency
            SpecialValue440(numericUpDown5);
            //special LineVN1 692 - 704
            SpecialValue698(numericUpDown5);
            //special LineVN1 981 - 993
            SpecialValue980(numericUpDown5);

            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void numericUpDown2_ValueChanged(object sender, EventArgs e)
        {
            //error 440 Hz, modulation test frequency
            SpecialValue440(numericUpDown2);
            //special LineVN1 692 - 704
            SpecialValue698(numericUpDown2);
            //special LineVN1 981 - 993
            SpecialValue980(numericUpDown2);

            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        } 

        private void numericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            //error 440 Hz, modulation test frequency
            SpecialValue440(numericUpDown1);
            //special LineVN1 692 - 704
            SpecialValue698(numericUpDown1);
            //special LineVN1 981 - 993
            SpecialValue980(numericUpDown1);

            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void numericUpDown3_ValueChanged(object sender, EventArgs e)
        {
            //error 440 Hz, modulation test frequency
            SpecialValue440(numericUpDown3);
            //special LineVN1 692 - 704
            SpecialValue698(numericUpDown3);
            //special LineVN1 981 - 993
            SpecialValue980(numericUpDown3);

            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void numericUpDown4_ValueChanged(object sender, EventArgs e)
        {
            //error 440 Hz, modulation test frequency
            SpecialValue440(numericUpDown4);

            //special LineVN1 692 - 704
            SpecialValue698(numericUpDown4);
            //special LineVN1 981 - 993
            SpecialValue980(numericUpDown4);

            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void rbSonde4_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void rbSonde1_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void rbLine4_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void rbLine3_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void rbSonde3_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void checkBox4_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        /// <summary>
        /// The designer wires this handler to checkBox2.
        /// </summary>
        private void checkBoxX_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void rbSonde2_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        private void rbSonde5_CheckedChanged(object sender, EventArgs e)
        {
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

        /// <summary>
        /// CheckBox CheckAll event
        /// </summary>
        private void checkBoxCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            // UpdateCD runs before the event is raised, so subscribers already see the adjusted
            // range and value.
            UpdateCD(1); 
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }
        /// <summary>
        /// The CD handler names are off by one from their rows: CD4 updates row 5, CD1 row 2, CD2
        /// row 3 and CD3 row 4.
        /// </summary>
        private void checkBoxCheckAllCD4_CheckedChanged(object sender, EventArgs e)
        {
            UpdateCD(5);
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }
        private void checkBoxCheckAllCD1_CheckedChanged(object sender, EventArgs e)
        {
            UpdateCD(2);
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }
        private void checkBoxCheckAllCD2_CheckedChanged(object sender, EventArgs e)
        {
            UpdateCD(3);
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }
        private void checkBoxCheckAllCD3_CheckedChanged(object sender, EventArgs e)
        {
            UpdateCD(4);
            if (FrequencyDataChanged != null) FrequencyDataChanged(this, e);
        }

    }
}
