namespace GunControl
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ImageResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ImageResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GunControl.ImageResources", typeof(ImageResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap arrow_down => (global::System.Drawing.Bitmap)ResourceManager.GetObject("arrow_down", resourceCulture);
        internal static global::System.Drawing.Bitmap circle_green => (global::System.Drawing.Bitmap)ResourceManager.GetObject("circle_green", resourceCulture);
        internal static global::System.Drawing.Bitmap circle_red => (global::System.Drawing.Bitmap)ResourceManager.GetObject("circle_red", resourceCulture);
        internal static global::System.Drawing.Bitmap Fail => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Fail", resourceCulture);
        internal static global::System.Drawing.Bitmap OTF => (global::System.Drawing.Bitmap)ResourceManager.GetObject("OTF", resourceCulture);
        internal static global::System.Drawing.Bitmap Pass => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Pass", resourceCulture);
        internal static global::System.Drawing.Bitmap plugicon => (global::System.Drawing.Bitmap)ResourceManager.GetObject("plugicon", resourceCulture);
        internal static global::System.Drawing.Bitmap Save => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Save", resourceCulture);
        internal static global::System.Drawing.Bitmap SPS_Bootloader => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SPS_Bootloader", resourceCulture);
        internal static global::System.Drawing.Bitmap SPS_Calibrate => (global::System.Drawing.Bitmap)ResourceManager.GetObject("SPS_Calibrate", resourceCulture);
        internal static global::System.Drawing.Bitmap Start => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Start", resourceCulture);
        internal static global::System.Drawing.Bitmap Stop => (global::System.Drawing.Bitmap)ResourceManager.GetObject("Stop", resourceCulture);
        internal static global::System.Drawing.Bitmap talvevex_titan_logo => (global::System.Drawing.Bitmap)ResourceManager.GetObject("talvevex_titan_logo", resourceCulture);
        internal static global::System.Drawing.Bitmap ZoomIn => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ZoomIn", resourceCulture);
        internal static global::System.Drawing.Bitmap ZoomOut => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ZoomOut", resourceCulture);
    }
}
