/*
 * Builds five buttons and a file dialog, wires each Click to a handler, and starts both delete
 * buttons disabled until a selection is made.
 */
using System;
using System.Windows.Forms;

namespace DelFast {
    partial class Form1 {
        private System.Windows.Forms.Button btnDelFolders;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnSelectFolders;
        private System.Windows.Forms.Button btnFileSelection;
        private System.Windows.Forms.Button btnDeleteAllFiles;
        private System.Windows.Forms.Button btnGenBenchmarkFiles;

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.btnDelFolders = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnSelectFolders = new System.Windows.Forms.Button();
            this.btnFileSelection = new System.Windows.Forms.Button();
            this.btnDeleteAllFiles = new System.Windows.Forms.Button();
            this.btnGenBenchmarkFiles = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.btnDelFolders.Enabled = false;
            this.btnDelFolders.Location = new System.Drawing.Point(122, 12);
            this.btnDelFolders.Name = "btnDelFolders";
            this.btnDelFolders.Size = new System.Drawing.Size(98, 23);
            this.btnDelFolders.TabIndex = 0;
            this.btnDelFolders.Text = "Delete Folders";
            this.btnDelFolders.UseVisualStyleBackColor = true;
            this.btnDelFolders.Click += new System.EventHandler(this.btnDeleteFolderClick);
            this.openFileDialog1.FileName = "openFileDialog1";
            this.btnSelectFolders.BackColor = System.Drawing.Color.White;
            this.btnSelectFolders.ForeColor = System.Drawing.Color.Black;
            this.btnSelectFolders.Location = new System.Drawing.Point(12, 12);
            this.btnSelectFolders.Name = "btnSelectFolders";
            this.btnSelectFolders.Size = new System.Drawing.Size(104, 23);
            this.btnSelectFolders.TabIndex = 3;
            this.btnSelectFolders.Text = "Select Folders";
            this.btnSelectFolders.UseVisualStyleBackColor = false;
            this.btnSelectFolders.Click += new System.EventHandler(this.btnSelectFolderClick);
            this.btnFileSelection.BackColor = System.Drawing.Color.White;
            this.btnFileSelection.ForeColor = System.Drawing.Color.Black;
            this.btnFileSelection.Location = new System.Drawing.Point(12, 41);
            this.btnFileSelection.Name = "btnFileSelection";
            this.btnFileSelection.Size = new System.Drawing.Size(104, 23);
            this.btnFileSelection.TabIndex = 4;
            this.btnFileSelection.Text = "Select Files";
            this.btnFileSelection.UseVisualStyleBackColor = false;
            this.btnFileSelection.Click += new System.EventHandler(this.btnSelectFilesClick);
            this.btnDeleteAllFiles.Enabled = false;
            this.btnDeleteAllFiles.Location = new System.Drawing.Point(122, 41);
            this.btnDeleteAllFiles.Name = "btnDeleteAllFiles";
            this.btnDeleteAllFiles.Size = new System.Drawing.Size(98, 23);
            this.btnDeleteAllFiles.TabIndex = 5;
            this.btnDeleteAllFiles.Text = "Delete Files";
            this.btnDeleteAllFiles.UseVisualStyleBackColor = true;
            this.btnDeleteAllFiles.Click += new System.EventHandler(this.btnDeleteFilesClick);
            this.btnGenBenchmarkFiles.Location = new System.Drawing.Point(12, 70);
            this.btnGenBenchmarkFiles.Name = "btnGenBenchmarkFiles";
            this.btnGenBenchmarkFiles.Size = new System.Drawing.Size(208, 23);
            this.btnGenBenchmarkFiles.TabIndex = 6;
            this.btnGenBenchmarkFiles.Text = "Generate Benchmark Files";
            this.btnGenBenchmarkFiles.UseVisualStyleBackColor = true;
            this.btnGenBenchmarkFiles.Click += new System.EventHandler(this.btnGenerateBenchmarkFilesClick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(34, 34, 34);
            this.ClientSize = new System.Drawing.Size(242, 110);
            this.Controls.Add(this.btnGenBenchmarkFiles);
            this.Controls.Add(this.btnDeleteAllFiles);
            this.Controls.Add(this.btnFileSelection);
            this.Controls.Add(this.btnSelectFolders);
            this.Controls.Add(this.btnDelFolders);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "DelFast";
            this.ResumeLayout(false);
        }
    }
}
