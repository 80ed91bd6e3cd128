namespace Talvevex.BootloaderPIC32
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Talvevex.BootloaderPIC32.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string CannotOpenFile {
            get {
                return ResourceManager.GetString("CannotOpenFile", resourceCulture);
            }
        }
        
        public static string Connected {
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        public static string FlashErased {
            get {
                return ResourceManager.GetString("FlashErased", resourceCulture);
            }
        }
        
        public static string HexFileOpened {
            get {
                return ResourceManager.GetString("HexFileOpened", resourceCulture);
            }
        }
        
        public static string ProgrammingCompleted {
            get {
                return ResourceManager.GetString("ProgrammingCompleted", resourceCulture);
            }
        }
        
        public static string TargetBootloaderVersion {
            get {
                return ResourceManager.GetString("TargetBootloaderVersion", resourceCulture);
            }
        }
        
        public static string UnableToConnectMakeSureCablePluggedIn {
            get {
                return ResourceManager.GetString("UnableToConnectMakeSureCablePluggedIn", resourceCulture);
            }
        }
        
        public static string UnableToDisconnectFromDevice {
            get {
                return ResourceManager.GetString("UnableToDisconnectFromDevice", resourceCulture);
            }
        }
        
        public static string VerificationSuccessful {
            get {
                return ResourceManager.GetString("VerificationSuccessful", resourceCulture);
            }
        }
    }
}
