/*
 * Collects a service request (a subject line, a message, a delivery address and a list of fault
 * codes) and sends it as a message to an address fetched from the web service. On Load the form
 * reads the user from the registry, checks the user against the web service, fetches the recipient
 * address and the saved delivery address, fills in the user's details, and then replaces the
 * designer text with language-tag text. The send button builds the subject and body from the
 * controls and the grid, saves the delivery address for the next opening, and hands the message to
 * MessageWorker with MessageComplete as the result callback. The userdata and companyEmail fields
 * set in Load are read by the send handler, so sending relies on Load having run first. The add
 * and remove buttons edit the grid's single fault-code column, and Ctrl+F2 and Ctrl+F3 act on the
 * form's Tag.
 */
namespace ValtaVan.ServiceRequestForm
{
    using System;
    using CALVERENCommon.CommonData;
    using CALVERENCommon.Event;
    using CALVERENCommon.ExceptionLog;
    using CALVERENCommon.LanguageData;
    using CALVERENCommon.CALVERENRegistry;
    using CALVERENCommon.Utilities;
    using CALVERENCommon.WebServiceInterface;
    using ValtaVan.Properties;
    using ValtaVan.SystemMessageData;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Service Request Form.
    /// </summary>
    public class ServiceRequestForm : Form
    {
        /// <summary>
        /// Components of this control.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The Service Request Form function button.
        /// </summary>
        private Button bTopLevelFunction;

        /// <summary>
        /// The additional information RichTextBox component.
        /// </summary>
        private RichTextBox requestInformationRichTextBox;

        /// <summary>
        /// The message title RichTextBox component.
        /// </summary>
        private RichTextBox messageTitleRichTextBox;
        
        /// <summary>
        /// The form name label component.
        /// </summary>
        private Label ServiceRequestFormLabels;

        /// <summary>
        /// The User Name text label component.
        /// </summary>
        private Label UserNameLabel;

        /// <summary>
        /// The PCM number text label component.
        /// </summary>
        private Label PCMNumberLabel;

        /// <summary>
        /// The persons details text label component.
        /// </summary>
        private Label label3;

        /// <summary>
        /// The tablelayout panel of persons details.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel3;

        /// <summary>
        /// The delivery address heading label component.
        /// </summary>
        private Label label5;

        /// <summary>
        /// The persons details heading label component.
        /// </summary>
        private Label label11;

        /// <summary>
        /// The delivery address RichTextBox component.
        /// </summary>
        private RichTextBox deliveryAddressRichTextBox;

        /// <summary>
        /// The table layout panel for the order details table.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel4;

        /// <summary>
        /// The message heading label component.
        /// </summary>
        private Label label1;

        /// <summary>
        /// The fault codes heading label component.
        /// </summary>
        private Label label2;

        /// <summary>
        /// The add row function button.
        /// </summary>
        private Button bAddRow;

        /// <summary>
        /// The panel, within a table layout panel component.
        /// </summary>
        private Panel panel1;

        /// <summary>
        /// The remove row function button.
        /// </summary>
        private Button bRemoveRow;

        /// <summary>
        /// The data GridView component that contain the fault codes and descriptions.
        /// </summary>
        private DataGridView dataGridView1;

        /// <summary>
        /// The fault code column header within the DataGridView table.
        /// </summary>
        private DataGridViewTextBoxColumn FaultCodeColumn;
        
        /// <summary>
        /// A tooltip control.
        /// </summary>
        private ToolTip toolTip1;

        /// <summary>
        /// To hold the userdata.
        /// </summary>
        private User userdata;

