/*
 * Shows a small blue error form with a fixed message. The technical heading and text appear only
 * when a non-null string is passed, and any key press closes the form.
 */
using System.Windows.Forms;
using System.Drawing;

namespace com.welbetix.blue
{
	internal class BlueScreen : Form
	{
		private Label TechInfoLabel;
		private Label TechnicalInformation;
		private Label label1;
		private Label GenericInfo;

		public BlueScreen() : this((string)null)
		{
		}

		public BlueScreen(string technical) : base()
		{
			InitializeComponent();
			if(technical != null)
			{
				TechnicalInformation.Text = technical;
				TechnicalInformation.Visible = true;
				TechInfoLabel.Visible = true;
			}
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.GenericInfo = new Label();
			this.TechInfoLabel = new Label();
			this.TechnicalInformation = new Label();
			this.label1 = new Label();

			this.GenericInfo.Font = new Font("Segoe Condensed", 10F, FontStyle.Regular);
			this.GenericInfo.ForeColor = Color.White;
			this.GenericInfo.Location = new Point(4, 4);
			this.GenericInfo.Size = new Size(169, 55);
			this.GenericInfo.Text = "A problem has been detected and the game has been shut down to prevent damage to your handset.";

			this.TechInfoLabel.Font = new Font("Segoe Condensed", 10F, FontStyle.Regular);
			this.TechInfoLabel.ForeColor = Color.White;
			this.TechInfoLabel.Location = new Point(4, 96);
			this.TechInfoLabel.Size = new Size(169, 21);
			this.TechInfoLabel.Text = "Technical information";
			this.TechInfoLabel.Visible = false;

			this.TechnicalInformation.Font = new Font("Segoe Condensed", 10F, FontStyle.Regular);
			this.TechnicalInformation.ForeColor = Color.White;
			this.TechnicalInformation.Location = new Point(4, 117);
			this.TechnicalInformation.Size = new Size(169, 83);
			this.TechnicalInformation.Text = "placeholder";
			this.TechnicalInformation.Visible = false;

			this.label1.Font = new Font("Segoe Condensed", 10F, FontStyle.Regular);
			this.label1.ForeColor = Color.White;
			this.label1.Location = new Point(4, 59);
			this.label1.Size = new Size(169, 37);
			this.label1.Text = "Press any key to return to Windows";

			this.BackColor = Color.Blue;
			this.ClientSize = new Size(176, 200);
			this.Controls.Add(this.GenericInfo);
			this.Controls.Add(this.TechInfoLabel);
			this.Controls.Add(this.TechnicalInformation);
			this.Controls.Add(this.label1);
			this.ForeColor = Color.White;
			this.Text = "Error";
		}
	}
}
