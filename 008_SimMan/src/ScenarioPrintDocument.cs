/*
 * Prints the scenario diagram held by a ScenEdit, scaled into the page's margin area as one page,
 * as pages fitted to the width, or as a grid of pages at a custom percentage. ShowPrintDialog,
 * ShowPreview and ShowPageSettings set up the page settings and start printing. OnBeginPrint may
 * first print the scenario comments as a separate job, then shifts the margins by the printer's
 * hard margins. OnPrintPage then runs once per page: it finds the diagram bounds, picks the scale
 * and page counts, draws a header, and draws the connections and icons through a clipped,
 * transformed Graphics.
 */
using System;
using System.Drawing.Printing;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace SimMan
{
    public class ScenarioPrintDocument : System.Drawing.Printing.PrintDocument
    {
        /// <summary>
        /// Long side over short side of each paper kind: 1.4142857 for the A series, 11 / 8.5 =
        /// 1.2941177 for Letter, 17 / 11 = 1.5454545 for 11x17.
        /// </summary>
        public const float APaperRatio = 1.4142857f;
        public const float LetterRatio = 1.2941177f;
        public const float Standard11x17Ratio = 1.5454545f;
        /// <summary>
        /// The other display widths are this one scaled by paper width over A4's 210 mm: A3 297 /
        /// 210 × 800 = 1131.43, Letter 215.9 / 210 × 800 = 822.48, 11x17 279.4 / 210 × 800 =
        /// 1064.38.
        /// </summary>
        public const float A4DisplayWidth = 800f;   //Calculation for WYSIWYG
        public const float A3DisplayWidth = 1131.4285f;
        public const float LetterDisplayWidth = 822.4762f;
        public const float Standard11x17DisplayWidth = 1064.381f;

        /// <summary>
        /// Separate document printed ahead of the diagram by OnBeginPrint when comments exist and
        /// PrintComment is set; it must be assigned before that happens.
        /// </summary>
        CommentPrintDocument commentDoc = null;
        public CommentPrintDocument CommentDoc
        {
            get { return commentDoc; }
            set { commentDoc = value; }
        }
        /// <summary>
        /// Set by ShowPageSettings to 2.54 in metric regions and 1 elsewhere, then applied to the
        /// hard margins and to the margins the dialog returns.
        /// </summary>
        double marginConversionScale = 1;
        bool allowCustomMargins = true;
        public bool AllowCustomMargins
        {
            get { return allowCustomMargins; }
            set { allowCustomMargins = value; }
        }
        /// <summary>
        /// Orientation that ShowPrintDialog applies to DefaultPageSettings when called in WYSIWYG
        /// mode.
        /// </summary>
        bool landscape_WYSIWYG = false;
        public bool Landscape_WYSIWYG
        {
            get { return landscape_WYSIWYG; }
            set { landscape_WYSIWYG = value; }
        }

        /// <summary>
        /// Switch between A3 and A4 print
        /// </summary>
        PaperKind paperKind_WYSIWYG = PaperKind.A4;
        public PaperKind PaperKind_WYSIWYG
        {
            get { return paperKind_WYSIWYG; }
            set { paperKind_WYSIWYG = value; }
        }

        /// <summary>
        /// Plain stores for callers; nothing in this class reads these three values back, though
        /// ShowPageSettings writes storedMargins.
        /// </summary>
        PaperSize storedPaperSize = null;
        public PaperSize StoredPaperSize
        {
            get { return storedPaperSize; }
            set { storedPaperSize = value; }
        }

        bool storedLandscape = false;
        public bool StoredLandscape
        {
            get { return storedLandscape; }
            set { storedLandscape = value; }
        }

        Margins storedMargins = new Margins(0, 0, 0, 0);
        public Margins StoredMargins
        {
            get { return storedMargins; }
            set { storedMargins = value; }
        }

        /// <summary>
        /// FitToOnePage, FitToWidth and CustomScaling are exclusive: setting one to true clears the
        /// other two. Setting one to false clears nothing else, so all three can end up false;
        /// OnPrintPage then reuses whatever scale and page counts it last computed.
        /// </summary>
        public bool FitToOnePage
        {
            get
            {
                return fitToOnePage;
            }
            set
            {
                fitToOnePage = value;
                if (fitToOnePage)
                {
                    fitToWidth = false;
                    customScaling = false;
                }
            }
        }

        public bool FitToWidth
        {
            get
            {
                return fitToWidth;
            }
            set
            {
                fitToWidth = value;
                if (fitToWidth)
                {
                    fitToOnePage = false;
                    customScaling = false;
                }
            }
        }

        public bool CustomScaling
        {
            get
            {
                return customScaling;
            }
            set
            {
                customScaling = value;
                if (customScaling)
                {
                    fitToOnePage = false;
                    fitToWidth = false;
                }
            }
        }

        /// <summary>
        /// Exposed as a whole-number percentage but stored as a fraction: setting 75 stores 0.75,
        /// and the getter gives back 75 with any fractional percent dropped by the int cast.
        /// </summary>
        public float CustomScalePercent
        {
            get
            {
                return (int)(customScalePercent * 100);
            }
            set
            {
                customScalePercent = value / 100f;
            }
        }

        public bool PrintComment
        {
            get
            {
                return printComment;
            }
            set
            {
                printComment = value;
            }
        }

        string headerString = "";
        Font headerFont = new Font("tahoma", 10); 
        Font commentFont = new Font("tahoma", 12);
        ScenEdit ScenarioToPrint;
        /// <summary>
        /// Page counts are only computed inside OnPrintPage, so they hold the values from the
        /// previous page or the previous print until the current page has computed them.
        /// </summary>
        int numPages = 1;
        int pagesVert = 1;
        int pagesHoriz = 1;
        int currentPageNum = 0;
        float scale = 1.0f;
        bool fitToOnePage = true;
        bool fitToWidth = false;
        bool customScaling = false;
        float customScalePercent = 1.0f; //percent scale (0 to 1.0)
        bool printComment = false;
        /// <summary>
        /// Set by ShowPreview and cleared by ShowPrintDialog; OnBeginPrint reads it to skip the
        /// comment print and the margin shift, then resets it to false.
        /// </summary>
        bool IsPreview = false;

        /// <summary>
        /// The document name comes from a translated resource chosen by the runtime mode, and the
        /// default page settings start with zero margins.
        /// </summary>
        public ScenarioPrintDocument(ScenEdit _scenario)
        {
            ScenarioToPrint = _scenario;
            if (RuntimeModeController.IsScenarioMode())
            {
                DocumentName = Params.resTranslate("scenarioDiagramText");
            }
            else
            {
                DocumentName = Params.resTranslate("handlerDiagramText");
            }
            DefaultPageSettings = new PageSettings();
            DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
        }

        /// <summary>
        /// Unions the bounds of every icon on panel2, in panel coordinates, to get the drawn area.
        /// The left and top edges are clamped so they never lie beyond the negated absolute
        /// position of the panel origin. The bottom is then extended for connections whose loop
        /// image or state label hangs below their source component.
        /// </summary>
        private Rectangle getMinBoundingRect()
        {
            int x_Min = Int32.MaxValue;
            int y_Min = Int32.MaxValue;
            int x_Max = Int32.MinValue;
            int y_Max = Int32.MinValue;

            foreach (FrameIconComponent icon in ScenarioToPrint.panel2.Controls)
            {
                int minBoundingX = icon.Location.X;
                int minBoundingY = icon.Location.Y;
                int maxBoundingX = icon.Right;
                int maxBoundingY = icon.Bottom;
                if (minBoundingX < x_Min) x_Min = minBoundingX;
                if (minBoundingY < y_Min) y_Min = minBoundingY;
                if (maxBoundingX > x_Max) x_Max = maxBoundingX;
                if (maxBoundingY > y_Max) y_Max = maxBoundingY;
            }
            // Clamp example: if the origin's absolute position is (-40, -25), x_Min and y_Min can
            // be no smaller than 40 and 25.
            if (x_Min < (-1) * ScenarioToPrint.getAbsPosition(new Point(0, 0)).X)
                x_Min = (-1) * ScenarioToPrint.getAbsPosition(new Point(0, 0)).X;
            if (y_Min < (-1) * ScenarioToPrint.getAbsPosition(new Point(0, 0)).Y)
                y_Min = (-1) * ScenarioToPrint.getAbsPosition(new Point(0, 0)).Y;

            foreach (Connection c in ScenarioToPrint.theConnections)
            {
                if (c.Loop)
                {
                    // A loop takes priority over a state label: when both are set, only
                    // LoopImageHeight is added below the source's bottom.
                    int maxBoundingY = c.sourceComponent.Bottom + c.LoopImageHeight;
                    if (maxBoundingY > y_Max) y_Max = maxBoundingY;
                }
                else if (c.StateLabel)
                {
                    int maxBoundingY = c.sourceComponent.Bottom + c.StateLabelHeight;
                    if (maxBoundingY > y_Max) y_Max = maxBoundingY;
                }
            }
            
            return new Rectangle(x_Min, y_Min, x_Max - x_Min, y_Max - y_Min);
        }

        /// <summary>
        /// Used for custom scaling. Right and bottom edges are taken in absolute coordinates via
        /// getAbsPosition, with the same loop and state-label extension as getMinBoundingRect. The
        /// rectangle's width and height are those absolute maxima themselves, not distances from
        /// its left and top.
        /// </summary>
        private Rectangle getBoundRect()
        {
            int maxX = Int32.MinValue;
            int maxY = Int32.MinValue;
            int parentX;
            int parentY;

            foreach (FrameIconComponent icon in ScenarioToPrint.panel2.Controls)
            {
                parentX = ScenarioToPrint.getAbsPosition(new Point(icon.Right, 0)).X;
                parentY = ScenarioToPrint.getAbsPosition(new Point(0, icon.Bottom)).Y;
                if (parentX > maxX) maxX = parentX;
                if (parentY > maxY) maxY = parentY;
            }

            foreach (Connection c in ScenarioToPrint.theConnections)
            {
                int absY = ScenarioToPrint.getAbsPosition(new Point(0, c.sourceComponent.Bottom)).Y;
                if (c.Loop)
                {
                    int maxBoundingY = absY + c.LoopImageHeight;
                    if (maxBoundingY > maxY) maxY = maxBoundingY;
                }
                else if (c.StateLabel)
                {
                    int maxBoundingY = absY + c.StateLabelHeight;
                    if (maxBoundingY > maxY) maxY = maxBoundingY;
                }
            }


            return new Rectangle(0 - ScenarioToPrint.getAbsPosition(new Point(0, 0)).X, 0 - ScenarioToPrint.getAbsPosition(new Point(0, 0)).Y, maxX, maxY);
        }

        /// <summary>
        /// Returns true only when the user confirms the dialog, in which case Print runs at once;
        /// cancelling returns false and prints nothing.
        /// </summary>
        public bool ShowPrintDialog(Form ownerForm, bool _WYSIWYGMode)
        {
            //Display print dialog to specify print settings
            IsPreview = false;
            PrintDialog printDialog = new PrintDialog();
            printDialog.PrinterSettings = PrinterSettings;
            printDialog.Document = this;
            if (printDialog.ShowDialog(ownerForm) == DialogResult.OK)
            {
                if (_WYSIWYGMode == true)
                {
                    bool suppA3 = false;
                    // Every matching paper kind overwrites the previous one, so the last matching
                    // entry in the printer's list is used.
                    foreach (PaperSize pS in printDialog.PrinterSettings.PaperSizes)
                    {
                        if (pS.Kind == paperKind_WYSIWYG)
                        {
                            DefaultPageSettings.PaperSize = pS;
                            suppA3 = true;
                        }
                    }
                    // The message is shown only for information; printing still goes ahead with
                    // the paper size already in the page settings.
                    if (suppA3 == false)
                    {
                        MessageBox.Show(Params.resTranslate("SelPrinterNoSupportPaperText"), Params.resTranslate("UnsuppPaperTypeText"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    DefaultPageSettings.Landscape = landscape_WYSIWYG;
                }
                Print();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Marks the run as a preview, so OnBeginPrint neither prints the comments nor shifts the
        /// margins for the preview rendering. Confirming the dialog then prints for real.
        /// </summary>
        public void ShowPreview(Form ownerForm)
        {
            IsPreview = true;

            PrintPreviewDialog printDlg = new PrintPreviewDialog();
            printDlg.Document = this;
            if (printDlg.ShowDialog(ownerForm) == DialogResult.OK)
            {
                Print();
            }
        }

        /// <summary>
        /// Opens page setup on DefaultPageSettings itself, so accepted changes land there directly.
        /// Margin editing is allowed only when AllowCustomMargins is true, and the printer's hard
        /// margins become the dialog's minimum margins.
        /// </summary>
        public void ShowPageSettings(Form ownerForm)
        {
            PageSetupDialog setupDialog = new PageSetupDialog();
            setupDialog.Document = this;
            setupDialog.PageSettings = DefaultPageSettings;
            setupDialog.AllowOrientation = true;
            setupDialog.AllowPaper = true;
            if (allowCustomMargins)
            {
                setupDialog.AllowMargins = true;
            }
            else
            {
                setupDialog.AllowMargins = false;
            }

            // get printer hard margins
            Graphics printMeasurementGraphics = setupDialog.PrinterSettings.CreateMeasurementGraphics();
            float leftHardMargin ,topHardMargin, rightHardMargin, bottomHardMargin;
            Win32.getPrinterHardMargins(out leftHardMargin, out topHardMargin, out rightHardMargin, out bottomHardMargin, printMeasurementGraphics);
            printMeasurementGraphics.Dispose();
            
            if (RegionInfo.CurrentRegion.IsMetric == true)
            {
                marginConversionScale = 2.54;
            }
            else
            {
                marginConversionScale = 1;
            }

            // The float is truncated and then raised by one, so it always lands at or above the
            // scaled hard margin: a hard margin of 16.9 in a metric region gives (int)(16.9 ×
            // 2.54) + 1 = 43.
            int leftHardMarginCalc = (int)(leftHardMargin * marginConversionScale) + 1;
            int topHardMarginCalc = (int)(topHardMargin * marginConversionScale) + 1;
            int rightHardMarginCalc = (int)(rightHardMargin * marginConversionScale) + 1;
            int bottomHardMarginCalc = (int)(bottomHardMargin * marginConversionScale) + 1;

            setupDialog.MinMargins.Top = topHardMarginCalc;
            setupDialog.MinMargins.Left = leftHardMarginCalc;
            setupDialog.MinMargins.Bottom = bottomHardMarginCalc;
            setupDialog.MinMargins.Right = rightHardMarginCalc;

            if (setupDialog.ShowDialog(ownerForm) == DialogResult.OK)
            {
                Params.dbPriOut("Left Margin: " + DefaultPageSettings.Margins.Left.ToString() +
                    " Top Margin: " + DefaultPageSettings.Margins.Top.ToString() +
                    " Right Margin: " + DefaultPageSettings.Margins.Right.ToString() +
                    " Bottom Margin: " + DefaultPageSettings.Margins.Bottom.ToString(), 3);
               // The returned margins are multiplied by the same region factor. A copy is then
               // kept in storedMargins, which is independent of later edits to
               // DefaultPageSettings.
               DefaultPageSettings.Margins.Left = (int)(DefaultPageSettings.Margins.Left * marginConversionScale);
               DefaultPageSettings.Margins.Top = (int)(DefaultPageSettings.Margins.Top * marginConversionScale);
               DefaultPageSettings.Margins.Right = (int)(DefaultPageSettings.Margins.Right * marginConversionScale);
               DefaultPageSettings.Margins.Bottom = (int)(DefaultPageSettings.Margins.Bottom * marginConversionScale);

                storedMargins = (Margins)DefaultPageSettings.Margins.Clone();
            }
        }        

        /// <summary>
        /// Runs once per print job, before any page is printed.
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            if (!IsPreview &&
                !ScenarioToPrint.getScenarioComments().Trim().Equals("") && printComment)
            {
                // The comment document gets a clone of the page settings and the same printer
                // settings, and it is printed as its own job before the diagram's pages.
                commentDoc.DefaultPageSettings = (PageSettings)DefaultPageSettings.Clone();
                commentDoc.PrinterSettings = PrinterSettings;
                commentDoc.Print();
            }

            // Restarts the page count so the page numbers and the page offsets in OnPrintPage
            // begin at page 1.
            currentPageNum = 0;
            // fix the margins so that they are really the requested margins.
            Graphics printMeasurementGraphics = DefaultPageSettings.PrinterSettings.CreateMeasurementGraphics();
            float leftHardMargin, topHardMargin, rightHardMargin, bottomHardMargin;
            Win32.getPrinterHardMargins(out leftHardMargin, out topHardMargin, out rightHardMargin, out bottomHardMargin, printMeasurementGraphics);

            // Hard margins are rounded up as in ShowPageSettings, but without the region factor.
            int leftHardMarginCalc = (int)leftHardMargin + 1;
            int topHardMarginCalc = (int)topHardMargin + 1;
            int rightHardMarginCalc = (int)rightHardMargin + 1;
            int bottomHardMarginCalc = (int)bottomHardMargin + 1;

            if (!IsPreview)  //Differ whether it is preview mode
            {
                // Margins is taken by reference and edited in place. Left and top shrink by the
                // hard margins, floored at 0, while right grows by both horizontal hard margins
                // and bottom by both vertical ones. Example: left 100 and right 100 with hard
                // margins of 24.6 each give left 75 and right 150.
                Margins currMargins = DefaultPageSettings.Margins;
                 currMargins.Right = currMargins.Right + leftHardMarginCalc + rightHardMarginCalc;
                 currMargins.Bottom = currMargins.Bottom + topHardMarginCalc + bottomHardMarginCalc;


                if (leftHardMarginCalc > currMargins.Left)
                {
                    currMargins.Left = 0;
                }
                else
                {
                    currMargins.Left -= leftHardMarginCalc;
                }
                if (topHardMarginCalc > currMargins.Top)
                {
                    currMargins.Top = 0;
                }
                else
                {
                    currMargins.Top -= topHardMarginCalc;
                }
                DefaultPageSettings.Margins = currMargins;
            }
            IsPreview = false;
        }

        /// <summary>
        /// Method used to print a page of the printer document.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // Page numbers are 1-based. They also select which tile of the scaled diagram this
            // page shows.
            currentPageNum++;
            Graphics g = e.Graphics;
            Rectangle printArea = e.PageBounds;
            Rectangle pageArea = e.MarginBounds;

            // Fit modes use the tight bounds of the icons; custom scaling uses the
            // absolute-coordinate bounds instead.
            Rectangle scenarioBoundingRect = getMinBoundingRect();
            if (customScaling)
                scenarioBoundingRect = getBoundRect();

            // Built here only to measure the header height; numPages may still be the previous
            // page's value, so the string is built again after the page counts are updated.
            headerString = ScenarioToPrint.ScenarioName + " " +
                           String.Format(Params.resTranslate("page {0} of {1}"), currentPageNum, numPages);

            SizeF headerStrSize = g.MeasureString(headerString, headerFont);
            float headerWidth = headerStrSize.Width;
            float headerHeight = headerStrSize.Height;

            Rectangle pageArea2 = pageArea;  
            // If the top margin leaves less room than the header needs, the drawing area is pushed
            // down and shortened. Example: page top 0, header height 16.5 and margin top 10 give
            // diff (int)6.5 = 6, so the area starts at 16 and loses 6 from its height.
            if (pageArea2.Y < printArea.Y + headerHeight)
            {
                int diff = (int)(printArea.Y + headerHeight - pageArea2.Y);
                pageArea2 = new Rectangle(pageArea2.X, pageArea2.Y + diff, pageArea2.Width, pageArea2.Height - diff);
            }

            if (fitToOnePage)
            {
                // The smaller ratio keeps both dimensions on the page. Example: a 700×950 area
                // with a 1400×1000 diagram gives 0.5 and 0.95, so the scale is 0.5.
                double wRatio = (double)pageArea2.Width / (double)scenarioBoundingRect.Width;
                double hRatio = (double)pageArea2.Height / (double)scenarioBoundingRect.Height;
                scale = (float)Math.Min(wRatio, hRatio);
                numPages = 1;
                pagesVert = 1;
                pagesHoriz = 1;
            }
            else if (fitToWidth)
            {
                scale = (float)(pageArea2.Width / (double)scenarioBoundingRect.Width);
                float scaledHeight = scenarioBoundingRect.Height * scale;
                // Truncation plus one: a scaled height of 2000 on a 950-high area gives 3 pages,
                // and an exact 1900 also gives 3.
                numPages = (int)(scaledHeight / pageArea2.Height) + 1;
                pagesVert = numPages;
                pagesHoriz = 1;
            }
            else if (customScaling)
            {
                // The percentage is applied relative to the panel's PageBreakWidth, so 100 % maps
                // that width onto the page area's width. The page grid is rows times columns, each
                // rounded up in the same way as in fit-to-width.
                scale = (float)(customScalePercent * (pageArea2.Width / (double)ScenarioToPrint.panel2.PageBreakWidth));
                float scaledHeight = scenarioBoundingRect.Height * scale;
                float scaledWidth = scenarioBoundingRect.Width * scale;
                pagesVert = (int)(scaledHeight / pageArea2.Height) + 1;
                pagesHoriz = (int)(scaledWidth / pageArea2.Width) + 1;
                numPages = pagesVert * pagesHoriz;
            }

            
            headerString = ScenarioToPrint.ScenarioName + " " +
                           String.Format(Params.resTranslate("page {0} of {1}"), currentPageNum, numPages);

            g.DrawString(headerString, headerFont, Brushes.Black, printArea.X, printArea.Y);

            // The clip rectangle is the drawing area grown by one pixel on each side, which keeps
            // the header and the other margins clear of the diagram.
            Rectangle newClip = pageArea2;
            newClip.Location = new Point(newClip.Location.X - 1, newClip.Location.Y - 1);
            newClip.Size = new Size(newClip.Width + 2, newClip.Height + 2);
            g.SetClip(newClip, System.Drawing.Drawing2D.CombineMode.Replace);
            //Convert scenario rectangle to its origin
            g.TranslateTransform(-scenarioBoundingRect.X, -scenarioBoundingRect.Y);

            // Each transform is appended, so they apply in this order: move the bounds' corner to
            // the origin, shift by the tile offset in unscaled units, scale, then move to the
            // drawing area's corner. The tile's column is (page - 1) % pagesHoriz and its row is
            // (page - 1) / pagesHoriz; with 2 columns, page 3 is column 0, row 1.
            g.TranslateTransform(-(pageArea2.Width / scale * ((currentPageNum - 1) % pagesHoriz)),
                                 -(pageArea2.Height / scale * ((currentPageNum - 1) / pagesHoriz)),
                                 System.Drawing.Drawing2D.MatrixOrder.Append);
            //Scale
            g.ScaleTransform(scale, scale, System.Drawing.Drawing2D.MatrixOrder.Append);


            g.TranslateTransform(pageArea2.X, pageArea2.Y, System.Drawing.Drawing2D.MatrixOrder.Append);

            // Connections are drawn first, so the icons are painted over them.
            ScenarioToPrint.drawAllConnections(g);
            foreach (FrameIconComponent icon in ScenarioToPrint.panel2.Controls)
            {
                icon.DrawToPrint(g);
            }

            e.HasMorePages = false;

            if (fitToOnePage)
            {
                e.HasMorePages = false;
            }
            else if (fitToWidth || customScaling)
            {
                // More pages are requested while the count from this page's computation exceeds
                // the current page number. Fit-to-one-page always ends the job after one page.
                if (numPages > currentPageNum)
                {
                    e.HasMorePages = true;
                }
            }
            g.ResetClip();
        }
    }
}
