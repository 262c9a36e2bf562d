/*
 * Draws exported report content onto the pages of a PDF document built with the imported PDF
 * library. Positions and sizes arrive in hundredths of an inch, and GetPoints turns them into PDF
 * points. AddPage creates each page and flushes the graphics of the page before it. Each Export
 * method draws on the current page, so AddPage must have been called first. SaveDocument flushes
 * the last page and writes the file, and Reset starts over with an empty document.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Xceed.Pdf;
using Xceed.Pdf.IO;
using Xceed.Pdf.Layout;
using Xceed.Pdf.Layout.Text;

namespace Xceed.Reporting.Paper.Render
{
	internal class PdfExporter : Exporter
	{
		private Xceed.Pdf.Document m_pdfDoc		= null;
		private Xceed.Pdf.Page  m_currentPage	= null;

		public PdfExporter() : base()
		{
			this.Reset();
		}

		/// <summary>
		/// Drops any pages built so far by replacing the document, then lets the base class reset
		/// its own state.
		/// </summary>
		public override void Reset()
		{
			m_pdfDoc = new Xceed.Pdf.Document();
			m_currentPage = null;

			base.Reset();
		}

		internal Document PdfDocument
		{
			get { return m_pdfDoc; }
		}

		/// <summary>
		/// Flushing here completes the previous page's drawing before the new page becomes current.
		/// </summary>
		public void AddPage(float width, float height)
		{
			if (m_currentPage != null)
				m_currentPage.Graphics.Flush();

			m_currentPage = m_pdfDoc.Pages.AddPage(this.GetPoints(width), this.GetPoints(height));
		}

		public void SaveDocument(string fileName)
		{
			if (m_currentPage != null)
				m_currentPage.Graphics.Flush();

			m_pdfDoc.Generate(fileName); 
		}

		public override void ExportText(bool multiline)
		{	
			// Height is taken from the bounds and marked fixed; the width is passed to DrawText
			// below.
			Xceed.Pdf.Layout.Text.Text text = new Xceed.Pdf.Layout.Text.Text();
			text.Height = this.GetPoints(this.Bounds.Height);
			text.HeightIsFixed = true;

			// Maps the System.Drawing alignments one to one onto the PDF library's alignments.
			switch(this.HorizontalAlignment)
			{
				case StringAlignment.Near:
					text.Alignment = Xceed.Pdf.Layout.TextAlignment.Near; break;
				case StringAlignment.Center:
					text.Alignment = Xceed.Pdf.Layout.TextAlignment.Center; break;
				case StringAlignment.Far:
					text.Alignment = Xceed.Pdf.Layout.TextAlignment.Far; break;
			}
			switch(this.VerticalAlignment)
			{
				case StringAlignment.Near:
					text.VerticalAlignment = Xceed.Pdf.Layout.VerticalAlignment.Near; break;
				case StringAlignment.Center:
					text.VerticalAlignment = Xceed.Pdf.Layout.VerticalAlignment.Center; break;
				case StringAlignment.Far:
					text.VerticalAlignment = Xceed.Pdf.Layout.VerticalAlignment.Far; break;
			}

			text.MultiLine = multiline;
			text.Trimming = this.Trimming;
			text.ClipPartialLines = this.ClipPartialLine;
			text.AddContent(this.Text, new Style(this.Font, this.Brush, this.Pen));

			m_currentPage.Graphics.DrawText(this.GetPoints(Bounds.X), this.GetPoints(Bounds.Y),
				this.GetPoints(Bounds.Width), text);
		}

		public override void ExportImage(string filename, System.Drawing.Image image, ImageAttributes attributes, WrapMode wrapMode, RectangleD targetBounds, RectangleD portionBounds)	
		{
			// Clips to this.Bounds, not targetBounds, for the whole draw; the finally block
			// restores the clip even if drawing throws.
			m_currentPage.Graphics.SaveClip(this.GetPoints(this.Bounds.X), this.GetPoints(this.Bounds.Y),
				this.GetPoints(this.Bounds.Width), this.GetPoints(this.Bounds.Height));

			try
			{
				// Clamp stretches the image once over targetBounds; any other wrap mode tiles it.
				if (wrapMode == WrapMode.Clamp)
				{
					m_currentPage.Graphics.DrawImage(image, this.GetPoints(targetBounds.X), this.GetPoints(targetBounds.Y),
						this.GetPoints(targetBounds.Width), this.GetPoints(targetBounds.Height));
				}
				else
				{
					// Tile size is the image's natural size: pixels times 100 over DPI gives
					// hundredths of an inch, e.g. 96 pixels at 96 DPI is 100, or 72 points.
					float wTimeSize = this.GetPoints(image.Width * 100.0 / image.HorizontalResolution);
					float hTimeSize = this.GetPoints(image.Height * 100.0 / image.VerticalResolution);

					float x1 = this.GetPoints(targetBounds.X);
					float x2 = this.GetPoints(targetBounds.Right);
					float y1 = this.GetPoints(targetBounds.Y);
					float y2 = this.GetPoints(targetBounds.Bottom);

					float h = y1;
					// Tiles start at the target's top-left and continue while their start lies
					// inside it, so the last row and column can overhang and are cut by the clip.
					while (h < y2)
					{
						float w = x1;
						while (w < x2)
						{
							m_currentPage.Graphics.DrawImage(image, w, h, wTimeSize, hTimeSize);
							w += wTimeSize;
						}
						h += hTimeSize;
					}
				}
			}
			finally
			{
				m_currentPage.Graphics.RestoreClip();
			}
		}

		public override void ExportFill()	
		{
			m_currentPage.Graphics.Brush = this.Brush;
			m_currentPage.Graphics.FillRectangle(this.GetPoints(this.Bounds.X), this.GetPoints(this.Bounds.Y),
				this.GetPoints(this.Bounds.Width), this.GetPoints(this.Bounds.Height));
		}

		public override void ExportLine(double x1, double y1, double x2, double y2)
		{
			// The pen is set only for this line and reset to null afterwards.
			m_currentPage.Graphics.Pen = this.Pen;
			m_currentPage.Graphics.DrawLine(this.GetPoints(x1), this.GetPoints(y1), this.GetPoints(x2), this.GetPoints(y2));
			m_currentPage.Graphics.Pen = null;
		}

		/// <summary>
		/// Empty space produces no PDF output.
		/// </summary>
		public override void ExportSpace()
		{			
		}		
		
		/// <summary>
		/// 72 points per inch over 100 units per inch gives 0.72, so a page 850 wide becomes 612
		/// points.
		/// </summary>
		private float GetPoints(double hundredsOfAnInch)
		{
			return (float)(hundredsOfAnInch * 0.72f);
		}
  	}
}
