/*
 * Lets the user choose a speaker group and opens a modal soundEditPreset for it, passing this
 * form's background color and the matching soundPreset type. The import button instead takes a
 * scenario or handler file, asks TCLCodeLoader to unpack its presets, confirms replacement, has
 * FolderManager import them and closes the form with OK. The Paint handler draws a diagonal
 * gradient over the form.
 */
using System;


using System.Windows.Forms;


using System.Drawing;

using SimMan.midero_common_scenario_files;



namespace SimMan

{
	public partial class soundPresetEditor : System.Windows.Forms.Form

	{
		#region Class Variables

		/// <summary>
		/// Added to each RGB channel of BackColor to get the gradient's end color, e.g.
		/// (200,210,220) becomes (230,240,250).
		/// </summary>
		int colorChange = 30;	//farge endring s? ramma er brukbar p? nytt

		#endregion
		/// <summary>
		/// Created on the first import click and reused after that.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openF;


		public soundPresetEditor(System.Drawing.Color backGroundColor)

		{

			//

			// Initialize the form

			//

			InitializeComponent();

			

			// Set after InitializeComponent so the caller's color and the shared font override the
			// designer values.
			this.BackColor = backGroundColor;

			this.Font = Params.defaultFont;



			// Must run after InitializeComponent, because it writes to controls created there.
			Translate();

		}



		protected void Translate()

		{

			this.Text = translate.SelectSpeakers;

			infoLabel.Text = translate.PleaseSelectWhatSpeakersYouWantToMake;

			heartSpeakersButton.Text = translate.HeartSpeakers;
			leftLungSpeakersButton.Text = translate.LeftLungSpeakers;
			rightLungSpeakersButton.Text = translate.RightLungSpeakers;
			bowelSpeakersButton.Text = translate.BowelSpeakers;
			importPresetsButton.Text = translate.ImportPresets;
			okButton.Text = translate.Close;

		}



        #region GUI Events

		private void soundPresetEditor_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{
				Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);
				// A channel above 225 pushes the end color past 255, so Color.FromArgb throws and
				// the empty catch skips the fill.
				System.Drawing.Drawing2D.LinearGradientBrush linearBrush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, this.BackColor, Color.FromArgb(this.BackColor.R + colorChange, this.BackColor.G + colorChange, this.BackColor.B + colorChange), System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal);
				e.Graphics.FillRectangle(linearBrush, rect);
			}
			catch
			{
			}
        }

		#endregion



		#region Speaker choosers


		/// <summary>
		/// Starter en soundEditPreset med heart speakers
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void heartSpeakersButton_Click(object sender, System.EventArgs e)
		{
			// ShowDialog blocks until the preset editor closes; this form stays open afterwards.
			soundEditPreset soundPreset = new soundEditPreset(this.BackColor, SimMan.soundPreset.type.HEART);
			soundPreset.ShowDialog();
        }

		/// <summary>
		/// Starter en soundEditPreset med rightLung speakers
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rightLungSpeakersButton_Click(object sender, System.EventArgs e)
		{
			soundEditPreset soundPreset = new soundEditPreset(this.BackColor, SimMan.soundPreset.type.RIGHTLUNG);
			soundPreset.ShowDialog();
		}

		/// <summary>
		/// Starter en soundEditPreset med leftLung speakers
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void leftLungSpeakersButton_Click(object sender, System.EventArgs e)
		{
			soundEditPreset soundPreset = new soundEditPreset(this.BackColor, SimMan.soundPreset.type.LEFTLUNG);
			soundPreset.ShowDialog();
		}

		/// <summary>
		/// Starter en soundEditPreset med bowel speakers
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void bowelSpeakersButton_Click(object sender, System.EventArgs e)
		{
			soundEditPreset soundPreset = new soundEditPreset(this.BackColor, SimMan.soundPreset.type.BOWEL);
			soundPreset.ShowDialog();
		}

		#endregion

		private void importPresetsButton_Click(object sender, System.EventArgs e) {
			if(openF == null) {
				setupOpenFileDialog();
			}

			if(openF.ShowDialog() == DialogResult.OK) {
				// A false result means the chosen file held no preset file, which sends control to
				// the message in the else branch.
				if(TCLCodeLoader.Get(null).unpackSoundPresetFile(openF.FileName)) { // found presets in scenario
					// Button2 makes No the default answer, so the Enter key does not replace the
					// existing presets.
					if(MessageBox.Show(Params.resTranslate("Are you sure you want to replace existing presets?"), "Replace existing presets", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
						FolderManager.get().importPresetFile();
						// Setting DialogResult on a modal form closes it, returning OK to the
						// caller.
						this.DialogResult = DialogResult.OK; // will fire form closing event
					}
				} else {
					MessageBox.Show(Params.resTranslate("The file you selected doesn't contain any preset file. Please select another file to import presets from."), "No preset file found", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		private void setupOpenFileDialog() {
			openF = new OpenFileDialog();
			openF.Title = Params.resTranslate("Import presets from Scenario/Handler");
			// Both extensions share one filter entry, separated by a semicolon.
			openF.Filter = "Scenarios and Handlers|*" + Params.SCENARIO_EXTENSION + ";*" + Params.HANDLER_EXTENSION;
			openF.InitialDirectory = FolderManager.get().getLocalScenarioDirectory();
		}
    }

}
