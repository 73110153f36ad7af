/*
 * Window titled "Gestion des SMS" built on WebApp_1. Its base constructor receives "Gestion SMS",
 * "mailing" and an empty string, and the class itself adds only an unwired VTimer.
 */
using AvControl;
using System.ComponentModel;
using System.Windows.Forms;
using VegaControl;
using Parametre;

namespace Mailing
{
	public class InformationSMS : WebApp_1
	{
		private IContainer components;

		private VTimer vTimer1;

		public InformationSMS()
			: base("Gestion SMS", "mailing", "")
		{
			InitializeComponent();
		}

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
			this.vTimer1 = new VegaControl.VTimer();
			base.SuspendLayout();
			this.vToolTip.AutoPopDelay = 6200;
			base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(993, 531);
			base.Name = "InformationSMS";
			this.Text = "Gestion des SMS";
			this.vToolTip.SetToolTip(this, "");
			base.ResumeLayout(false);
		}
	}
}
