using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A picture button: it shows NormalImage, and HoverImage while the pointer is over it when one is
/// set.
/// </summary>
public class ImageButton : PictureBox
{
	private Image normalImage;

	private Image hoverImage;

	public Image NormalImage
	{
		get { return this.normalImage; }
		set
		{
			this.normalImage = value;
			this.Image = value;
		}
	}

	public Image HoverImage
	{
		get { return this.hoverImage; }
		set { this.hoverImage = value; }
	}

	protected override void OnMouseEnter(EventArgs e)
	{
		base.OnMouseEnter(e);
		if (this.hoverImage != null)
		{
			this.Image = this.hoverImage;
		}
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
		this.Image = this.normalImage;
	}
}
