using System;
using System.Drawing;
using System.Drawing.Printing;

namespace SimMan
{
   /*
 * This class derives from System.Drawing.Printing.PrintDocument. 
 * It's used to print scenario comments.
 */
	public class CommentPrintDocument:PrintDocument 
	{
       
		private ScenEdit ScenarioToPrint;
		private Font headerFont = new Font("tahoma", 10);
		private Brush commentBrush = Brushes.Black;
        private Font commentFont = new Font("tahoma", 12);
		private int currentIndexInStringArray;
		private string[] lines = null ;
		private Margins originalMargins;
	
		#region Constructor
		/*
		 * The constructor sets the ScenarioToPrint field to the passed
		 * parameter. It also sets the document margins.
		 */
		public CommentPrintDocument(ScenEdit _scenario)
		{
			ScenarioToPrint = _scenario;
			DefaultPageSettings.Margins = new Margins(30,30,30,30);
		}
		#endregion

		#region Print Event Methods

		/// <summary>
		/// Runs once per print job. It splits the comments into lines and shifts the margins by the
		/// printer's unprintable strips.
		/// </summary>
		protected override void OnBeginPrint(PrintEventArgs e) 
		{	
			//Splits the scenario comments into a string array on every occurance of the specified char ('\n')
			lines = ScenarioToPrint.getScenarioComments().Split(Convert.ToChar("\n"));
			int noOfLines = lines.Length;
			Graphics pmg = DefaultPageSettings.PrinterSettings.CreateMeasurementGraphics();
			IntPtr hdc = pmg.GetHdc();
			// physical offsset (x, y) measured in device cap
			int px = Win32.GetDeviceCaps(hdc.ToInt32(), Win32.PHYSICALOFFSETX);
			int py = Win32.GetDeviceCaps(hdc.ToInt32(), Win32.PHYSICALOFFSETY);
			// size of paper in mm
			int width = Win32.GetDeviceCaps(hdc.ToInt32(), Win32.HORZSIZE); 
			int height = Win32.GetDeviceCaps(hdc.ToInt32(), Win32.VERTSIZE);
			// actual size of physical page size
			int pwidth = Win32.GetDeviceCaps(hdc.ToInt32(), Win32.PHYSICALWIDTH);
			int pheight = Win32.GetDeviceCaps(hdc.ToInt32(), Win32.PHYSICALHEIGHT);
			pmg.ReleaseHdc(hdc);

			// printer's margin left unit = 1/100 inch, measured in device cap
			int mdLeft = (int)((float)px/pmg.DpiX*100); 
			// printer's margin top unit = 1/100 inch, measured in device cap
			int mdTop = (int)((float)py/pmg.DpiY*100); 
			// printer's margin right unit = 1/100 inch, measured in device cap
			int mdRight = (int)(pwidth/pmg.DpiX*100) - mdLeft - (int)(width / 0.254f);
			// printer's margin bottom unit = 1/100 inch, measured in device cap
			int mdBottom = (int)(pheight/pmg.DpiY*100) - mdTop - (int)(height / 0.254f);

			// Modifications the margins set in the printing dialog relatively to the printer's physical margins
			originalMargins = DefaultPageSettings.Margins;
			Margins margins = (Margins)originalMargins.Clone();
			margins.Right += mdLeft + mdRight;
			margins.Bottom += mdTop + mdBottom;
			// Clamped at zero, so a margin smaller than the printer's offset never goes negative.
			if (mdLeft > margins.Left)
				margins.Left = 0;
			else
				margins.Left -= mdLeft;
			if (mdTop > margins.Top)
				margins.Top = 0;
			else
				margins.Top -= mdTop;

			// sets the new scaled designated margins
			DefaultPageSettings.Margins = margins;
		}

		/// <summary>
		/// Puts back the margins the print job started with.
		/// </summary>
		protected override void OnEndPrint(PrintEventArgs e)
		{
			if (originalMargins != null)
				DefaultPageSettings.Margins = originalMargins;
			base.OnEndPrint(e);
		}

		/* This method is called once for every page that is printed.
		 * The e.HasMorepages property is set to true if there are 
		 * more lines to print.
		 */
		protected override void OnPrintPage(PrintPageEventArgs e) 
		{
			// currentIndexInStringArray survives between calls, so each page resumes at the first
			// line the previous page did not print.
			int linesPerPage = 0;
			float leftMargin = e.MarginBounds.Left;
			float topMargin = e.MarginBounds.Top; 
			float yPos = 0;
			float availableHeightForPage = e.MarginBounds.Height;
			float heightOfOneLine = commentFont.GetHeight(e.Graphics);

			// Calculates the number of lines-per-page that the document can fit.
			float noOfLinesFitToPage = availableHeightForPage / commentFont.GetHeight(e.Graphics);

			string line = null;

			yPos = topMargin;
            
			// Prints each line until end of comment is reached or the page is full
			while (currentIndexInStringArray < lines.Length)
			{
				line=lines[currentIndexInStringArray];
				int charNo = line.Length;

				//Calculate line width
				float widthOfLine = e.Graphics.MeasureString(line,commentFont).Width;
				// Gives the rows this line needs once wrapped. A width of 1500 in a 700-wide
				// margin gives 2.14, which truncates to 2, plus 1 makes 3. An empty line measures
				// 0 and counts as one row.
				int noOfLinesWhenWrapped = (int)((widthOfLine / e.MarginBounds.Width)) + 1;

				// If all the wrapped rows of a line do not fit, the whole line moves to the next
				// page, so a line is never split across pages.
				if (charNo == 0)
				{
					// Check for new line on page
					if (linesPerPage + noOfLinesWhenWrapped > noOfLinesFitToPage)
					{
						break;
					}
						
					yPos += heightOfOneLine;
					linesPerPage++;
					currentIndexInStringArray++;
				}
				else
				{
					double avgCharWidth = widthOfLine / charNo;
			
					// Check for new line on page
					if (linesPerPage > 0 && linesPerPage + noOfLinesWhenWrapped > noOfLinesFitToPage)
					{
						break;
					}
					
					// Wrap line if it's too long
					if (widthOfLine > e.MarginBounds.Width) 
					{
						// The count rests on the average character width, and one character is
						// held back as slack.
						int noOfCharactersFittedOnLine = (int)(e.MarginBounds.Width / avgCharWidth) - 1;
						int end = noOfCharactersFittedOnLine;
						int start = 0; 
						while(start < line.Length)
						{
							// end is clamped to the line length, so the last chunk takes only what
							// remains.
							string localLine = line.Substring(start, end - start);
							e.Graphics.DrawString(localLine,commentFont, commentBrush, leftMargin, yPos);
							start += localLine.Length;
							end += noOfCharactersFittedOnLine;
							if (end > line.Length)
								end = line.Length;
							yPos += heightOfOneLine;
							linesPerPage++;
						}
						currentIndexInStringArray++;
						
					} 
					else
					{
						e.Graphics.DrawString(line,commentFont, commentBrush, leftMargin, yPos);
						yPos += heightOfOneLine;
						linesPerPage++;
						currentIndexInStringArray++;
					}
				}
			}
			
			//If more lines exist, print another page.
			if (currentIndexInStringArray != lines.Length && line != null)
				e.HasMorePages = true;
			else
			{
				e.HasMorePages = false;
				// Resetting here makes printing the same document again start from the first line.
				currentIndexInStringArray = 0;
			}
		}
		#endregion
	}

}
