using System.Drawing;
using System.Windows.Forms;
using SPiComms;
using ZedGraph;

public sealed class SeparatorItemPainter : ILayoutEngine
{
    public static string startupDataPath = string.Concat(Application.StartupPath, StringTable.LookupString(1125004714));

    public float Measure(HeaderFooterPrintDocument document, Graphics g)
    {
        return 5F;
    }
    
    public void Draw(HeaderFooterPrintDocument document, float y, Graphics g, Rectangle rect)
    {
        var pen = new Pen(document.bodyBrush, 1F);
        g.DrawLine(pen, rect.Left, y+2.0f, rect.Right, y+2.0f);
        pen.Dispose();
    }
}
