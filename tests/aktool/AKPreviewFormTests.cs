/*
 * Checks that AKPreviewForm_Log counts lines added while auto scroll was off once auto scroll is
 * turned back on, reading the count from VirtualListSize.
 */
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
                var autoScroll = Forms.Find<CheckBox>(log, "checkBox_autoScroll");
                autoScroll.Checked = false;
                log.Add("first");
                log.Add("second");
                autoScroll.Checked = true;
                var list = Forms.Find<ListView>(log, "listView1");
                Assert.Equal(2, list.VirtualListSize);
            }
        }
    }
}
