/*
 * Checks AKSetting colours through a project save and load and through XMLDeserialize. Colours are
 * written as #RRGGBB attributes of setting/color, unset colours keep their defaults, and an
 * unreadable value is ignored.
 */
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using aktool;
using Calrato.Japan.Windows.AcControls.CustomControls;
using Xunit;

namespace Tests.aktool
{
    public class AKSettingTests : ClearedProgramState
    {
        [Fact]
        public void SettingColoursSurviveSaveAndLoadOfTheProject()
        {
            var doc = new AKToolDocument();
            doc.DocumentFilePath = Path.Combine(Path.GetTempPath(), "setting.akproj");
            doc.Setting = new AKSetting();
            doc.Setting.FontColorNormal = new AcColorProperty(Color.FromArgb(0x12, 0x34, 0x56));
            var stream = new MemoryStream();
            Assert.True(doc.SaveTo(stream));

            // The saved bytes are decoded as UTF-8 and any leading byte order mark is trimmed so
            // XDocument.Parse accepts the text.
            XElement color = XDocument.Parse(System.Text.Encoding.UTF8.GetString(stream.ToArray()).Trim('\uFEFF')).Root.Element("setting").Element("color");
            Assert.Equal("#123456", color.Attribute("font_color_normal").Value);
            Assert.Equal("#FF0000", color.Attribute("font_color_select").Value);
            Assert.Equal("#000000", color.Attribute("font_color_background").Value);

            var loaded = new AKToolDocument();
            // The same stream is rewound so LoadFrom reads the project just written.
            stream.Seek(0, SeekOrigin.Begin);
            loaded.LoadFrom(stream);
            // Colours are compared by ToArgb because Color equality also weighs whether a colour
            // is a named one, not only its channels.
            Assert.Equal(Color.FromArgb(0x12, 0x34, 0x56).ToArgb(), loaded.Setting.FontColorNormal.Color.ToArgb());
            Assert.Equal(Color.Red.ToArgb(), loaded.Setting.FontColorSelect.Color.ToArgb());
        }

        [Fact]
        public void AnUnreadableColourKeepsItsDefault()
        {
            var setting = new AKSetting();
            setting.XMLDeserialize(XElement.Parse("<setting><color font_color_normal=\"not a colour\" font_color_select=\"#00FF00\"/></setting>"));
            Assert.Equal(Color.White.ToArgb(), setting.FontColorNormal.Color.ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), setting.FontColorSelect.Color.ToArgb());
        }
    }
}