        /// <summary>
        /// To hold the company email.
        /// </summary>
        private string companyEmail;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceRequestForm" /> class.
        /// </summary>
        public ServiceRequestForm()
        {
            // Only builds and lays out the controls; user details, addresses and translated text
            // are filled in later by the Load handler.
            this.InitializeComponent();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed parts are released only on an explicit dispose, not when finalizing.
            if (disposing)
            {
                // The container holds the tooltip, which was created with this.components as its
                // owner.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            // The base Form call disposes the child controls added in InitializeComponent.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialises the Service Request Form form components.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ServiceRequestForm));
            this.messageTitleRichTextBox = new RichTextBox();
            this.requestInformationRichTextBox = new RichTextBox();
            this.bTopLevelFunction = new Button();
            this.ServiceRequestFormLabels = new Label();
            this.UserNameLabel = new Label();
            this.PCMNumberLabel = new Label();
            this.label3 = new Label();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.label5 = new Label();
            this.label11 = new Label();
            this.deliveryAddressRichTextBox = new RichTextBox();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.label1 = new Label();
            this.dataGridView1 = new DataGridView();
            this.FaultCodeColumn = new DataGridViewTextBoxColumn();
            this.panel1 = new Panel();
            this.bRemoveRow = new Button();
            this.bAddRow = new Button();
            this.label2 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // messageTitleRichTextBox
            // 
            this.messageTitleRichTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.messageTitleRichTextBox.Font = new Font(StringTable.Get(10401), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.messageTitleRichTextBox.Location = new Point(4, 33);
            this.messageTitleRichTextBox.MaxLength = 5000;
            this.messageTitleRichTextBox.Name = StringTable.Get(130629);
            this.messageTitleRichTextBox.Size = new Size(327, 179);
            this.messageTitleRichTextBox.TabIndex = 3;
            this.messageTitleRichTextBox.Text = StringTable.Get(163511);
            // 
            // requestInformationRichTextBox
            // 
            this.requestInformationRichTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.requestInformationRichTextBox.Font = new Font(StringTable.Get(10401), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.requestInformationRichTextBox.Location = new Point(151, 44);
            this.requestInformationRichTextBox.Multiline = false;
            this.requestInformationRichTextBox.Name = StringTable.Get(119017);
            this.requestInformationRichTextBox.Size = new Size(921, 26);
            this.requestInformationRichTextBox.TabIndex = 2;
            this.requestInformationRichTextBox.Text = StringTable.Get(57439);
            // 
            // bTopLevelFunction
            // 
            this.bTopLevelFunction.BackColor = Color.Transparent;
            this.bTopLevelFunction.BackgroundImageLayout = ImageLayout.Center;
            this.bTopLevelFunction.ForeColor = Color.Black;
            this.bTopLevelFunction.Image = Properties.Resources.Send;
            this.bTopLevelFunction.Location = new Point(12, 12);
            this.bTopLevelFunction.Name = StringTable.Get(119085);
            this.bTopLevelFunction.Size = new Size(51, 58);
            this.bTopLevelFunction.TabIndex = 1;
            this.bTopLevelFunction.Text = StringTable.Get(51334);
            this.bTopLevelFunction.TextImageRelation = TextImageRelation.ImageAboveText;
            this.bTopLevelFunction.UseVisualStyleBackColor = false;
            this.bTopLevelFunction.Click += new EventHandler(this.BTopLevelFunctionClick);
            // 
            // ServiceRequestFormLabels
            // 
            this.ServiceRequestFormLabels.AutoSize = true;
            this.ServiceRequestFormLabels.Font = new Font(StringTable.Get(10401), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.ServiceRequestFormLabels.ForeColor = Color.White;
            this.ServiceRequestFormLabels.Location = new Point(83, 47);
            this.ServiceRequestFormLabels.Name = StringTable.Get(78466);
            this.ServiceRequestFormLabels.Size = new Size(48, 15);
            this.ServiceRequestFormLabels.TabIndex = 0;
            this.ServiceRequestFormLabels.Text = StringTable.Get(61673);
            // 
            // UserNameLabel
            // 
            this.UserNameLabel.AutoSize = true;
            this.UserNameLabel.Font = new Font(StringTable.Get(10401), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.UserNameLabel.ForeColor = Color.White;
            this.UserNameLabel.Location = new Point(83, 15);
            this.UserNameLabel.Name = StringTable.Get(78306);
            this.UserNameLabel.Size = new Size(21, 15);
            this.UserNameLabel.TabIndex = 0;
            this.UserNameLabel.Text = StringTable.Get(118133);
            // 
            // PCMNumberLabel
            // 
            this.PCMNumberLabel.AutoSize = true;
            this.PCMNumberLabel.Font = new Font(StringTable.Get(10401), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.PCMNumberLabel.ForeColor = Color.White;
            this.PCMNumberLabel.Location = new Point(148, 15);
            this.PCMNumberLabel.Name = StringTable.Get(11308);
            this.PCMNumberLabel.Size = new Size(124, 15);
            this.PCMNumberLabel.TabIndex = 0;
            this.PCMNumberLabel.Text = StringTable.Get(163604);
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Font = new Font(StringTable.Get(10401), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = Color.White;
            this.label3.Location = new Point(4, 30);
            this.label3.Name = StringTable.Get(163643);
            this.label3.Size = new Size(327, 135);
            this.label3.TabIndex = 0;
            this.label3.Text = StringTable.Get(163700);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel3.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.label5, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label11, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.deliveryAddressRichTextBox, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel3.Location = new Point(13, 76);
            this.tableLayoutPanel3.Name = StringTable.Get(11652);
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 143F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Size = new Size(670, 170);
            this.tableLayoutPanel3.TabIndex = 13;
            // 
            // label5
            // 
            this.label5.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label5.AutoSize = true;
            this.label5.Font = new Font(StringTable.Get(10401), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = Color.White;
            this.label5.Location = new Point(338, 7);
            this.label5.Name = StringTable.Get(164036);
            this.label5.Size = new Size(328, 15);
            this.label5.TabIndex = 2;
            this.label5.Text = StringTable.Get(164079);
            // 
            // label11
            // 
            this.label11.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label11.AutoSize = true;
            this.label11.Font = new Font(StringTable.Get(10401), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = Color.White;
            this.label11.Location = new Point(4, 7);
            this.label11.Name = StringTable.Get(164138);
            this.label11.Size = new Size(327, 15);
            this.label11.TabIndex = 1;
            this.label11.Text = StringTable.Get(164183);
            // 
            // deliveryAddressRichTextBox
            // 
            this.deliveryAddressRichTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.deliveryAddressRichTextBox.Font = new Font(StringTable.Get(10401), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.deliveryAddressRichTextBox.Location = new Point(338, 33);
            this.deliveryAddressRichTextBox.MaxLength = 500;
            this.deliveryAddressRichTextBox.Name = StringTable.Get(164224);
            this.deliveryAddressRichTextBox.Size = new Size(328, 133);
            this.deliveryAddressRichTextBox.TabIndex = 3;
            this.deliveryAddressRichTextBox.Text = StringTable.Get(164291);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel4.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.messageTitleRichTextBox, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.dataGridView1, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel4.Location = new Point(13, 251);
            this.tableLayoutPanel4.Name = StringTable.Get(164565);
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new Size(670, 216);
            this.tableLayoutPanel4.TabIndex = 14;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(4, 8);
            this.label1.Name = StringTable.Get(164602);
            this.label1.Size = new Size(50, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = StringTable.Get(76014);
            // 
            // dataGridView1
            // 
            dataGridViewCellStyle1.BackColor = Color.White;
            dataGridViewCellStyle1.Font = new Font(StringTable.Get(10401), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = Color.Black;
            this.dataGridView1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.BackgroundColor = SystemColors.Window;
            this.dataGridView1.BorderStyle = BorderStyle.None;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.White;
            dataGridViewCellStyle2.Font = new Font(StringTable.Get(10401), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] 
            {
                this.FaultCodeColumn  
            });
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = Color.White;
            dataGridViewCellStyle3.Font = new Font(StringTable.Get(10401), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = Color.White;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = Color.Black;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.Location = new Point(338, 33);
            this.dataGridView1.Name = StringTable.Get(164643);
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = Color.White;
            dataGridViewCellStyle4.Font = new Font(StringTable.Get(10401), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = Color.Black;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView1.RowTemplate.DefaultCellStyle.BackColor = Color.White;
            this.dataGridView1.RowTemplate.DefaultCellStyle.Font = new Font(StringTable.Get(10401), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.dataGridView1.RowTemplate.DefaultCellStyle.ForeColor = Color.Black;
            this.dataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            this.dataGridView1.RowTemplate.DefaultCellStyle.SelectionForeColor = Color.Black;
            this.dataGridView1.Size = new Size(328, 179);
            this.dataGridView1.TabIndex = 16;
            // 
            // FaultCodeColumn
            // 
            this.FaultCodeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.FaultCodeColumn.HeaderText = StringTable.Get(164692);
            this.FaultCodeColumn.MaxInputLength = 20;
            this.FaultCodeColumn.Name = StringTable.Get(75386);
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.Controls.Add(this.bRemoveRow);
            this.panel1.Controls.Add(this.bAddRow);
            this.panel1.Controls.Add(this.label2);
            this.panel1.ForeColor = Color.Black;
            this.panel1.Location = new Point(338, 4);
            this.panel1.Name = StringTable.Get(164725);
            this.panel1.Size = new Size(328, 22);
            this.panel1.TabIndex = 15;
            // 
            // bRemoveRow
            // 
            this.bRemoveRow.Anchor = AnchorStyles.Right;
            this.bRemoveRow.ForeColor = Color.Black;
            this.bRemoveRow.Location = new Point(229, -1);
            this.bRemoveRow.Name = StringTable.Get(164770);
            this.bRemoveRow.Size = new Size(100, 23);
            this.bRemoveRow.TabIndex = 6;
            this.bRemoveRow.Text = StringTable.Get(164805);
            this.bRemoveRow.UseVisualStyleBackColor = true;
            this.bRemoveRow.Click += new EventHandler(this.BRemoveRowClick);

            // 
            // bAddRow
            // 
            this.bAddRow.Anchor = AnchorStyles.Right;
            this.bAddRow.ForeColor = Color.Black;
            this.bAddRow.Location = new Point(120, -1);
            this.bAddRow.Name = StringTable.Get(164812);
            this.bAddRow.Size = new Size(100, 23);
            this.bAddRow.TabIndex = 1;
            this.bAddRow.Text = StringTable.Get(164841);
            this.bAddRow.UseVisualStyleBackColor = true;
            this.bAddRow.Click += new EventHandler(this.BAddRowClick);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(3, 4);
            this.label2.Name = StringTable.Get(164848);
            this.label2.Size = new Size(31, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = StringTable.Get(164883);
            // 
            // ServiceRequestForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(152, 180, 194);
            ClientSize = new Size(695, 479);
            this.Controls.Add(this.PCMNumberLabel);
            this.Controls.Add(this.ServiceRequestFormLabels);
            this.Controls.Add(this.UserNameLabel);
            this.Controls.Add(this.tableLayoutPanel4);
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.bTopLevelFunction);
            this.Controls.Add(this.requestInformationRichTextBox);
            this.ForeColor = Color.White;
            Icon = (Icon)resources.GetObject(StringTable.Get(12296));
            KeyPreview = true;
            this.MinimumSize = new Size(711, 517);
            this.Name = StringTable.Get(164894);
            StartPosition = FormStartPosition.CenterParent;
            this.Tag = StringTable.Get(164931);
            this.Text = StringTable.Get(164990);
            this.Load += new EventHandler(this.ServiceRequestForm_Load);
            this.KeyDown += new KeyEventHandler(this.ServiceRequestForm_KeyDown);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Top level function click method.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event.</param>
        private void BTopLevelFunctionClick(object sender, EventArgs e)
        {
            // Any exception below is logged in the catch, and the form still closes afterwards.
            try
            {
                // In either restricted case the handler returns at once, and because the return
                // skips the Close call at the end, the form stays open with its contents unsent.
                if ((Global.Session.Mode == Global.SessionMode.Restricted) || (Global.Session.Status == Global.SessionStatus.Restricted))
                {
                    return;
                }

                // The fault-code section starts with a language-tag heading followed by a line
                // break; each code is appended beneath it.
                string message = LanguageData.Instance.GetTagFromName(StringTable.Get(165043), StringTable.Get(20906)) + Environment.NewLine;

                // The loop stops one short of RowCount because the grid's last row is its empty
                // new-row entry line. For example, with two codes typed in, RowCount is 3, so only
                // rows 0 and 1 are read.
                int row = 0;
                while (row < this.dataGridView1.RowCount - 1)
                {
                    // A cell that was never filled has a null Value, so ToString throws and the
                    // catch skips that row without ending the loop.
                    try
                    {
                        // format fault codes, if any
                        message += this.dataGridView1.Rows[row].Cells[StringTable.Get(75386)].Value.ToString() + Environment.NewLine;
                    }
                    catch
                    {
                        // ignore empty cells
                    }

                    // The index advances even when a cell was skipped, so one empty row cannot
                    // stall the loop.
                    row++;
                }

                // The address is written to the registry before sending, which lets the next Load
                // read it back through GetDeliveryAddress. It is saved even if the send later
                // fails.
                string deliveryAddressText = this.deliveryAddressRichTextBox.Text;

                // store the delivery address
                CALVERENRegistry.Instance.SetDeliveryAddress(deliveryAddressText);

                // email the service request form
                string subject = this.requestInformationRichTextBox.Text;
                // The body is built in this order: the details heading and the user details, a
                // blank line, the address heading and the address, a blank line, the message text,
                // and then the fault-code list. The subject is taken from the single-line box.
                string body = this.label11.Text + Environment.NewLine + this.label3.Text + Environment.NewLine + Environment.NewLine + this.label5.Text + Environment.NewLine + this.deliveryAddressRichTextBox.Text + Environment.NewLine + Environment.NewLine + this.messageTitleRichTextBox.Text + Environment.NewLine + message; 
                // The only recipient is the companyEmail value fetched in Load. MessageComplete is
                // passed in as the callback that reports whether the send succeeded.
                MessageWorker.Send(
                this.userdata.RealName,
                this.userdata.UserName,
                 new string[] { this.companyEmail },
                 subject,
                body,
                 this.MessageComplete);

                // A log record is sent only when the session mode equals zero.
                if (Global.Session.Mode == 0)
                {
                    // log record
                    string logMessage = string.Format(StringTable.Get(165156), this.userdata.UserName, subject, body);
                    // The log line is built from a format string filled with the user name, the
                    // subject and the full body.
                    LogWorker.Send(logMessage);
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the exception log, not shown to the user, and execution
                // falls through to closing the form.
                ExceptionLog.Instance.Write(StringTable.Get(165219), ex);
            }

            // The form closes right after handing the message over, so the success or failure
            // notice from MessageComplete appears in the system message area, not on this form.
            this.Close();
        }

        /// <summary>
        /// Message completed event handler.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event.</param>
        private void MessageComplete(object sender, MessageEventArgs e)
        {
            // Exceptions thrown while reporting the result are logged, so they do not leave this
            // handler.
            try
            {
                // The success flag decides whether the notice is posted as Information or as
                // Error.
                if (e.mbSuccess)
                {
                    // The text comes from language data; it is written out and then followed by a
                    // divider of the same message type.
                    string information = LanguageData.Instance.GetTagFromName(StringTable.Get(165292), StringTable.Get(19789));

                    SytemMessageData.Instance.Text(information, SytemMessageData.Message.Information);         
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Information);
                }
                else
                {
                    // On failure, an error notice and an error divider are posted in the same way.
                    string warning = LanguageData.Instance.GetTagFromName(StringTable.Get(165399), StringTable.Get(19933));
                    SytemMessageData.Instance.Text(warning, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }
            }
            catch (Exception ex)
            {
                // Logged under its own table entry, which keeps this handler's errors apart from
                // the send handler's.
                ExceptionLog.Instance.Write(StringTable.Get(165498), ex);
            }
        }

        /// <summary>
        /// Method to show controls on page load
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event</param>
        private void ServiceRequestForm_Load(object sender, EventArgs e)       
        {
            // Any exception is logged, and the form stays on screen with whatever was filled in
            // before it occurred.
            try
            {
                // get the user details
                this.userdata = new User(); 

                // The user name and password passed to the web service below come from this
                // registry read.
                this.userdata.ReadFromRegistry();

                // These two values are passed by ref and filled in by UserExists. serviceOnline
                // later decides whether the user details are shown, and message carries any error
                // text.
                bool serviceOnline = false;
                string message = string.Empty;

                // A result of -1 is treated as the web service being unreachable.
                long ErrorYn = WebServiceInterface.Instance.UserExists(
                    this.userdata.UserName,
                    this.userdata.Password,
                    ref serviceOnline,
                    ref message,
                    false);

                // if webservice cannot be accessed
                if (ErrorYn == -1)
                {
                    // On -1 the error text is posted and Load ends here, so companyEmail, the
                    // delivery address and the language text are all skipped.
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                    return;
                }

                // fetch user data
                if (this.userdata.GetUserRecord() == false)
                {
                    // If the user record cannot be fetched, the current message text is posted as
                    // an error, but loading carries on.
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                }

                // get the users PCM
                this.companyEmail = string.Empty;

                // The recipient address is fetched by ref into companyEmail, which the send
                // handler later uses as the only recipient.
                ErrorYn = WebServiceInterface.Instance.GetSystemRecord(StringTable.Get(165579), ref this.companyEmail, ref message);

                // On -1 Load ends here, leaving the address box, the labels and the language text
                // at their designer values.
                if (ErrorYn == -1)
                {
                    SytemMessageData.Instance.Text(message, SytemMessageData.Message.Error);
                    SytemMessageData.Instance.Divider(SytemMessageData.Message.Error);
                    return;
                }

                // get the delivery address
                string deliveryAddressText = string.Empty;
                // The address saved by the last send is read back by ref and shown, so the user
                // can reuse it.
                CALVERENRegistry.Instance.GetDeliveryAddress(ref deliveryAddressText);
                this.deliveryAddressRichTextBox.Text = deliveryAddressText;

                // The fetched recipient address is shown in this label.
                this.PCMNumberLabel.Text = this.companyEmail;

                // The user details are filled in only when UserExists reported the service as
                // online; otherwise label3 keeps its designer text, and that text is what goes
                // into the sent body.
                if (serviceOnline)
                {
                    // fill in user name and address
                    this.label3.Text =
                        this.userdata.UserName + Environment.NewLine +
                        this.userdata.RealName + Environment.NewLine +
                        this.userdata.Company + Environment.NewLine +
                        this.userdata.AddressLine1 + Environment.NewLine +
                        this.userdata.AddressLine2 + Environment.NewLine +
                        this.userdata.County + Environment.NewLine +
                        this.userdata.Country + Environment.NewLine +
                        this.userdata.PostCode;
                }

                // default table text colour
                this.dataGridView1.DefaultCellStyle.ForeColor = Color.Black;

                // Called directly so the translated text replaces the designer text once the data
                // is loaded. It runs after the address and label3 are set, and it does not touch
                // either of them.
                this.ServiceRequestForm_LanguageChanged(this, new EventArgs());
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(StringTable.Get(165604), ex);
            }
        }

        /// <summary> 
        /// Event handler for changing the language.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">the event.</param>
        private void ServiceRequestForm_LanguageChanged(object sender, EventArgs e)
        {
            // Every failure while updating the text is logged as one error, and the remaining
            // assignments after the failing one are skipped.
            try
            {
                // all screen text should show through get tag from file call
                this.Text = LanguageData.Instance.GetTagFromName(StringTable.Get(165689), StringTable.Get(164990));
                // Each text is looked up with a pair of table keys. The second key is the same
                // entry the designer used for that control's initial text. Both rich text boxes
                // are overwritten here, so anything typed before this runs is replaced.
                this.messageTitleRichTextBox.Text = LanguageData.Instance.GetTagFromName(StringTable.Get(165758), StringTable.Get(163511));
                this.requestInformationRichTextBox.Text = LanguageData.Instance.GetTagFromName(StringTable.Get(165865), StringTable.Get(57439));
                this.bTopLevelFunction.Text = LanguageData.Instance.GetTagFromName(StringTable.Get(165972), StringTable.Get(51334));
                this.ServiceRequestFormLabels.Text = LanguageData.Instance.GetTagFromName(StringTable.Get(166063), StringTable.Get(61673));
                this.UserNameLabel.Text = LanguageData.Instance.GetTagFromName(StringTable.Get(166158), StringTable.Get(118133));
                this.label5.Text = LanguageData.Instance.GetTagFromName(StringTable.Get(166243), StringTable.Get(164079));
                this.label11.Text = LanguageData.Instance.GetTagFromName(StringTable.Get(166354), StringTable.Get(164183));
                this.label1.Text = LanguageData.Instance.GetTagFromName(StringTable.Get(166467), StringTable.Get(76014));
                this.bRemoveRow.Text = LanguageData.Instance.GetTagFromName(StringTable.Get(166576), StringTable.Get(164805));
                this.bAddRow.Text = LanguageData.Instance.GetTagFromName(StringTable.Get(166679), StringTable.Get(164841));
                this.label2.Text = LanguageData.Instance.GetTagFromName(StringTable.Get(166776), StringTable.Get(164883));
                this.FaultCodeColumn.HeaderText = LanguageData.Instance.GetTagFromName(StringTable.Get(166879), StringTable.Get(164692));

                // Tool tips
                string tip1 = LanguageData.Instance.GetTagFromName(StringTable.Get(166986), StringTable.Get(167097));
                // Tooltips are set on the two grid buttons, the send button and the three text
                // boxes.
                this.toolTip1.SetToolTip(this.bAddRow, tip1);
                string tip2 = LanguageData.Instance.GetTagFromName(StringTable.Get(167148), StringTable.Get(167265));
                this.toolTip1.SetToolTip(this.bRemoveRow, tip2);
                string tip3 = LanguageData.Instance.GetTagFromName(StringTable.Get(167344), StringTable.Get(131900));
                this.toolTip1.SetToolTip(this.bTopLevelFunction, tip3);
                string tip4 = LanguageData.Instance.GetTagFromName(StringTable.Get(167449), StringTable.Get(131586));
                this.toolTip1.SetToolTip(this.requestInformationRichTextBox, tip4);
                string tip5 = LanguageData.Instance.GetTagFromName(StringTable.Get(167570), StringTable.Get(167720));
                this.toolTip1.SetToolTip(this.deliveryAddressRichTextBox, tip5);
                string tip6 = LanguageData.Instance.GetTagFromName(StringTable.Get(167779), StringTable.Get(131746));
                this.toolTip1.SetToolTip(this.messageTitleRichTextBox, tip6);
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(StringTable.Get(167900), ex);
            }
        }

        /// <summary>
        /// Add row click method.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event.</param>
        private void BAddRowClick(object sender, EventArgs e)
        {
            // Adding a row inserts an empty row ahead of the grid's new-row entry line. The send
            // loop later skips that row if it is left blank.
            try
            {
                this.dataGridView1.Rows.Add();
            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(StringTable.Get(167963), ex);
            }
        }

        /// <summary>
        /// Remove row click method.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event.</param>
        private void BRemoveRowClick(object sender, EventArgs e)
        {
            try
            {  
                // Removal is based on the grid's current row, which is null when the grid has no
                // current cell.
                DataGridViewRow selectedrow = new DataGridViewRow();

                selectedrow = this.dataGridView1.CurrentRow;

                // The new-row entry line is excluded because the grid does not allow it to be
                // removed. The index bounds check keeps the removal within the current row
                // collection.
                if ((selectedrow != null) && !selectedrow.IsNewRow && (selectedrow.Index >= 0) && (selectedrow.Index < this.dataGridView1.Rows.Count))
                {
                    this.dataGridView1.Rows.Remove(selectedrow);
                }
                else
                {
                    // When no removable row is selected, the user gets an information notice and
                    // the grid is left unchanged.
                    string information = LanguageData.Instance.GetTagFromName(StringTable.Get(168042), StringTable.Get(168137));
                    SytemMessageData.Instance.Text(information, SytemMessageData.Message.Information);
                }

            }
            catch (Exception ex)
            {
                ExceptionLog.Instance.Write(StringTable.Get(168170), ex);
            }
        }

        /// <summary>
        /// Service Request Form key down event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event.</param>
        private void ServiceRequestForm_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // KeyPreview is set in InitializeComponent, so these shortcuts reach the form even
                // while a text box or the grid has focus.
                if (e.Control)
                {
                    // Ctrl+F2 opens help using the form's Tag as its key, and marks the key as
                    // handled.
                    if (e.KeyCode == Keys.F2)
                    {
                        Utilities.LaunchHelp(this.Tag.ToString());

                        e.Handled = true;
                    }

                    // Ctrl+F3 shows the Tag value itself in an information box. Both checks are
                    // separate ifs, but a key event carries one key code, so at most one of them
                    // runs.
                    if (e.KeyCode == Keys.F3)
                    {
                        MessageBox.Show(this.Tag.ToString(), StringTable.Get(20209), MessageBoxButtons.OK, MessageBoxIcon.Information);

                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from the help launch or the message box are logged instead of being
                // raised to the caller.
                ExceptionLog.Instance.Write(StringTable.Get(168255), ex);
            }
        }
    }
}
