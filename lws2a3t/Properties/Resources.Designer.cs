using System.Reflection;
using System.Resources;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;

namespace lws2a3t.Properties {
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
	internal class Resources {
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		internal Resources() {
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(Resources.resourceMan, null)) {
					ResourceManager resourceManager = new ResourceManager("lws2a3t.Properties.Resources", typeof(Resources).Assembly);
					Resources.resourceMan = resourceManager;
				}
				return Resources.resourceMan;
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture {
			get {
				return Resources.resourceCulture;
			}
			set {
				Resources.resourceCulture = value;
			}
		}
	}
}
