/*
 * Lays out one image in a printed document. Measure reports the image height as the space it
 * needs, and Draw places the image at the given y within bounds, aligned left, centered or right.
 */
using System.Drawing;

public sealed class ImageRenderer : ILayoutEngine {

    public Image image;

    public enum ImageAlignment {
        Left,
        Right,
        Center
    }

    public ImageRenderer.ImageAlignment alignment;

    public ImageRenderer(System.Drawing.Image getImage) : base() {
        image = getImage;
        alignment = ImageRenderer.ImageAlignment.Left;
    }

    public ImageRenderer(System.Drawing.Image getImage, ImageRenderer.ImageAlignment align) : base() {
        image = getImage;
        alignment = align;
    }

    public float Measure(HeaderFooterPrintDocument document, Graphics g) {
        return image.Height;
    }

    public void Draw(HeaderFooterPrintDocument document, float yLoc, Graphics g, Rectangle bounds) {
        int xloc = bounds.Left;
        switch (alignment) {
            case (ImageRenderer.ImageAlignment.Left):
                xloc = bounds.Left;
                break;
            case (ImageRenderer.ImageAlignment.Center):
                // Integer math: bounds Left 100 and Width 400 with an image 50 wide give 100 + 200
                // − 25 = 275. An odd width rounds the half down.
                xloc = (bounds.Left + bounds.Width/2)-(image.Width/2);
                break;
            case (ImageRenderer.ImageAlignment.Right):
                // Right edge 500 with an image 50 wide gives 450. An image wider than the bounds
                // starts left of them.
                xloc = (bounds.Right) - (image.Width);
                break;
        }

        g.DrawImage(image, xloc, yLoc);
    }
}
