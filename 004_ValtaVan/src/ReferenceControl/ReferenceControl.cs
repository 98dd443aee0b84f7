/*
 * A WinForms user control that pairs a single-line rich text box, limited to 50 characters, with a
 * confirm button. The Text setter stores a trimmed baseline and shows it, and SetReferenceEvent
 * registers the handler and arms the control. Pressing Enter or the button compares the trimmed
 * box text with that baseline and raises the event only when they differ. Whenever the control
 * becomes visible, focus and the caret move to the end of the box. Exceptions in the event-side
 * methods are written to ExceptionLog instead of propagating.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using CALVERENCommon.ExceptionLog;
using ValtaVan.Event;
using CALVERENCommon.Constants;
using System.Drawing;


namespace ValtaVan.ReferenceControl
{
    /// <summary>
    /// 説明：参考のコントロールである。
    /// </summary>
    public class ReferenceControl : UserControl
    {
        //コントロールに入る元のデータ
        string strEnterText = string.Empty;

        //イベントが設定されたかのフラグ
        private bool flag = false;

        /// <summary>
        /// 必要なデザイナ変数
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RichTextBox rtbText;
        private System.Windows.Forms.Button btnConfirm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReferenceControl()
        {
            InitializeComponent();
        }

        #region イベント
        /// <summary>
        /// 制御交換イベントの代理
        /// </summary>
        private event ReferenceEventHandler Changed;

        /// <summary>
        /// 制御交換反応
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag is set only by SetReferenceEvent, so before any handler is registered a
                // confirm does nothing.
                if (flag)
                {
                    string strEnteredTemp = rtbText.Text.Trim();
                    // The comparison is case-sensitive. For example, with a baseline of "abc", a
                    // box holding " abc " trims to "abc" and raises nothing, while "Abc" raises
                    // the event. The event carries the untrimmed box text, not the trimmed copy
                    // used here.
                    if (string.Compare(strEnteredTemp, strEnterText, false) != 0)
                    {
                        //イベントを実行
                        Changed(this, new ReferenceEventArgs(rtbText.Text));
                    }
                }
            }
            
            catch (Exception ex)
            {
                //ログを出力
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ReflectedType.FullName + " " + MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region グロバル関数
        /// <summary>
        /// グロバル関数　追加した制御交換事件
        /// </summary>
        /// <param name="referenceEvent"></param>
        public void SetReferenceEvent(ReferenceEventHandler referenceEvent)
        {
            try
            {
                //フラッグを設定
                flag = true;
                // Each call adds another subscription, so registering the same handler twice makes
                // it run twice per confirm.
                Changed += new ReferenceEventHandler(referenceEvent);
            }

            catch (Exception ex)
            {
                //ログを出力
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ReflectedType.FullName + " " + MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Enterキーが押された時、確定ボタンをクリックする。
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                // Enter is routed through the button, so it follows the same comparison path as a
                // mouse click.
                this.btnConfirm.PerformClick();
            }

            // The key is still passed to the base class after the click, so normal dialog-key
            // handling continues.
            return base.ProcessDialogKey(keyData);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// コントロールのテキスト
        /// </summary>
        public override string Text
        {
            get
            {
                return this.rtbText.Text;
            }

            set
            {
                // The baseline is stored trimmed, which makes the confirm check compare two
                // trimmed strings.
                strEnterText = value.Trim();
                rtbText.Text = strEnterText;

                //使用者の入力は画面から見えるようにする
                this.rtbText.SelectionStart = this.rtbText.TextLength;
                // Moving the caret to the end and scrolling keeps the tail of long text visible in
                // the single-line box.
                this.rtbText.ScrollToCaret();
            }
        }
        /// <summary>
        /// Visibleプロパティが変わる時に発生されるイベント。
        /// アクティブになる場合、フォーカスをインプットにセットします。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cRefControl_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.Visible)
                {
                    // Focus is set only when the control turns visible, not when it is hidden.
                    this.SetFocus();
                }
            }
            catch (Exception ex)
            {
                //ログを出力
                ExceptionLog.Instance.Write(MethodInfo.GetCurrentMethod().ReflectedType.FullName + " " + MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        /// <summary>
        /// インプットボックスをフォーカスにセットします。
        /// </summary>
        public void SetFocus()
        {
            // Setting ActiveControl makes the text box the control's focused child even if Focus
            // alone does not take effect.
            this.ActiveControl = this.rtbText;
            rtbText.Focus();
            // Selecting zero characters at the end places the caret after the text without
            // highlighting anything.
            this.rtbText.Select(this.rtbText.Text.Length, 0);
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // The components container is disposed only on an explicit dispose, not during
                    // finalization.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッド
        /// </summary>
        private void InitializeComponent()
        {
            this.rtbText = new System.Windows.Forms.RichTextBox();
            this.btnConfirm = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rtbText
            // 
            this.rtbText.Location = new System.Drawing.Point(4, 3);
            this.rtbText.Margin = new System.Windows.Forms.Padding(1);
            this.rtbText.MaxLength = 50;
            this.rtbText.Multiline = false;
            this.rtbText.Name = "rtbText";
            this.rtbText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtbText.Size = new System.Drawing.Size(286, 25);
            this.rtbText.TabIndex = 0;
            this.rtbText.Text = "";
            // 
            // btnConfirm
            // 
            this.btnConfirm.FlatAppearance.BorderSize = 0;
            this.btnConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfirm.Image = Properties.Resources.Apply;
            this.btnConfirm.Location = new System.Drawing.Point(294, 1);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(25, 25);
            this.btnConfirm.TabIndex = 1;
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // ReferenceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.rtbText);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ReferenceControl";
            this.Size = new System.Drawing.Size(324, 31);
            this.VisibleChanged += new System.EventHandler(this.cRefControl_VisibleChanged);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
