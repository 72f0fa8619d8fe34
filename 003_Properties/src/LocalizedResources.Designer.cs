using System;


/// <summary>
///   Classe de ressource fortement typée pour la recherche de chaînes localisées, etc.
/// </summary>
public static class LocalizedResources {
    
    private static global::System.Resources.ResourceManager resourceManager;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    /// <summary>
    ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
    /// </summary>
    public static		global::System.Resources.ResourceManager GetResourceManager() {
        if (resourceManager == null) {
            resourceManager = global::System.Resources.ResourceManager.CreateFileBasedResourceManager(StringTable.LookupString(1125035943), StringTable.LookupString(1125035955), null);
        }
        return resourceManager;
    }
    
    /// <summary>
    ///   Retourne la culture utilisée pour toutes les recherches de ressources de cette classe.
    /// </summary>
    public static		global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }
    
    /// <summary>
    ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
    ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
    /// </summary>
    public static		void SetCulture(global::System.Globalization.CultureInfo culture) {
        resourceCulture = culture;
    }
    
    public static		string GetString01() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035964), resourceCulture);
    }
    
    public static		string GetString02() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035930), resourceCulture);
    }
    
    public static		string GetString03() {
        return GetResourceManager().GetString(StringTable.LookupString(1125036008), resourceCulture);
    }
    
    public static		string GetString04() {
        return GetResourceManager().GetString(StringTable.LookupString(1125036029), resourceCulture);
    }
    
    public static		string GetString05() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035986), resourceCulture);
    }
    
    public static		string GetString06() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035815), resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static		System.Drawing.Bitmap GetMainBackground() {
        object obj = GetResourceManager().GetObject(StringTable.LookupString(1125035828), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static		System.Drawing.Bitmap GetButtonImage() {
        object obj = GetResourceManager().GetObject(StringTable.LookupString(1125035787), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    public static		string GetString07() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035798), resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static		System.Drawing.Bitmap GetScreenBackground() {
        object obj = GetResourceManager().GetObject(StringTable.LookupString(1125035876), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    public static		string GetString08() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035894), resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static		System.Drawing.Bitmap GetImage04() {
        object obj = GetResourceManager().GetObject(StringTable.LookupString(1125035850), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    public static		string GetString09() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035865), resourceCulture);
    }
    
    public static		string GetString10() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035696), resourceCulture);
    }
    
    public static		string GetString11() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035654), resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static		System.Drawing.Bitmap GetImage05() {
        object obj = GetResourceManager().GetObject(StringTable.LookupString(1125035745), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static		System.Drawing.Bitmap GetImage06() {
        object obj = GetResourceManager().GetObject(StringTable.LookupString(1125035758), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    public static		string GetString12() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035775), resourceCulture);
    }
    
    public static		string GetString13() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035737), resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static		System.Drawing.Bitmap GetImage07() {
        object obj = GetResourceManager().GetObject(StringTable.LookupString(1125035574), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static		System.Drawing.Bitmap GetImage08() {
        object obj = GetResourceManager().GetObject(StringTable.LookupString(1125035532), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    public static		string GetString14() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035623), resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static		System.Drawing.Bitmap GetImage09() {
        object obj = GetResourceManager().GetObject(StringTable.LookupString(1125035645), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static		System.Drawing.Bitmap GetImage10() {
        object obj = GetResourceManager().GetObject(StringTable.LookupString(1125035607), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Bitmap.
    /// </summary>
    public static		System.Drawing.Bitmap GetImage11() {
        object obj = GetResourceManager().GetObject(StringTable.LookupString(1125035432), resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
    }
    
    public static		string GetString15() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035395), resourceCulture);
    }
    
    public static		string GetString16() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035404), resourceCulture);
    }
    
    public static		string GetString17() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035490), resourceCulture);
    }
    
    public static		string GetString18() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035504), resourceCulture);
    }
    
    public static		string GetString19() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035468), resourceCulture);
    }
    
    public static		string GetString20() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035310), resourceCulture);
    }
    
    public static		string GetString21() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035267), resourceCulture);
    }
    
    public static		string GetString22() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035280), resourceCulture);
    }
    
    public static		string GetString23() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035365), resourceCulture);
    }
    
    public static		string GetString24() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035386), resourceCulture);
    }
    
    public static		string GetString25() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035348), resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource localisée de type System.Drawing.Icon.
    /// </summary>
    public static		System.Drawing.Icon GetAppIcon() {
        object obj = GetResourceManager().GetObject(StringTable.LookupString(1125035183), resourceCulture);
        return ((System.Drawing.Icon)(obj));
    }
    
    public static		string GetString26() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035192), resourceCulture);
    }
    
    public static		string GetString27() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035149), resourceCulture);
    }
    
    public static		string GetString28() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035234), resourceCulture);
    }
    
    public static		string GetString29() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035255), resourceCulture);
    }
    
    public static		string GetString30() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035221), resourceCulture);
    }
    
    public static		string GetString31() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035048), resourceCulture);
    }
    
    public static		string GetString32() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035019), resourceCulture);
    }
    
    public static		string GetString33() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035032), resourceCulture);
    }
    
    public static		string GetButtonTextColor() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035126), resourceCulture);
    }
    
    public static		string GetButtonHoverColor() {
        return GetResourceManager().GetString(StringTable.LookupString(1125035080), resourceCulture);
    }
    
    public static		string GetLabelColor() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034921), resourceCulture);
    }
    
    public static		string GetTitleColor() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034941), resourceCulture);
    }
    
    public static		string GetString38() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034900), resourceCulture);
    }
    
    public static		string GetString39() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034988), resourceCulture);
    }
    
    public static		string GetString40() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034945), resourceCulture);
    }
    
    public static		string GetString41() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034784), resourceCulture);
    }
    
    public static		string GetString42() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034754), resourceCulture);
    }
    
    public static		string GetMenuColor() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034780), resourceCulture);
    }
    
    public static		string GetMenuHoverColor() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034864), resourceCulture);
    }
    
    public static		string GetString45() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034835), resourceCulture);
    }
    
    public static		string GetString46() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034845), resourceCulture);
    }
    
    public static		string GetString47() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034684), resourceCulture);
    }
    
    public static		string GetString48() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034653), resourceCulture);
    }
    
    public static		string GetString49() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034695), resourceCulture);
    }
    
    public static		string GetString50() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034530), resourceCulture);
    }
    
    public static		string GetString51() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034499), resourceCulture);
    }
    
    public static		string GetString52() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034517), resourceCulture);
    }
    
    public static		string GetString53() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034610), resourceCulture);
    }
    
    public static		string GetString54() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034564), resourceCulture);
    }
    
    public static		string GetString55() {
        return GetResourceManager().GetString(StringTable.LookupString(1125034407), resourceCulture);
    }
    
    /// <summary>
    ///   Recherche une ressource de la police Police de caractère localisée.
    /// </summary>
    public static		System.Drawing.Font GetMenuFont() {
        global::System.Drawing.Font obj = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 24F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        return GetFontOrDefault(StringTable.LookupString(1125034376), obj);
    }
    
    /// <summary>
    ///   Recherche une ressource de la police Police de caractère localisée.
    /// </summary>
    public static		System.Drawing.Font GetButtonFont() {
        global::System.Drawing.Font obj = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        return GetFontOrDefault(StringTable.LookupString(1125034397), obj);
    }
    
    /// <summary>
    ///   Recherche une ressource de la police Police de caractère localisée.
    /// </summary>
    public static		System.Drawing.Font GetMessageFont() {
        global::System.Drawing.Font obj = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 18F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        return GetFontOrDefault(StringTable.LookupString(1125034476), obj);
    }
    
    /// <summary>
    ///   Recherche une ressource de la police Police de caractère localisée.
    /// </summary>
    public static		System.Drawing.Font GetLabelFont() {
        global::System.Drawing.Font obj = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 12F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        return GetFontOrDefault(StringTable.LookupString(1125034436), obj);
    }
    
    /// <summary>
    ///   Recherche une ressource de la police Police de caractère localisée.
    /// </summary>
    public static		System.Drawing.Font GetFont05() {
        global::System.Drawing.Font obj = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 14F, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        return GetFontOrDefault(StringTable.LookupString(1125034457), obj);
    }
    
    /// <summary>
    ///   Recherche une ressource de la police Police de caractère localisée.
    /// </summary>
    public static		System.Drawing.Font GetFont06() {
        global::System.Drawing.Font obj = new global::System.Drawing.Font(StringTable.LookupString(1125034428), 24F, global::System.Drawing.FontStyle.Bold, global::System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
        return GetFontOrDefault(StringTable.LookupString(1125034284), obj);
    }
    
    /// <summary>
    ///   Recherche une valeur booléenne localisée. 
    /// </summary>
    public static		bool GetFlag01() {
        return GetBooleanOrDefault(StringTable.LookupString(1125034300), false);
    }
    
    /// <summary>
    ///   Recherche une valeur booléenne localisée. 
    /// </summary>
    public static		bool GetFlag02() {
        return GetBooleanOrDefault(StringTable.LookupString(1125034266), false);
    }
    
    public static				global::System.Drawing.Font GetFontOrDefault(string name, global::System.Drawing.Font defaultFont) {
        global::System.Drawing.Font result;
        string value = GetResourceManager().GetString(name, resourceCulture);
        if ((value != null)) {
            global::System.Drawing.FontConverter converter = new global::System.Drawing.FontConverter();
            try {
                result = ((global::System.Drawing.Font)(converter.ConvertFromInvariantString(value)));
                defaultFont.Dispose();
            } catch (global::System.NotSupportedException) {
                result = defaultFont;
            }
        } else {
            result = defaultFont;
        }
        return result;
    }
    
    public static				bool GetBooleanOrDefault(string name, bool defaultValue) {
        bool result;
        string value = GetResourceManager().GetString(name, resourceCulture);
        if ((value != null)) {
            string upper = value.ToUpperInvariant();
            if (((((upper == StringTable.LookupString(1125034359)) 
                        || (upper == StringTable.LookupString(1125034367))) 
                        || (upper == StringTable.LookupString(1125034308))) 
                        || (upper == StringTable.LookupString(1125034316))) 
                        || (upper == StringTable.LookupString(1125034330))) {
                result = true;
            } else {
                if (((((upper == StringTable.LookupString(1125034146)) 
                            || (upper == StringTable.LookupString(1125034154))) 
                            || (upper == StringTable.LookupString(1125034166))) 
                            || (upper == StringTable.LookupString(1125034174))) 
                            || (upper == StringTable.LookupString(1125034117))) {
                    result = false;
                } else {
                    result = defaultValue;
                }
            }
        } else {
            result = defaultValue;
        }
        return result;
    }
}
