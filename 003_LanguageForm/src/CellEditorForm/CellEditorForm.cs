/*
 * The caller fills CellText, shows the form modally and reads CellText back after OK. Both buttons
 * close the form through their DialogResult.
 */
using System;
using System.Windows.Forms;

namespace BrariVel.CellEditorForm
{
	///-------------------------------------------------------------------------
	/// public class CellEditorForm
	///
	/// Modal editor for the text of one cell: OK hands the text back through
	/// CellText, Cancel leaves the cell as it was
	///-------------------------------------------------------------------------
	public class CellEditorForm: System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox m_textBoxCell;
		private System.Windows.Forms.Button m_buttonOK;
		private System.Windows.Forms.Button m_buttonCancel;

		public CellEditorForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Reads and writes the text box directly. Since the box accepts Return, Enter types a line
		/// break into the text.
		/// </summary>
		public string CellText
		{
			get { return m_textBoxCell.Text; }
			set { m_textBoxCell.Text = value; }
		}

		private void InitializeComponent()
		{
			this.m_textBoxCell = new System.Windows.Forms.TextBox();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_textBoxCell
			// 
			this.m_textBoxCell.AcceptsReturn = true;
			this.m_textBoxCell.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
				| System.Windows.Forms.AnchorStyles.Left ) 
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.m_textBoxCell.Location = new System.Drawing.Point( 12, 12 );
			this.m_textBoxCell.Multiline = true;
			this.m_textBoxCell.Name = "m_textBoxCell";
			this.m_textBoxCell.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.m_textBoxCell.Size = new System.Drawing.Size( 416, 150 );
			this.m_textBoxCell.TabIndex = 0;
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOK.Location = new System.Drawing.Point( 272, 172 );
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size( 75, 23 );
			this.m_buttonOK.TabIndex = 1;
			this.m_buttonOK.Text = "OK";
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point( 353, 172 );
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size( 75, 23 );
			this.m_buttonCancel.TabIndex = 2;
			this.m_buttonCancel.Text = "Cancel";
			// 
			// CellEditorForm
			// 
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size( 440, 207 );
			this.Controls.Add( this.m_textBoxCell );
			this.Controls.Add( this.m_buttonOK );
			this.Controls.Add( this.m_buttonCancel );
			this.MinimizeBox = false;
			this.Name = "CellEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit cell";
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
