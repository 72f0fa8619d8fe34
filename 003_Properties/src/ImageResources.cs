using System;


/// <summary>
///   Toolbar bitmaps of the browser screens, read from the embedded ImageResources.resources
///   (compiled from ImageResources.resx by Resources.targets). Only the numbers the screens use
///   exist; the keys keep their numbers.
/// </summary>
public static class ImageResources {
    
    private static global::System.Resources.ResourceManager resourceManager;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    /// <summary>
    ///   Returns the cached ResourceManager over the embedded ImageResources.resources.
    /// </summary>
    public static		global::System.Resources.ResourceManager GetResourceManager() {
        if (resourceManager == null) {
            resourceManager = new global::System.Resources.ResourceManager("ImageResources", typeof(ImageResources).Assembly);
        }
        return resourceManager;
    }
    
    public static		System.Drawing.Bitmap GetBackImage() {
        object obj = GetResourceManager().GetObject("Bitmap01", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    public static		System.Drawing.Bitmap GetBackHoverImage() {
        object obj = GetResourceManager().GetObject("Bitmap02", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    public static		System.Drawing.Bitmap GetForwardImage() {
        object obj = GetResourceManager().GetObject("Bitmap03", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    public static		System.Drawing.Bitmap GetForwardHoverImage() {
        object obj = GetResourceManager().GetObject("Bitmap04", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    public static		System.Drawing.Bitmap GetBitmap15() {
        object obj = GetResourceManager().GetObject("Bitmap15", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    public static		System.Drawing.Bitmap GetBitmap16() {
        object obj = GetResourceManager().GetObject("Bitmap16", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    public static		System.Drawing.Bitmap GetRefreshImage() {
        object obj = GetResourceManager().GetObject("Bitmap17", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
}
