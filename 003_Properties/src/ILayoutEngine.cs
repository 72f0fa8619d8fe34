/*
 * Layout contract: Measure returns a float size for a print document, and Draw takes a size and a
 * target rectangle.
 */
using System.Drawing;

public interface ILayoutEngine
{
    float Measure(HeaderFooterPrintDocument document, Graphics g);

    void Draw(HeaderFooterPrintDocument document, float size, Graphics g, Rectangle r);
}
