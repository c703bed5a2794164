using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Calrato.Japan.Windows.AcControls.Properties
{
    // クラス Resources は、既定で厳密に型指定されたリソースのクラスとして Visual Studio によって生成されました。
    // このクラスは、ツールを使用しているか、厳密に型指定されたリソースに変更を加えているのでない限り、変更しないでください
    // ResGen または Visual Studio などのツールを使用しているか、厳密に型指定されたリソースに変更を加えたのでない限り、変更しないでください。
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Calrato.Japan.Windows.AcControls.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string PropertySplineCurve
        {
            get
            {
                return ResourceManager.GetString("PropertySplineCurve", resourceCulture);
            }
        }
    }
}
