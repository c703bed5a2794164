using System.Windows.Forms;
using aktool;
using Xunit;

namespace Tests.aktool
{
    public class AKPreviewFormTests : ClearedProgramState
    {
        [Fact]
        public void TheLogScrollsToLinesAddedSinceTheLastTickWhenAutoScrollIsTurnedOn()
        {
            using (var log = new AKPreviewForm_Log(() => { }))
            {
                log.Show();
                var autoScroll = (CheckBox)log.Controls.Find("checkBox_autoScroll", true)[0];
                autoScroll.Checked = false;
                log.Add("first");
                log.Add("second");
                autoScroll.Checked = true;
                var list = (ListView)log.Controls.Find("listView1", true)[0];
                Assert.Equal(2, list.VirtualListSize);
            }
        }
    }
}
