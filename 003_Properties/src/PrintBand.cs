using System.Collections;
using System.Drawing;

/// <summary>
/// One block of a HeaderFooterPrintDocument: the header, the footer, or one added item. It holds
/// the layout primitives put into it, drawn one under the other. An item's band is filled by
/// Fill, which hands the band to the item's Visit; the header and footer bands have no item
/// and are filled through AddItem directly.
/// </summary>
public sealed class PrintBand
{
	private IVisitor source;

	private ArrayList primitives = new ArrayList();

	public PrintBand(IVisitor source)
	{
		this.source = source;
	}

	public void AddItem(ILayoutEngine primitive)
	{
		primitives.Add(primitive);
	}

	public void Fill()
	{
		source.Visit(this);
	}

	/// <summary>
	/// Height of the band: the sum of its primitives' heights, 0 when it has none.
	/// </summary>
	public float Measure(HeaderFooterPrintDocument document, Graphics g)
	{
		float height = 0f;
		foreach (ILayoutEngine primitive in primitives)
		{
			height += primitive.Measure(document, g);
		}
		return height;
	}

	/// <summary>
	/// Draws the primitives from y downwards, each at the height the ones above it took.
	/// </summary>
	public void Draw(HeaderFooterPrintDocument document, float y, Graphics g, Rectangle bounds)
	{
		foreach (ILayoutEngine primitive in primitives)
		{
			primitive.Draw(document, y, g, bounds);
			y += primitive.Measure(document, g);
		}
	}
}
