/*
 * Drives a Player on a Windows Forms timer and double-buffers its output. Load replaces the player
 * with a fresh one and allocates an off-screen bitmap of the player's size. It also hooks the
 * suite callbacks so they are forwarded to UI controls with BeginInvoke, then reports the result
 * through the load delegate. Start creates a 60 ms timer whose ticks update the player, paint it
 * into the bitmap under a lock and post the update delegate; Paint copies that bitmap out under
 * the same lock. Most public members do nothing, or return a default, while the current player is
 * disabled.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace WelteVik
{
    public class PlayerTimer : IDisposable
    {
        AutoResetEvent _hUpdateTimer = new AutoResetEvent(false);

        /// <summary>
        /// The load delegate is called directly at the end of Load; the others are posted to
        /// controls with BeginInvoke.
        /// </summary>
        public delegate void LoadFinishDelegate(bool success);
        public delegate void UpdateFinishDelegate(bool success);
        public delegate void SystemExecDelegate(String message);
        public delegate void ScriptLogDelegate(String message);

        private LoadFinishDelegate _loadFinishDelegate;
        private UpdateFinishDelegate _updateFinishDelegate;
        private ScriptLogDelegate _scriptLogDelegate;
        private SystemExecDelegate _systemExecDelegate;

        private Player _player;

        private Control _parentControl;
        private Control _logControl;
        private System.Windows.Forms.Timer _updateTimer;

        /// <summary>
        /// Frame the timer paints into and Paint copies from; locking on it keeps those two from
        /// overlapping, and a successful Load replaces it with a white bitmap sized to the new
        /// player.
        /// </summary>
        private Bitmap _2ndVram;

        /// <summary>
        /// The setter is ignored while the loaded player is disabled, so the mode changes only
        /// after a successful load.
        /// </summary>
        public Player.EnumMode Mode
        {
            get { return _player.Mode; }
            set {
               
                if ( _player != null           &&
                    !_player.Enable )
                    return;

                _player.Mode = value;
            }
        }

        public Player.EnumIndicatorPos IndicatorPos
        {
            get { return _player.IndicatorPos; }
            set {
                if ( _player != null &&
                    !_player.Enable )
                    return;

                _player.IndicatorPos = value;
            }
        }

        public bool EnableTopIndicator {
            get { return _player.EnableIndicatorTop; }
        }

        public bool EnableBottomIndicator
        {
            get { return _player.EnableIndicatorBottom; }
        }
        public int Width
        {
            get { return _player.Width; }
        }

        public int Height
        {
            get { return _player.Height; }
        }

        /// <summary>
        /// Paths kept from the last Load so ReLoad can repeat it with a new page maximum.
        /// </summary>
        private string _metaXmlFile   = "";
        private string _layoutXmlFile = "";
        private string _resourceXmlFile = "";

        /// <summary>
        /// control receives system-exec and update notices, and logControl receives script log
        /// text; both are used through BeginInvoke.
        /// </summary>
        public PlayerTimer(Control control, LoadFinishDelegate ld, UpdateFinishDelegate ud, SystemExecDelegate sed, Control logControl, ScriptLogDelegate sd)
        {
            _parentControl       = control;
            _loadFinishDelegate  = ld;
            _updateFinishDelegate= ud;
            _systemExecDelegate  = sed;
            _logControl          = logControl;
            _scriptLogDelegate   = sd;
        }

        /// <summary>
        /// Disposing only stops the timer.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

        public void Paint( Graphics gr )
        {
            if ( _player != null &&
                !_player.Enable )
                return;

            lock (_2ndVram)
            {
                gr.DrawImageUnscaled(_2ndVram, 0, 0);
            }
        }

        public void SetDateTime(DateTime dateTime)
        {
            if ( _player != null &&
                !_player.Enable )
                return;

            _player.SetDateTime(dateTime);
        }

        public int GetDesktopPageIndex()
        {
            if (_player != null &&
               !_player.Enable)
                return 0;

            return _player.GetDesktopPageIndex();
        }

        public int GetCurrentPage()
        {
            if (_player != null &&
               !_player.Enable)
                return 0;

            return _player.GetCurrentPage();
        }

        public void SetCurrentPage(int page)
        {
            if (_player != null &&
               !_player.Enable)
                return;

            _player.SetCurrentPage(page);
        }

        public int GetPageCount()
        {
            if (_player != null &&
               !_player.Enable)
                return 0;

            return _player.GetPageCount();
        }

        public int GetPageMin()
        {
            // Returns 1 rather than 0 while disabled, matching the player's default minimum.
            if (_player != null &&
               !_player.Enable)
                return 1;

            return _player.GetPageMin();
        }

        public void LButtonDown(int x, int y)
        {
            if ( _player != null &&
                !_player.Enable )
                return ;

            _player.LButtonDown(x,y);
        }

        public void LButtonUp(int x, int y)
        {
            if ( _player != null &&
                !_player.Enable)
                return;

            _player.LButtonUp(x,y);
        }

        public void MouseMove(int x, int y)
        {
            if ( _player != null &&
                !_player.Enable )
                return;

            _player.MouseMove(x, y);
        }

        public void MouseLeave()
        {
            if (_player != null &&
                !_player.Enable)
                return;

            _player.MouseLeave();
        }

        public bool Load(String dir)
        {
            // Expects meta.xml, layout.xml and resource.xml inside dir and passes 0 as the page
            // maximum.
            return  Load(dir + "\\meta.xml" , dir + "\\layout.xml" ,dir + "\\resource.xml" ,0);
        }
        public bool ReLoad(int pageMax)
        {
            return Load(_metaXmlFile, _layoutXmlFile, _resourceXmlFile, pageMax);
        }
        public bool Load(String metaXmlFile, String layoutXmlFile, String resourceXmlFile,int pageMax)
        {
            bool ret;

            _metaXmlFile = metaXmlFile;
            _layoutXmlFile = layoutXmlFile;
            _resourceXmlFile = resourceXmlFile;

            // The timer is stopped before the player is replaced, and Start must be called again
            // afterwards. A failed load leaves the new, disabled player in place, so the Enable
            // guards block later calls.
            Stop();

            _player = new Player();

            ret = _player.Load(metaXmlFile, layoutXmlFile, resourceXmlFile,pageMax );

            if ( ret )
            {

                // The bitmap is replaced only on success, so a failed load keeps the previous
                // frame.
                if (_2ndVram != null)
                {
                    _2ndVram.Dispose();
                }
                _2ndVram = new Bitmap(_player.Width, _player.Height);

                using (Graphics gr = Graphics.FromImage(_2ndVram))
                {
                    gr.FillRectangle(Brushes.White, 0, 0, _2ndVram.Width, _2ndVram.Height);
                }

                // The exec argument is dropped and only param reaches the delegate; exceptions
                // from BeginInvoke are swallowed.
                _player.SetSystemExecCB((exec, param) =>
                {
                    try
                    {
                        if (_systemExecDelegate != null)
                        {
                            _parentControl.BeginInvoke(_systemExecDelegate, param);
                        }
                    }
                    catch
                    {
                    }
                });

                _player.SetScriptLogCB((title, message) =>
                {
                    try
                    {
                        if (_scriptLogDelegate != null)
                        {
                            // Title and message are joined with no separator and end with CRLF:
                            // title "A:" and message "x" give "A:x\r\n".
                            String param = String.Format("{0}{1}\r\n", title, message);
                            _logControl.BeginInvoke(_scriptLogDelegate, param);
                        }
                    }
                    catch
                    {
                    }
                });

            }
            // Called for both outcomes, on the caller's thread.
            _loadFinishDelegate(ret);
            return ret;
        }

        public void Start()
        {

            // Any previous timer is disposed and a new one ticks every 60 ms; a Forms timer raises
            // Tick on the UI thread, so update runs there.
            Stop();

            if (_updateTimer != null)
            {
                _updateTimer.Enabled = false;
                _updateTimer.Dispose();
            }

            _updateTimer = new System.Windows.Forms.Timer();
            _updateTimer.Interval = 60;
            _updateTimer.Enabled = true;
            _updateTimer.Tick += (o, arg)=>{
                update();
            };

        }

        private void update()
        {
            // A player left disabled by a failed load has nothing to update or draw.
            if ( _player != null &&
                !_player.Enable )
                return;

            // The result is forwarded unchanged, and painting happens inside the bitmap lock so
            // Paint cannot copy a half-drawn frame.
            bool ret = _player.Update();

            lock (_2ndVram)
            {
                using (Graphics gr = Graphics.FromImage(_2ndVram))
                {
                    _player.Paint(gr);
                }
            }

            try
            {
                // Posted rather than called, and any exception from posting is ignored.
                this._parentControl.BeginInvoke(_updateFinishDelegate, ret);
            }
            catch
            {
            }
        }

        public void Stop()
        {
            // Returns at once when no timer exists, so repeated calls do nothing further.
            if ( _updateTimer == null )
                return;

            _updateTimer.Dispose();
            _updateTimer = null;
        }
    }
}
