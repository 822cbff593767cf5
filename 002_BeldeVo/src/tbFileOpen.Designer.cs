using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BeldeVo
{
	public partial class tbFileOpen
	{
		private System.ComponentModel.IContainer components = null;

		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.pbFileOpen = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			//
			//pbFileOpen
			//
			this.pbFileOpen.Location = new System.Drawing.Point(12, 12);
			this.pbFileOpen.Name = "pbFileOpen";
			this.pbFileOpen.Size = new System.Drawing.Size(132, 23);
			this.pbFileOpen.TabIndex = 0;
			//
			//tbFileOpen
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 12.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(157, 48);
			this.ControlBox = false;
			this.Controls.Add(this.pbFileOpen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "tbFileOpen";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Reading file...";
			this.ResumeLayout(false);

		}
		internal System.Windows.Forms.ProgressBar pbFileOpen;
	}
}
