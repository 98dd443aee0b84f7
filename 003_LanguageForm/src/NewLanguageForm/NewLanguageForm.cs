/*
 * Asks for a language name and adds it through the shared language data. Only when that succeeds
 * does it set an OK result and raise the handlers given through SetCreateDataTableThreadEvent, so
 * the editor rebuilds its table. Empty input and names the data refuses leave the form open;
 * Cancel or Escape closes it with no change.
 */
using System;
using System.Windows.Forms;

namespace BrariVel.NewLanguageForm
{
	///-------------------------------------------------------------------------
	/// public class NewLanguageForm
	///
	/// Modal form that adds a language column to the translation table and
	/// has the editor reload its grid through the handler it was given
	///-------------------------------------------------------------------------
	public class NewLanguageForm: System.Windows.Forms.Form
	{
		private BrariVel.LanguageEvent.CreateDataTableEventHandler m_CreateDataTableEvent;

		private System.Windows.Forms.Label m_labelLanguage;
		private System.Windows.Forms.TextBox m_textBoxLanguage;
		private System.Windows.Forms.Button m_buttonOK;
		private System.Windows.Forms.Button m_buttonCancel;

		public NewLanguageForm()
		{
			InitializeComponent();
		}

		public void SetCreateDataTableThreadEvent( BrariVel.LanguageEvent.CreateDataTableEventHandler createDataTableEvent )
		{
			m_CreateDataTableEvent += createDataTableEvent;
		}

		///---------------------------------------------------------------------
		/// private void OnOKClick( object sender, EventArgs e )
		///
		/// Adds the language named; a name already in the table is refused and
		/// the form stays open
		///---------------------------------------------------------------------
		private void OnOKClick( object sender, EventArgs e )
		{
			try
			{
				// Surrounding spaces are dropped, so " German " is added as "German", and input of
				// spaces only counts as empty.
				string szLanguage = m_textBoxLanguage.Text.Trim();
				// Nothing typed: return without a message and keep the form open.
				if( szLanguage.Length == 0 )
					return;

				if( ! CALVERENCommon.LanguageData.LanguageData.Instance.AddLanguage( szLanguage ) )
				{
					// The warning text comes from the language data by tag, with the English text
					// as the fallback.
					MessageBox.Show( CALVERENCommon.LanguageData.LanguageData.Instance.GetTagFromName( "LanguageExists", "This language is there already" ),
						Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				// The OK button has no DialogResult of its own, so this assignment is what closes
				// the modal form. The form closes only after this handler returns, so the reload
				// below runs while the form is still shown.
				DialogResult = DialogResult.OK;

				// The editor reloads its grid, which now has the new column.
				if( m_CreateDataTableEvent != null )
					m_CreateDataTableEvent( this, EventArgs.Empty );
			}
			catch( Exception ex )
			{
				CALVERENCommon.ExceptionLog.ExceptionLog.Instance.Write( "NewLanguageForm::OnOKClick", ex );
			}
		}

		private void InitializeComponent()
		{
			this.m_labelLanguage = new System.Windows.Forms.Label();
			this.m_textBoxLanguage = new System.Windows.Forms.TextBox();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_labelLanguage
			// 
			this.m_labelLanguage.AutoSize = true;
			this.m_labelLanguage.Location = new System.Drawing.Point( 12, 15 );
			this.m_labelLanguage.Name = "m_labelLanguage";
			this.m_labelLanguage.Text = "New language:";
			// 
			// m_textBoxLanguage
			// 
			this.m_textBoxLanguage.Location = new System.Drawing.Point( 108, 12 );
			this.m_textBoxLanguage.Name = "m_textBoxLanguage";
			this.m_textBoxLanguage.Size = new System.Drawing.Size( 180, 20 );
			this.m_textBoxLanguage.TabIndex = 0;
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Location = new System.Drawing.Point( 132, 44 );
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size( 75, 23 );
			this.m_buttonOK.TabIndex = 1;
			this.m_buttonOK.Text = "OK";
			this.m_buttonOK.Click += new System.EventHandler( this.OnOKClick );
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point( 213, 44 );
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size( 75, 23 );
			this.m_buttonCancel.TabIndex = 2;
			this.m_buttonCancel.Text = "Cancel";
			// 
			// NewLanguageForm
			// 
			this.AcceptButton = this.m_buttonOK;
			this.CancelButton = this.m_buttonCancel;
			this.ClientSize = new System.Drawing.Size( 300, 79 );
			this.Controls.Add( this.m_labelLanguage );
			this.Controls.Add( this.m_textBoxLanguage );
			this.Controls.Add( this.m_buttonOK );
			this.Controls.Add( this.m_buttonCancel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewLanguageForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New language";
			this.ResumeLayout( false );
			this.PerformLayout();
		}
	}
}
