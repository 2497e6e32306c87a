/*
 * Shows one file at a time in a preview window, choosing the viewer from the file extension. PDF
 * and HTML files open in the embedded web browser, TXT and RTF files in a read-only rich text box,
 * and common image formats in a picture box. LoadFile sorts the extension with getSubCategory and
 * calls the matching loader, which shows its own viewer and hides the others. On success, and on
 * every later resize, updateSizeOfItem fits the content to the form. For images it also shrinks
 * and centers the picture box to keep the image's aspect ratio. Exit only hides the form;
 * disposing the parent form disposes it.
 */
namespace SimMan {
  using System;
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;
  using SapsCommonResources;
    using System.Drawing.Imaging;
    using System.IO;

public class previewMediaDocuments : System.Windows.Forms.Form {
    private System.Windows.Forms.PictureBox viewingBox;
    private System.Windows.Forms.Panel controlPanel;
    private System.Windows.Forms.Button exitButton;

    private string wwwHomePage;
    private string errorMsg;
    private string errorCaption;

    private System.Windows.Forms.Button autoSizeButton;
    private System.Windows.Forms.Button normalSizeButton;
    private System.Windows.Forms.Button stretchedSizeButton;
    private System.Windows.Forms.Button centerButton;
    private System.Windows.Forms.RichTextBox textViewer;
    private System.Windows.Forms.WebBrowser webBrowser;
    private System.Windows.Forms.Panel wwwControlPanel;
    private System.Windows.Forms.Button forwardButton;
    private System.Windows.Forms.Button backButton;
    private System.Windows.Forms.Button homeButton;

    enum modes { pdf, txt, www, image }
    /// <summary>
    /// Each case in LoadFile sets this before calling loadWww, because loadWww reads it to decide
    /// whether the navigation panel shows. updateSizeOfItem also reads it to decide whether to fit
    /// an image.
    /// </summary>
    modes currentMode;

    /// <summary>
    /// The part of the form's height outside the control panel and viewing box, measured once from
    /// the designer layout. It is used for the viewing height and the minimum form height.
    /// </summary>
    int titleBarOffset;
    System.Drawing.Image thisImage;
    /// <summary>
    /// Entries are lower case and include the leading dot, so they match the lower-cased
    /// FileInfo.Extension. An extension found in no list gives category 0.
    /// </summary>
    string[] pdfExtension = { ".pdf" };
    string[] documentExtension = { ".txt", ".rtf" };
    string[] wwwExtension = { ".html", ".htm" };
    string[] imageExtension = { ".bmp", ".jpg", ".jpeg", ".gif", ".ico", ".png" };

    /// <summary>
    /// Lets Dispose run its body only once, and is reported by wasDisposed.
    /// </summary>
    bool disposed = false;
    public previewMediaDocuments(System.Windows.Forms.Form parentForm) {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      BackColor = parentForm.BackColor;

      // Replaces the icon set in InitializeComponent with the one stored in the ScenEdit
      // resources.
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScenEdit));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      // Ties this form's lifetime to the parent: when the parent is disposed, this form is
      // disposed too.
      parentForm.Disposed += new EventHandler(parentForm_Disposed);
      SizeChanged += new EventHandler(previewMediaDocuments_SizeChanged);
      // Must follow InitializeComponent, since it measures the control sizes set there.
      titleBarOffset = this.Height - controlPanel.Height - viewingBox.Height;
      // Keeps the whole control panel visible; the text and image loaders later halve this minimum
      // width.
      this.MinimumSize = new Size(controlPanel.Width, controlPanel.Height + titleBarOffset);

