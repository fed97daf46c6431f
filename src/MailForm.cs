/*
 * A feedback dialog that mails the text typed into its multiline box. The send handler builds the
 * message from configuration and from the AppName property, which a caller sets before showing the
 * form. A failed send leaves the form open with the text intact, and a successful one closes it.
 * The close button just closes the form without sending.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Net.Mail;
using System.Windows.Forms;

namespace niconicoSeigaGetter
{
    public sealed class MailForm : Form
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        public MailForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 件名に入れるアプリケーション名
        /// </summary>
        public string AppName { get; set; }

        /// <summary>
        /// 送信ボタンの押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSend_Click(object sender, EventArgs e)
        {
            // 送信サーバーと送信元はApp.configのmailSettings、宛先はappSettingsのDemandMailAddress
            try
            {
                // Both objects are disposed at the end of the block, whether or not Send throws.
                using (SmtpClient client = new SmtpClient())
                using (MailMessage message = new MailMessage())
                {
                    // A missing, empty or malformed address makes this throw, and the catch below
                    // reports that as a failed send.
                    message.To.Add(ConfigurationManager.AppSettings["DemandMailAddress"]);
                    // If AppName is left null, the concatenation gives an empty bracket pair,
                    // "[]", at the start of the subject.
                    message.Subject = "[" + this.AppName + "] 不具合・要望";
                    message.Body = this.textBoxMessage.Text;
                    // Send is synchronous, so the dialog stops responding until the server answers
                    // or the send times out.
                    client.Send(message);
                }
            }
            catch (Exception)
            {
                // Every exception ends here, whether from configuration, address parsing or SMTP.
                // Returning without closing keeps the typed text so the user can try again.
                MessageBox.Show(this, "送信に失敗しました。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.Close();
        }

        /// <summary>
        /// 閉じるボタンの押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.labelMessage = new System.Windows.Forms.Label();
            this.textBoxMessage = new System.Windows.Forms.TextBox();
            this.buttonSend = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.Location = new System.Drawing.Point(12, 9);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(221, 12);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "不具合の内容やご要望を入力してください。";
            // 
            // textBoxMessage
            // 
            this.textBoxMessage.Location = new System.Drawing.Point(12, 27);
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.Name = "textBoxMessage";
            this.textBoxMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxMessage.Size = new System.Drawing.Size(400, 200);
            this.textBoxMessage.TabIndex = 1;
            // 
            // buttonSend
            // 
            this.buttonSend.Location = new System.Drawing.Point(256, 233);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(75, 23);
            this.buttonSend.TabIndex = 2;
            this.buttonSend.Text = "送信";
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(337, 233);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 3;
            this.buttonClose.Text = "閉じる";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // MailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 268);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonSend);
            this.Controls.Add(this.textBoxMessage);
            this.Controls.Add(this.labelMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "不具合・要望";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.TextBox textBoxMessage;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.Button buttonClose;
    }
}
