using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

[System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCode]
internal sealed class Resources {
    private static System.Resources.ResourceManager resourceManager;
    private static System.Globalization.CultureInfo resourceCulture;

    internal Resources() {
    }

    internal static System.Resources.ResourceManager GetResourceManager() {
        if (resourceManager == null) {
            resourceManager = new System.Resources.ResourceManager(StringDecryptor.DecodeString(-633413158), typeof(Resources).Assembly);
        }
        return resourceManager;
    }

    internal static System.Globalization.CultureInfo GetResourceCulture() {
        return resourceCulture;
    }

    internal static void SetResourceCulture(System.Globalization.CultureInfo culture) {
        resourceCulture = culture;
    }
}