      TranslateGUIstrings();
    }

    public bool wasDisposed() {
      return disposed;
    }

      /// <summary>
      /// Puts the file name, without its folder, in the caption. Returns false, after a message
      /// box, for an unknown extension or a failed load. Unknown types leave the current viewer as
      /// it is.
      /// </summary>
      public bool LoadFile(string fileName) {
          FileInfo fileInfo = new FileInfo(fileName);
          Text = fileInfo.Name;
          bool fileLoaded = false;
          switch (getSubCategory(fileInfo.Extension)) {
              case 0:
                  MessageBox.Show(this, errorMsg + ":\r\n" + Params.resTranslate("UnknownFiletype") + ".", errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                  break;
              case 1:
                  currentMode = modes.pdf;
                  fileLoaded = loadWww(fileName);
                  break;
              case 2:
                  currentMode = modes.txt;
                  fileLoaded = loadText(fileName);
                  break;
              case 3:
                  // Image mode is set only on success, so a file that fails to load leaves the
                  // previous mode in place.
                  fileLoaded = loadImage(fileName);
                  if (fileLoaded) {
                      currentMode = modes.image;
                  }
                  break;
              case 4:
                  currentMode = modes.www;
                  fileLoaded = loadWww(fileName);
                  break;
              default:
                  MessageBox.Show(this, errorMsg + ":\r\n" + Params.resTranslate("UnknownFiletype") + ".", errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                  break;
          }
          if (fileLoaded) {
              updateSizeOfItem();
          }
          return fileLoaded;
      }

    /// <summary>
    /// Returns 1 for PDF, 2 for text, 3 for image, 4 for web, else 0. Lists are checked in that
    /// order; for example ".Htm" lower-cases to ".htm" and returns 4. A name without an extension
    /// passes an empty string and returns 0.
    /// </summary>
    private int getSubCategory(string extenstion) {
        for (int i = 0; i < pdfExtension.Length; i++) {
            if (extenstion.ToLower() == pdfExtension[i]) {
                return 1;
            }
        }
        for (int i = 0; i < documentExtension.Length; i++) {
            if (extenstion.ToLower() == documentExtension[i]) {
                return 2;
            }
        }
        for (int i = 0; i < imageExtension.Length; i++) {
            if (extenstion.ToLower() == imageExtension[i]) {
                return 3;
            }
        }
        for (int i = 0; i < wwwExtension.Length; i++) {
            if (extenstion.ToLower() == wwwExtension[i]) {
                return 4;
            }
        }
        return 0;
    }

    private bool loadImage(string fileName) {
      try {
        // Any exception from reading or decoding the file lands in the catch, which leaves the
        // visible viewer unchanged.
        thisImage = System.Drawing.Image.FromFile(fileName);
        viewingBox.Image = thisImage;
        webBrowser.Visible = false;
        textViewer.Visible = false;
        viewingBox.Visible = true;
      } catch {
        MessageBox.Show(this, errorMsg + ":\r\nLoading Image.", errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return false;
      }
      this.MinimumSize = new Size(controlPanel.Width / 2, controlPanel.Height + titleBarOffset);
      return true;
    }

    private bool loadText(string fileName) {
      viewingBox.Visible = false;
      webBrowser.Visible = false;
      textViewer.Visible = true;
      this.MinimumSize = new Size(controlPanel.Width / 2, controlPanel.Height + titleBarOffset);
      try {
        // Only a ".rtf" extension is parsed as rich text; ".txt" loads as plain text.
        textViewer.LoadFile(fileName, Path.GetExtension(fileName).ToLower() == ".rtf"
                                      ? RichTextBoxStreamType.RichText
                                      : RichTextBoxStreamType.PlainText);
      } catch {
        MessageBox.Show(this, errorMsg + ":\r\nLoading Text.", errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        return false;
      }
      return true;
    }
    /// <summary>
    /// Stores the path for the Home button and returns true without waiting for navigation, so a
    /// page that fails to load is not reported here. The navigation panel appears only in web mode,
    /// so PDFs get no Back, Forward or Home.
    /// </summary>
    private bool loadWww(string fileName) {
      wwwHomePage = fileName;
          wwwControlPanel.Visible = (currentMode == modes.www);
            wwwControlPanel.Update();
      webBrowser.Navigate(wwwHomePage);
            webBrowser.Update();
      viewingBox.Visible = false;
      textViewer.Visible = false;
      webBrowser.Visible = true;
      return true;
    }

    /// <summary>
    /// Disposes the browser before the base form. The flag makes repeated calls, such as one from
    /// parentForm_Disposed, do nothing.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      if (!disposed){
	if (webBrowser != null) {
	  webBrowser.Dispose();
	}
	base.Dispose(disposing);
        disposed = true;
      }
    }

    private void parentForm_Disposed(object sender, System.EventArgs e) {
      // Component.Dispose() calls the virtual Dispose(true), so this runs the override above.
      base.Dispose();
    }



    private void InitializeComponent() {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(previewMediaDocuments));
          this.viewingBox = new System.Windows.Forms.PictureBox();
          this.controlPanel = new System.Windows.Forms.Panel();
          this.exitButton = new System.Windows.Forms.Button();
          this.autoSizeButton = new System.Windows.Forms.Button();
          this.normalSizeButton = new System.Windows.Forms.Button();
          this.stretchedSizeButton = new System.Windows.Forms.Button();
          this.centerButton = new System.Windows.Forms.Button();
          this.textViewer = new System.Windows.Forms.RichTextBox();
          this.wwwControlPanel = new System.Windows.Forms.Panel();
          this.homeButton = new System.Windows.Forms.Button();
          this.forwardButton = new System.Windows.Forms.Button();
          this.backButton = new System.Windows.Forms.Button();
          this.webBrowser = new System.Windows.Forms.WebBrowser();
          ((System.ComponentModel.ISupportInitialize)(this.viewingBox)).BeginInit();
          this.controlPanel.SuspendLayout();
          this.wwwControlPanel.SuspendLayout();
          this.SuspendLayout();
          // 
          // viewingBox
          // 
          this.viewingBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.viewingBox.Location = new System.Drawing.Point(0, 0);
          this.viewingBox.Name = "viewingBox";
          this.viewingBox.Size = new System.Drawing.Size(544, 623);
          this.viewingBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
          this.viewingBox.TabIndex = 0;
          this.viewingBox.TabStop = false;
          // 
          // controlPanel
          // 
          this.controlPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.controlPanel.Controls.Add(this.exitButton);
          this.controlPanel.Location = new System.Drawing.Point(0, 629);
          this.controlPanel.Name = "controlPanel";
          this.controlPanel.Size = new System.Drawing.Size(544, 52);
          this.controlPanel.TabIndex = 1;
          // 
          // exitButton
          // 
          this.exitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
          this.exitButton.BackColor = System.Drawing.SystemColors.Control;
          this.exitButton.Location = new System.Drawing.Point(424, 9);
          this.exitButton.Name = "exitButton";
          this.exitButton.Size = new System.Drawing.Size(96, 25);
          this.exitButton.TabIndex = 0;
          this.exitButton.Text = "Exit";
          this.exitButton.UseVisualStyleBackColor = false;
          this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
          // 
          // autoSizeButton
          // 
          this.autoSizeButton.BackColor = System.Drawing.SystemColors.ControlDark;
          this.autoSizeButton.Location = new System.Drawing.Point(16, 9);
          this.autoSizeButton.Name = "autoSizeButton";
          this.autoSizeButton.Size = new System.Drawing.Size(70, 25);
          this.autoSizeButton.TabIndex = 2;
          this.autoSizeButton.Text = "Auto";
          this.autoSizeButton.UseVisualStyleBackColor = false;
          this.autoSizeButton.Visible = false;
          this.autoSizeButton.Click += new System.EventHandler(this.autoSizeButton_Click);
          // 
          // normalSizeButton
          // 
          this.normalSizeButton.BackColor = System.Drawing.SystemColors.ControlDark;
          this.normalSizeButton.Location = new System.Drawing.Point(104, 9);
          this.normalSizeButton.Name = "normalSizeButton";
          this.normalSizeButton.Size = new System.Drawing.Size(70, 25);
          this.normalSizeButton.TabIndex = 3;
          this.normalSizeButton.Text = "Normal";
          this.normalSizeButton.UseVisualStyleBackColor = false;
          this.normalSizeButton.Visible = false;
          this.normalSizeButton.Click += new System.EventHandler(this.normalSizeButton_Click);
          // 
          // stretchedSizeButton
          // 
          this.stretchedSizeButton.BackColor = System.Drawing.SystemColors.ControlDark;
          this.stretchedSizeButton.Location = new System.Drawing.Point(192, 9);
          this.stretchedSizeButton.Name = "stretchedSizeButton";
          this.stretchedSizeButton.Size = new System.Drawing.Size(70, 25);
          this.stretchedSizeButton.TabIndex = 4;
          this.stretchedSizeButton.Text = "Stretch";
          this.stretchedSizeButton.UseVisualStyleBackColor = false;
          this.stretchedSizeButton.Visible = false;
          this.stretchedSizeButton.Click += new System.EventHandler(this.stretchedSizeButton_Click);
          // 
          // centerButton
          // 
          this.centerButton.BackColor = System.Drawing.SystemColors.ControlDark;
          this.centerButton.Location = new System.Drawing.Point(280, 9);
          this.centerButton.Name = "centerButton";
          this.centerButton.Size = new System.Drawing.Size(70, 25);
          this.centerButton.TabIndex = 5;
          this.centerButton.Text = "Center";
          this.centerButton.UseVisualStyleBackColor = false;
          this.centerButton.Visible = false;
          this.centerButton.Click += new System.EventHandler(this.centerButton_Click);
          // 
          // textViewer
          // 
          this.textViewer.AllowDrop = true;
          this.textViewer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.textViewer.AutoWordSelection = true;
          this.textViewer.Location = new System.Drawing.Point(0, 0);
          this.textViewer.Name = "textViewer";
          this.textViewer.ReadOnly = true;
          this.textViewer.Size = new System.Drawing.Size(544, 623);
          this.textViewer.TabIndex = 3;
          this.textViewer.Text = "";
          this.textViewer.Visible = false;
          // 
          // wwwControlPanel
          // 
          this.wwwControlPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
          this.wwwControlPanel.Controls.Add(this.homeButton);
          this.wwwControlPanel.Controls.Add(this.forwardButton);
          this.wwwControlPanel.Controls.Add(this.backButton);
          this.wwwControlPanel.Location = new System.Drawing.Point(8, 629);
          this.wwwControlPanel.Name = "wwwControlPanel";
          this.wwwControlPanel.Size = new System.Drawing.Size(368, 43);
          this.wwwControlPanel.TabIndex = 6;
          this.wwwControlPanel.Visible = false;
          // 
          // homeButton
          // 
          this.homeButton.BackColor = System.Drawing.SystemColors.ControlDark;
          this.homeButton.Location = new System.Drawing.Point(280, 9);
          this.homeButton.Name = "homeButton";
          this.homeButton.Size = new System.Drawing.Size(70, 25);
          this.homeButton.TabIndex = 4;
          this.homeButton.Text = "Home";
          this.homeButton.UseVisualStyleBackColor = false;
          this.homeButton.Click += new System.EventHandler(this.homeButton_Click);
          // 
          // forwardButton
          // 
          this.forwardButton.BackColor = System.Drawing.SystemColors.ControlDark;
          this.forwardButton.Location = new System.Drawing.Point(104, 9);
          this.forwardButton.Name = "forwardButton";
          this.forwardButton.Size = new System.Drawing.Size(70, 25);
          this.forwardButton.TabIndex = 3;
          this.forwardButton.Text = "Forward";
          this.forwardButton.UseVisualStyleBackColor = false;
          this.forwardButton.Click += new System.EventHandler(this.forwardButton_Click);
          // 
          // backButton
          // 
          this.backButton.BackColor = System.Drawing.SystemColors.ControlDark;
          this.backButton.Location = new System.Drawing.Point(16, 9);
          this.backButton.Name = "backButton";
          this.backButton.Size = new System.Drawing.Size(70, 25);
          this.backButton.TabIndex = 2;
          this.backButton.Text = "Back";
          this.backButton.UseVisualStyleBackColor = false;
          this.backButton.Click += new System.EventHandler(this.backButton_Click);
          // 
          // webBrowser
          // 
          this.webBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
          this.webBrowser.Location = new System.Drawing.Point(0, 0);
          this.webBrowser.Name = "webBrowser";
          this.webBrowser.Size = new System.Drawing.Size(544, 620);
          this.webBrowser.TabIndex = 4;
          // 
          // previewMediaDocuments
          // 
          this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
          this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(220)))));
          this.ClientSize = new System.Drawing.Size(544, 676);
          this.Controls.Add(this.viewingBox);
          this.Controls.Add(this.wwwControlPanel);
          this.Controls.Add(this.textViewer);
          this.Controls.Add(this.webBrowser);
          this.Controls.Add(this.controlPanel);
          this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "previewMediaDocuments";
          this.ShowInTaskbar = false;
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
          this.Text = "previewMediaDocuments";
          this.TopMost = true;
          ((System.ComponentModel.ISupportInitialize)(this.viewingBox)).EndInit();
          this.controlPanel.ResumeLayout(false);
          this.wwwControlPanel.ResumeLayout(false);
          this.ResumeLayout(false);
        }

    private void exitButton_Click(object sender, System.EventArgs e) {
      // Hides the form instead of closing it, so the same instance can be shown again after
      // another LoadFile.
      Hide();
    }

    private void autoSizeButton_Click(object sender, System.EventArgs e) {
      // Disables the other size buttons and brings the control panel to the front, so an
      // auto-sized picture cannot cover it.
      viewingBox.SizeMode = PictureBoxSizeMode.AutoSize;
            viewingBox.Update();
      normalSizeButton.Enabled = false;
      stretchedSizeButton.Enabled = false;
      centerButton.Enabled = false;
      controlPanel.BringToFront();
    }



    private void normalSizeButton_Click(object sender, System.EventArgs e) {
      viewingBox.SizeMode = PictureBoxSizeMode.Normal;
            viewingBox.Update();
    }

    private void stretchedSizeButton_Click(object sender, System.EventArgs e) {
      viewingBox.SizeMode = PictureBoxSizeMode.StretchImage;
            viewingBox.Update();
    }

    private void centerButton_Click(object sender, System.EventArgs e) {
      viewingBox.SizeMode = PictureBoxSizeMode.CenterImage;
            viewingBox.Update();
    }



    #region wwwNavigationButton EventHandlers
    private void backButton_Click(object sender, System.EventArgs e) {
      // Exceptions are swallowed so that a click with no history does nothing.
      try {
          webBrowser.GoBack();
      } catch {}
    }
    private void forwardButton_Click(object sender, System.EventArgs e) {
      try {
          webBrowser.GoForward();
      } catch {}
    }
    private void homeButton_Click(object sender, System.EventArgs e) {
      webBrowser.Navigate(wwwHomePage);
    }
    #endregion

    private void updateSizeOfItem() {
      // Uses the outer form Width, and the height left after the control panel and the title bar
      // offset.
      viewingBox.Size = new Size(Width,
                                 Height - controlPanel.Height - titleBarOffset);
      textViewer.Size = viewingBox.Size;

      if (currentMode == modes.image) {
      //convert and adjust the image to fit
        Rectangle newBounds = new Rectangle(new Point(0,0), viewingBox.Size);
        // Compares aspect ratios by cross-multiplying integers. For example, a 500x600 box with a
        // 1000x800 image gives 600000 > 400000. The height becomes 500*800/1000 = 400 and Y =
        // (600-400)/2 = 100. Otherwise the width shrinks and the box is centered horizontally.
        // Integer division rounds down.
        if ((viewingBox.Height * thisImage.Width)
            > (viewingBox.Width  * thisImage.Height)) {
            newBounds.Height = viewingBox.Width * thisImage.Height / thisImage.Width;
            newBounds.Y = (viewingBox.Height - newBounds.Height) / 2;
          } else {
            newBounds.Width  = viewingBox.Height * thisImage.Width  / thisImage.Height;
            newBounds.X = (viewingBox.Width - newBounds.Width) / 2;
          }
          viewingBox.Size = newBounds.Size;
          viewingBox.Location = newBounds.Location;
          webBrowser.Visible = false;
          textViewer.Visible = false;
      }
    }
    private void previewMediaDocuments_SizeChanged(object sender, System.EventArgs e) {
      // Refits the visible content on every form resize.
      updateSizeOfItem();
    }

    private void TranslateGUIstrings() {
      // The error caption and message are used by the load failure message boxes, so this must run
      // before any LoadFile call.
      errorCaption                 = Params.resTranslate("previewCaption");
      errorMsg                     = Params.resTranslate("previewError");
      stretchedSizeButton.Text     = Params.resTranslate("stretched");
      autoSizeButton.Text          = Params.resTranslate("auto");
      normalSizeButton.Text        = Params.resTranslate("normal");
      centerButton.Text            = Params.resTranslate("centered");
      exitButton.Text              = Params.resTranslate("exit");
      forwardButton.Text           = Params.resTranslate("forward");
      backButton.Text              = Params.resTranslate("back");
      homeButton.Text = Params.resTranslate("home");
    }

  }
}
