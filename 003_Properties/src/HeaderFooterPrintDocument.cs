/*
 * Prints added visitor items as stacked bands between a header band and a footer band on each
 * page. At print start, each item from AddItem is wrapped in a PrintBand and filled once. Each
 * page then draws the header and footer and lays the bands top to bottom in the body area left
 * between them. cpgnum counts the pages printed so far, and ReplacePageNumber uses it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

public sealed class HeaderFooterPrintDocument : PrintDocument
{
	public PrintBand HeaderBand;

	public PrintBand FooterBand;

	public PrintBand data;

	private ArrayList pages;

	private int cpage;

	private int cpgnum;

	private ArrayList objs = new ArrayList();

	public Font bodyFont = new Font(StringTable.LookupString(1125034428), 10f);

	public Brush bodyBrush = Brushes.Black;

	public HeaderFooterPrintDocument()
	{
		HeaderBand = new PrintBand(null);
		FooterBand = new PrintBand(null);
		base.DefaultPageSettings.Margins.Bottom = 75;
		base.DefaultPageSettings.Margins.Left = 75;
		base.DefaultPageSettings.Margins.Right = 75;
		base.DefaultPageSettings.Margins.Top = 75;
	}

	public void ShowPrintDialog()
	{
		PrintDialog printDialog = new PrintDialog();
		printDialog.UseEXDialog = true;
		printDialog.PrinterSettings = base.PrinterSettings;
		printDialog.Document = this;
		if (printDialog.ShowDialog() == DialogResult.OK)
		{
			base.PrinterSettings = printDialog.PrinterSettings;
			Print();
		}
	}

	public void AddItem(IVisitor obj)
	{
		objs.Add(obj);
	}

	public void ClearItems()
	{
		objs.Clear();
	}

	public void ShowPrintPreview()
	{
		PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog
		{
			Document = this,
			Icon = LocalizedResources.GetAppIcon()
		};
		printPreviewDialog.ShowDialog();
		printPreviewDialog.Dispose();
	}

	protected override void OnBeginPrint(PrintEventArgs e)
	{
		// These are rebuilt and reset on every print run, so a preview followed by a print each
		// start at the first item and page 1.
		pages = new ArrayList();
		cpgnum = 0;
		cpage = 0;
		foreach (IVisitor obj in objs)
		{
			PrintBand item = new PrintBand(obj);
			pages.Add(item);
			item.Fill();
		}
	}

	protected override void OnPrintPage(PrintPageEventArgs e)
	{
		cpgnum++;
		float headerHeight = HeaderBand.Measure(this, e.Graphics);
		HeaderBand.Draw(this, e.MarginBounds.Top, e.Graphics, e.MarginBounds);
		float footerHeight = FooterBand.Measure(this, e.Graphics);
		FooterBand.Draw(this, e.MarginBounds.Bottom - footerHeight, e.Graphics, e.MarginBounds);
		// For example, with margin bounds of top 75 and height 950, a header of 40 and a footer of
		// 30, the body starts at 115 and is 880 high. The int casts truncate fractions.
		Rectangle bodyBounds = new Rectangle(e.MarginBounds.Left, (int)(e.MarginBounds.Top + headerHeight), e.MarginBounds.Width, (int)(e.MarginBounds.Height - footerHeight - headerHeight));
		float y = bodyBounds.Top;
		bool morePages = false;
		int itemsOnPage = 0;
		while (cpage < pages.Count)
		{
			PrintBand band = (PrintBand)pages[cpage];
			float height = band.Measure(this, e.Graphics);
			// The itemsOnPage check draws an over-tall band on an empty page anyway. Without it,
			// cpage would never advance and pages would repeat endlessly.
			if (y + height > bodyBounds.Bottom && itemsOnPage != 0)
			{
				morePages = true;
				break;
			}
			band.Draw(this, y, e.Graphics, bodyBounds);
			y += height;
			cpage++;
			itemsOnPage++;
		}
		e.HasMorePages = morePages;
	}

	public string ReplacePageNumber(string text)
	{
		// cpgnum was already incremented in OnPrintPage, so the placeholder becomes the 1-based
		// number of the page being printed.
		return text.Replace(StringTable.LookupString(1125004890), cpgnum.ToString());
	}

	public void ShowPageSetup()
	{
		new PageSetupDialog
		{
			EnableMetric = true,
			Document = this
		}.ShowDialog();
	}
}
