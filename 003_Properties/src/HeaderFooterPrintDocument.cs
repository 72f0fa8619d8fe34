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
			Icon = LocalizedResources.GetIcon01()
		};
		printPreviewDialog.ShowDialog();
		printPreviewDialog.Dispose();
	}

	protected override void OnBeginPrint(PrintEventArgs e)
	{
		// Rebuilt on each print run, so a preview then a print both restart at page 1 and the
		// first item.
		pages = new ArrayList();
		cpgnum = 0;
		cpage = 0;
		foreach (IVisitor obj in objs)
		{
			PrintBand item = new PrintBand(obj);
			pages.Add(item);
			item.MakePages();
		}
	}

	protected override void OnPrintPage(PrintPageEventArgs e)
	{
		// Incremented before the bands draw, so ReplacePageNumber in header or footer text yields
		// this page's number, starting at 1.
		cpgnum++;
		float num = HeaderBand.CalcPgWH(this, e.Graphics);
		HeaderBand.DrawPage(this, e.MarginBounds.Top, e.Graphics, e.MarginBounds);
		float num2 = FooterBand.CalcPgWH(this, e.Graphics);
		FooterBand.DrawPage(this, e.MarginBounds.Bottom - num2, e.Graphics, e.MarginBounds);
		// Body area is the margin box minus header and footer heights: margin height 900, header
		// 50 and footer 40 leave 810.
		Rectangle databoundry = new Rectangle(e.MarginBounds.Left, (int)((float)e.MarginBounds.Top + num), e.MarginBounds.Width, (int)((float)e.MarginBounds.Height - num2 - num));
		float num3 = databoundry.Top;
		bool flag = false;
		int num4 = 0;
		while (cpage < pages.Count)
		{
			PrintBand printPage = (PrintBand)pages[cpage];
			float num5 = printPage.CalcPgWH(this, e.Graphics);
			// An item that does not fit moves to the next page, but a page's first item is always
			// drawn, so an oversized item cannot produce endless blank pages.
			if (num3 + num5 > databoundry.Bottom && num4 != 0)
			{
				flag = true;
				break;
			}
			printPage.DrawPage(this, num3, e.Graphics, databoundry);
			num3 += num5;
			cpage++;
			num4++;
		}
		e.HasMorePages = flag;
	}

	public string ReplacePageNumber(string text)
	{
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
