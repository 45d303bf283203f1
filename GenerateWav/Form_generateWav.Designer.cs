namespace GenerateWav
{
	partial class Form_generateWav
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button BT_generateWav;
		private System.Windows.Forms.NumericUpDown NUD_transmitLength;
		private System.Windows.Forms.Label label_generateWavLength;
		private System.Windows.Forms.Button button_cancel;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ToolTip toolTip1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_generateWav));
			this.BT_generateWav = new System.Windows.Forms.Button();
			this.NUD_transmitLength = new System.Windows.Forms.NumericUpDown();
			this.label_generateWavLength = new System.Windows.Forms.Label();
			this.button_cancel = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.NUD_transmitLength)).BeginInit();
			this.SuspendLayout();
			// 
			// BT_generateWav
			// 
			this.BT_generateWav.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.BT_generateWav.Location = new System.Drawing.Point(12, 46);
			this.BT_generateWav.Name = "BT_generateWav";
			this.BT_generateWav.Size = new System.Drawing.Size(88, 23);
			this.BT_generateWav.TabIndex = 2;
			this.BT_generateWav.Text = "&Generate wav";
			this.toolTip1.SetToolTip(this.BT_generateWav, "Click to gererate a wav file");
			this.BT_generateWav.UseVisualStyleBackColor = true;
			this.BT_generateWav.Click += new System.EventHandler(this.BT_generateWav_Click);
			// 
			// NUD_transmitLength
			// 
			this.NUD_transmitLength.Location = new System.Drawing.Point(124, 7);
			this.NUD_transmitLength.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
			this.NUD_transmitLength.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.NUD_transmitLength.Name = "NUD_transmitLength";
			this.NUD_transmitLength.Size = new System.Drawing.Size(56, 20);
			this.NUD_transmitLength.TabIndex = 1;
			this.NUD_transmitLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.toolTip1.SetToolTip(this.NUD_transmitLength, "Set the duration in minutes of the wav file");
			this.NUD_transmitLength.Value = new decimal(new int[] { 2, 0, 0, 0 });
			// 
			// label_generateWavLength
			// 
			this.label_generateWavLength.AutoSize = true;
			this.label_generateWavLength.Location = new System.Drawing.Point(12, 9);
			this.label_generateWavLength.Name = "label_generateWavLength";
			this.label_generateWavLength.Size = new System.Drawing.Size(106, 13);
			this.label_generateWavLength.TabIndex = 0;
			this.label_generateWavLength.Text = "&Wav file lenght [min]:";
			this.toolTip1.SetToolTip(this.label_generateWavLength, "Set the duration in minutes of the wav file");
			// 
			// button_cancel
			// 
			this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button_cancel.Location = new System.Drawing.Point(105, 46);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.Size = new System.Drawing.Size(75, 23);
			this.button_cancel.TabIndex = 3;
			this.button_cancel.Text = "&Cancel";
			this.toolTip1.SetToolTip(this.button_cancel, "Click to return without generating a wav file");
			this.button_cancel.UseVisualStyleBackColor = true;
			// 
			// Form_generateWav
			// 
			this.AcceptButton = this.BT_generateWav;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.button_cancel;
			this.ClientSize = new System.Drawing.Size(192, 79);
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.label_generateWavLength);
			this.Controls.Add(this.NUD_transmitLength);
			this.Controls.Add(this.BT_generateWav);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_generateWav";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Generate wav file";
			((System.ComponentModel.ISupportInitialize)(this.NUD_transmitLength)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
