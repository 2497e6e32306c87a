/*
 * Wraps a WPF MediaElement in an ElementHost. setFileToPlay loads a file and starts it, the
 * buttons call Play and Stop on the same element, and closing stops it and clears its source. The
 * form disposes itself when the owner form passed to the constructor is disposed.
 */
namespace SimMan {
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.Windows.Forms.Integration;

/// <summary>
/// Preview window for audio and video media files: the file plays in a WPF media element hosted
/// in the form, with Play, Stop and Close buttons. Closing the owner form disposes it.
/// </summary>
public class previewMediaAV : System.Windows.Forms.Form {
    private ElementHost host;
    private System.Windows.Controls.MediaElement player;
    private System.Windows.Forms.Panel controlPanel;
    private System.Windows.Forms.Button playButton;
    private System.Windows.Forms.Button stopButton;
    private System.Windows.Forms.Button exitButton;
    private string fileToPlay = string.Empty;

    public previewMediaAV(System.Windows.Forms.Form parentForm) {
      InitializeComponent();
      BackColor = parentForm.BackColor;
      parentForm.Disposed += new EventHandler(parentForm_Disposed);
    }

    /// <summary>
    /// Loads the file and starts playing it; the title shows the file name.
    /// </summary>
    public void setFileToPlay(string fileName) {
      fileToPlay = fileName;
      Text = System.IO.Path.GetFileName(fileName);
      try {
        // The path is made absolute because Uri needs an absolute path. A bad name fails here, and
        // the catch shows the error in a message box instead of throwing to the caller.
        player.Source = new Uri(System.IO.Path.GetFullPath(fileName));
        player.Play();
      } catch (Exception e) {
        MessageBox.Show(this, Params.resTranslate("ErrorText") + ":\r\n" + e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
    }

    /// <summary>
    /// LoadedBehavior is set to Manual because a MediaElement only obeys Play and Stop calls in
    /// that mode.
    /// </summary>
    private void InitializeComponent() {
      host = new ElementHost();
      player = new System.Windows.Controls.MediaElement();
      controlPanel = new Panel();
      playButton = new Button();
      stopButton = new Button();
      exitButton = new Button();

      player.LoadedBehavior = System.Windows.Controls.MediaState.Manual;
      player.UnloadedBehavior = System.Windows.Controls.MediaState.Stop;
      host.Dock = DockStyle.Fill;
      host.Child = player;

      controlPanel.Dock = DockStyle.Bottom;
      controlPanel.Height = 36;
      playButton.Text = Params.resTranslate("Play");
      playButton.Location = new Point(8, 6);
      playButton.Click += new EventHandler(playButton_Click);
      stopButton.Text = Params.resTranslate("Stop");
      stopButton.Location = new Point(90, 6);
      stopButton.Click += new EventHandler(stopButton_Click);
      exitButton.Text = Params.resTranslate("labelCloseText");
      exitButton.Location = new Point(172, 6);
      exitButton.Click += new EventHandler(exitButton_Click);
      controlPanel.Controls.Add(playButton);
      controlPanel.Controls.Add(stopButton);
      controlPanel.Controls.Add(exitButton);

      ClientSize = new Size(400, 300);
      Controls.Add(host);
      Controls.Add(controlPanel);
      FormClosing += new FormClosingEventHandler(previewMediaAV_FormClosing);
    }

    private void playButton_Click(object sender, EventArgs e) {
      player.Play();
    }

    private void stopButton_Click(object sender, EventArgs e) {
      player.Stop();
    }

    private void exitButton_Click(object sender, EventArgs e) {
      Close();
    }

    private void previewMediaAV_FormClosing(object sender, FormClosingEventArgs e) {
      // Clearing Source after stopping leaves the element holding no file once the window closes.
      player.Stop();
      player.Source = null;
    }

    private void parentForm_Disposed(object sender, EventArgs e) {
      Dispose();
    }
}
}
