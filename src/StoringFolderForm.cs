/*
 * A dialog for choosing the folder where images are saved, either typed in or picked with a folder
 * browser. FolderPath returns the box text with a trailing directory separator added, so a caller
 * can append a name straight onto it. Setting FolderPath writes the text unchanged. Under
 * ShowDialog, OK and Cancel close the dialog through their DialogResult values, and Enter and Esc
 * trigger them.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace niconicoSeigaGetter
{
    public sealed class StoringFolderForm : Form
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        public StoringFolderForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 保存フォルダのプロパティ（検索ワードをそのまま付け足せるよう区切り文字で終わる）
        /// </summary>
        public string FolderPath
        {
            get
            {
                string folderPath = this.textBoxFolderPath.Text;
                // An empty box stays empty, and a path that already ends in a backslash or in the
                // platform separator is left as it is. For example, C:\images becomes C:\images\
                // on Windows. The folder is not checked for existence.
                if (folderPath.Length > 0 && !folderPath.EndsWith("\\") && !folderPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    folderPath += Path.DirectorySeparatorChar;
                }
                return folderPath;
            }
            set
            {
                this.textBoxFolderPath.Text = value;
            }
        }

        /// <summary>
        /// 参照ボタンの押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // Seeding the browser with the current text lets it open at the folder already typed.
            this.folderBrowserDialog1.SelectedPath = this.textBoxFolderPath.Text;
            if (this.folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
            {
                // Only OK updates the box, so cancelling the browser keeps the typed text.
                this.textBoxFolderPath.Text = this.folderBrowserDialog1.SelectedPath;
            }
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
            // InitializeComponent never assigns components, so only the base disposal runs, and
            // that disposal covers the child controls.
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
            this.labelFolderPath = new System.Windows.Forms.Label();
            this.textBoxFolderPath = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // labelFolderPath
            // 
            this.labelFolderPath.AutoSize = true;
            this.labelFolderPath.Location = new System.Drawing.Point(12, 15);
            this.labelFolderPath.Name = "labelFolderPath";
            this.labelFolderPath.Size = new System.Drawing.Size(65, 12);
            this.labelFolderPath.TabIndex = 0;
            this.labelFolderPath.Text = "保存フォルダ:";
            // 
            // textBoxFolderPath
            // 
            this.textBoxFolderPath.Location = new System.Drawing.Point(83, 12);
            this.textBoxFolderPath.Name = "textBoxFolderPath";
            this.textBoxFolderPath.Size = new System.Drawing.Size(300, 19);
            this.textBoxFolderPath.TabIndex = 1;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(389, 10);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(60, 23);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "参照...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(293, 43);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(374, 43);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "画像を保存するフォルダを選択してください。";
            // 
            // StoringFolderForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(461, 78);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxFolderPath);
            this.Controls.Add(this.labelFolderPath);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StoringFolderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "保存フォルダ設定";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelFolderPath;
        private System.Windows.Forms.TextBox textBoxFolderPath;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
    }
}
