/*
 * Runs a Player on its own below-normal-priority thread and lets UI code drive it through events.
 * Each public request stores its arguments in fields and sets one AutoResetEvent. Page and mouse
 * requests then block in EventWait until the worker sets the matching _Finish event, while load
 * and timer-driven update results come back through BeginInvoke on the given controls. The worker
 * paints each successful update into the off-screen bitmap _2ndVram, and Paint copies it out; both
 * hold a lock on that bitmap. The worker creates the Player only when it handles LOAD, and the
 * mouse methods do nothing until then.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace WelteVik
{
    public class PlayerThread : IDisposable
    {
        /// <summary>
        /// Values double as indices into _waitHandles, so their order must match that array; MAX,
        /// which is 9, gives the array its size.
        /// </summary>
        public enum HandleMode
        {
            EXIT = 0,
            LOAD,
            GET_DESKTOP_PAGE,
            SET_CURRENT_PAGE,
            LBUTTON_DOWN,
            LBUTTON_UP,
            MOUSE_MOVE,
            MOUSE_LEAVE,
            UPDATE,
            MAX
        };
        public delegate void LoadFinishDelegate(bool success);
        public delegate void UpdateFinishDelegate(bool success);
        public delegate void GetDesktopPageDelegate(int page);
        public delegate void GetCurrentPageDelegate(int page);
        public delegate void GetPageCountDelegate(int count);
        public delegate void SetCurrentPageDelegate();
        public delegate void LButtonDownDelegate();
        public delegate void LButtonUpDelegate();
        public delegate void MouseMoveDelegate();
        public delegate void MouseLeaveDelegate();
        public delegate void SystemExecDelegate(string message);
        public delegate void ScriptLogDelegate(string message);

        /// <summary>
        /// Copied onto the player by the worker at each UPDATE, so changes take effect on the next
        /// timer tick.
        /// </summary>
        public Player.EnumMode Mode { get; set; }
        public Player.EnumIndicatorPos IndicatorPos { get; set; }
        private LoadFinishDelegate _loadFinishDelegate;
        private UpdateFinishDelegate _updateFinishDelegate;
        private ScriptLogDelegate _scriptLogDelegate;
        private SystemExecDelegate _systemExecDelegate;
        private Player _player;

        /// <summary>
        /// Request events are set by the public methods and waited on by Run; the _Finish events
        /// below go the other way, set by Run and awaited by callers.
        /// </summary>
        private AutoResetEvent _hLoad = new AutoResetEvent(false);
        private AutoResetEvent _hUpdate = new AutoResetEvent(false);
        private AutoResetEvent _hExit = new AutoResetEvent(false);
        private AutoResetEvent _hGetDesktopPage = new AutoResetEvent(false);
        private AutoResetEvent _hSetCurrentPage = new AutoResetEvent(false);
        private AutoResetEvent _hLButtonDown = new AutoResetEvent(false);
        private AutoResetEvent _hLButtonUp = new AutoResetEvent(false);
        private AutoResetEvent _hMouseMove = new AutoResetEvent(false);
        private AutoResetEvent _hMouseLeave = new AutoResetEvent(false);
        private AutoResetEvent _hGetDesktopPage_Finish = new AutoResetEvent(false);
        private AutoResetEvent _hSetCurrentPage_Finish = new AutoResetEvent(false);
        private AutoResetEvent _hLButtonDown_Finish = new AutoResetEvent(false);
        private AutoResetEvent _hLButtonUp_Finish = new AutoResetEvent(false);
        private AutoResetEvent _hMouseMove_Finish = new AutoResetEvent(false);
        private AutoResetEvent _hMouseLeave_Finish = new AutoResetEvent(false);

        private AutoResetEvent[] _waitHandles;
        private Thread _thread;
        private Control _parentControl;
        private Control _logControl;
        private System.Threading.Timer _updateTimer;
        /// <summary>
        /// Off-screen frame buffer of the constructor's size. It is also the lock object shared by
        /// Paint, Load and the UPDATE handler.
        /// </summary>
        private Bitmap _2ndVram;
        private int _width;
        private int _height;

        private string _metaXmlFile;
        private string _layoutXmlFile;
        private string _resourceXmlFile;
        /// <summary>
        /// Written by SetCurrentPage on the caller's thread and by the worker after every UPDATE,
        /// so it reports whichever came last.
        /// </summary>
        private int _currentPage;
        private int _requestedPage;
        /// <summary>
        /// One shared point for all mouse requests; the worker reads it when handling the request.
        /// </summary>
        private Point _mousePt;
        private int _desktopPage;
        private int _pageCount;

        /// <summary>
        /// Read straight from the player on the caller's thread, so these need LOAD to have created
        /// it.
        /// </summary>
        public int Width
        {
            get { return _player.Width; }
        }
        public int Height
        {
            get { return _player.Height; }
        }

        /// <summary>
        /// The worker thread starts here and waits until Load or another request signals it.
        /// </summary>
        public PlayerThread(Control control, LoadFinishDelegate ld, UpdateFinishDelegate ud, SystemExecDelegate sed, Control logControl, ScriptLogDelegate sd, int width, int height)
        {
            _parentControl = control;
            _loadFinishDelegate = ld;
            _updateFinishDelegate = ud;
            _systemExecDelegate = sed;
            _logControl = logControl;
            _scriptLogDelegate = sd;
            _width = width;
            _height = height;
            _2ndVram = new Bitmap(width, height);
            // WaitAny returns the lowest index among signalled handles, so with this order EXIT
            // wins over everything and UPDATE is served last.
            _waitHandles = new AutoResetEvent[(int)HandleMode.MAX]
            {
                _hExit,
                _hLoad,
                _hGetDesktopPage,
                _hSetCurrentPage,
                _hLButtonDown,
                _hLButtonUp,
                _hMouseMove,
                _hMouseLeave,
                _hUpdate
            };
            _thread = new Thread(new ThreadStart(Run));
            _thread.Priority = ThreadPriority.BelowNormal;
            _thread.Start();
        }
        /// <summary>
        /// Stops the timer so no further UPDATE signals arrive, then signals EXIT, aborts the
        /// worker in case it is busy inside a Player call, and waits for it. _thread is set to null
        /// afterwards, so EventWait returns false.
        /// </summary>
        public void Dispose()
        {
            Stop();
            _hExit.Set();
            _thread.Abort();
            _thread.Join();
            _thread = null;
        }
        /// <summary>
        /// Copies the buffer the worker draws into during UPDATE, locked against that drawing.
        /// Before the first update it shows the white fill from Load.
        /// </summary>
        public void Paint(Graphics gr)
        {
            lock (_2ndVram)
            {
                gr.DrawImageUnscaled(_2ndVram, 0, 0);
            }
        }
        /// <summary>
        /// Calls the player directly on the caller's thread and replaces the callback that LOAD
        /// installed; it needs LOAD to have run first.
        /// </summary>
        public void SetSystemExecCB(Player.SystemExecMessage cb)
        {
            _player.SetSystemExecCB(cb);
        }
        /// <summary>
        /// Waits in 100 ms slices and returns true once the event is set; false means the worker is
        /// gone and the request was not completed.
        /// </summary>
        private bool EventWait(EventWaitHandle waitHandle)
        {
            while(!waitHandle.WaitOne(100))
            {
                // スレッド破棄時にイベントの終了を通知しないのでループを抜ける
                if (_thread == null)
                {
                    return false;
                }
                if (!_thread.IsAlive)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Maps a request kind to a printable name; any value outside the enum gives "UNKNOWN".
        /// </summary>
        private string ToString_FromHandleMode(HandleMode mode)
        {
            switch (mode)
            {
                case HandleMode.EXIT: return "EXIT";
                case HandleMode.LOAD: return "LOAD";
                case HandleMode.GET_DESKTOP_PAGE: return "GET_DESKTOP_PAGE";
                case HandleMode.SET_CURRENT_PAGE: return "SET_CURRENT_PAGE";
                case HandleMode.LBUTTON_DOWN: return "LBUTTOUN_DOWN";
                case HandleMode.LBUTTON_UP: return "LBUTTON_UP";
                case HandleMode.MOUSE_MOVE: return "MOUSE_MOVE";
                case HandleMode.MOUSE_LEAVE: return "MOUSE_LEAVE";
                case HandleMode.UPDATE: return "UPDATE";
                default: return "UNKNOWN";
            }
        }
        /// <summary>
        /// Blocks until the worker has stored _desktopPage; returns 0 if the worker has stopped.
        /// </summary>
        public int GetDesktopPageIndex()
        {
            _hGetDesktopPage.Set();
            if (!EventWait(_hGetDesktopPage_Finish))
            {
                return 0;
            }
            return _desktopPage;
        }
        /// <summary>
        /// No round trip to the worker: it returns the value left by the last UPDATE or
        /// SetCurrentPage.
        /// </summary>
        public int GetCurrentPage()
        {
            return _currentPage;
        }
        /// <summary>
        /// Setting _currentPage here makes GetCurrentPage report the new page right away, before
        /// the worker has applied it.
        /// </summary>
        public void SetCurrentPage(int page)
        {
            _currentPage = page;
            _requestedPage = page;
            _hSetCurrentPage.Set();
            EventWait(_hSetCurrentPage_Finish);
        }
        public int GetPageCount()
        {
            return _pageCount;
        }
        /// <summary>
        /// Because the call waits for the worker to finish, the worker reads _mousePt before the
        /// same caller can overwrite it with the next event.
        /// </summary>
        public void LButtonDown(int x, int y)
        {
            if (_player == null)
            {
                return;
            }
            _mousePt.X = x;
            _mousePt.Y = y;
            _hLButtonDown.Set();
            EventWait(_hLButtonDown_Finish);
        }
        public void LButtonUp(int x, int y)
        {
            if (_player == null)
            {
                return;
            }
            _mousePt.X = x;
            _mousePt.Y = y;
            _hLButtonUp.Set();
            EventWait(_hLButtonUp_Finish);
        }

        public void MouseMove(int x, int y)
        {
            if (_player == null)
            {
                return;
            }
            _mousePt.X = x;
            _mousePt.Y = y;
            _hMouseMove.Set();
            EventWait(_hMouseMove_Finish);
        }
        public void MouseLeave()
        {
            if (_player == null)
            {
                return;
            }
            _hMouseLeave.Set();
            EventWait(_hMouseLeave_Finish);
        }
        /// <summary>
        /// Clears the buffer to white and signals the worker, returning true at once; the real load
        /// result arrives later through _loadFinishDelegate. Each call makes the worker build a new
        /// Player.
        /// </summary>
        public bool Load(string metaXmlFile, string layoutXmlFile, string resourceXmlFile)
        {
            lock (_2ndVram)
            {
                using (Graphics gr = Graphics.FromImage(_2ndVram))
                {
                    gr.FillRectangle(Brushes.White, 0, 0, _2ndVram.Width, _2ndVram.Height);
                }
            }
            _metaXmlFile = metaXmlFile;
            _layoutXmlFile = layoutXmlFile;
            _resourceXmlFile = resourceXmlFile;
            _hLoad.Set();
            return true;
        }
        /// <summary>
        /// Returns true without contacting the worker; redraws come from the timer started by
        /// Start.
        /// </summary>
        public bool Update()
        {
            return true;
        }
        /// <summary>
        /// Stops any earlier timer first so only one runs. It fires immediately and then every 60
        /// ms. Ticks that arrive while the worker is busy collapse into one pending UPDATE, because
        /// an AutoResetEvent does not count repeated sets.
        /// </summary>
        public void Start()
        {
            Stop();
            _updateTimer = new System.Threading.Timer(
                (stateInfo) =>
                {
                    _hUpdate.Set();
                }, null, 0, 60);
        }
        /// <summary>
        /// Does nothing when no timer is running, so Start and Dispose can call it unconditionally.
        /// </summary>
        public void Stop()
        {
            if (_updateTimer == null)
            {
                return;
            }
            _updateTimer.Dispose();
            _updateTimer = null;
        }
        /// <summary>
        /// Worker loop: each wake-up handles exactly one request kind. EXIT, or an index outside
        /// the enum, ends the thread.
        /// </summary>
        private void Run()
        {
            while (true)
            {
                int handleNo = WaitHandle.WaitAny(_waitHandles);
                if (handleNo >= (int)HandleMode.MAX)
                {
                    return;
                }
                switch ((HandleMode)handleNo)
                {
                    case HandleMode.EXIT:
                        {
                            // スレッド終了
                            return;
                        }
                    case HandleMode.LOAD:
                        {
                            // A fresh Player per LOAD. Its callbacks post to the UI controls with
                            // BeginInvoke; the system-exec callback forwards only the parameter
                            // string, and log lines are title and message followed by CRLF.
                            _player = new Player();
                            _player.SetSystemExecCB((string exec, string param) => { try { _parentControl.BeginInvoke(_systemExecDelegate, param); } catch { } });
                            _player.SetScriptLogCB((string title, string message) => { try { _logControl.BeginInvoke(_scriptLogDelegate, string.Format("{0}{1}\r\n", title, message)); } catch { } });
                            bool res = _player.Load(_metaXmlFile, _layoutXmlFile, _resourceXmlFile, 0);
                            // BeginInvoke throws when the control has no window handle or has been
                            // disposed; the exception is swallowed so the worker keeps serving
                            // requests.
                            try
                            {
                                _pageCount = _player.GetPageCount();
                                _parentControl.BeginInvoke(_loadFinishDelegate, res);
                            }
                            catch
                            {
                            }
                        }
                        break;
                    case HandleMode.UPDATE:
                        {
                            // The mode and indicator position set on this object are handed to
                            // the player here, on its own thread, once it has loaded.
                            if (_player.Enable)
                            {
                                _player.Mode = Mode;
                                _player.IndicatorPos = IndicatorPos;
                            }
                            // The buffer is repainted only when the update succeeds, so otherwise
                            // Paint keeps showing the previous frame.
                            bool res = _player.Update();
                            if (res)
                            {
                                lock (_2ndVram)
                                {
                                    using (Graphics gr = Graphics.FromImage(_2ndVram))
                                    {
                                        _player.Paint(gr);
                                    }
                                }
                            }
                            try
                            {
                                // Refreshed on every tick so GetCurrentPage follows page changes
                                // made inside the player.
                                _currentPage = _player.GetCurrentPage();
                                _parentControl.BeginInvoke(_updateFinishDelegate, res);
                            }
                            catch
                            {
                            }
                        }
                        break;
                    case HandleMode.GET_DESKTOP_PAGE:
                        {
                            // The result is stored before the finish event is set, so
                            // GetDesktopPageIndex reads the new value once its wait returns.
                            _desktopPage = _player.GetDesktopPageIndex();
                            _hGetDesktopPage_Finish.Set();
                        }
                        break;
                    case HandleMode.SET_CURRENT_PAGE:
                        {
                            // The requested page is kept apart, so an update tick that reads the
                            // old page in the meantime cannot set it back.
                            _player.SetCurrentPage(_requestedPage);
                            _hSetCurrentPage_Finish.Set();
                        }
                        break;
                    case HandleMode.LBUTTON_DOWN:
                        {
                            // The mouse handlers forward the shared point to the player and then
                            // release the waiting caller through the matching _Finish event.
                            _player.LButtonDown(_mousePt.X, _mousePt.Y);
                            _hLButtonDown_Finish.Set();
                        }
                        break;
                    case HandleMode.LBUTTON_UP:
                        {
                            _player.LButtonUp(_mousePt.X, _mousePt.Y);
                            _hLButtonUp_Finish.Set();
                        }
                        break;
                    case HandleMode.MOUSE_MOVE:
                        {
                            _player.MouseMove(_mousePt.X, _mousePt.Y);
                            _hMouseMove_Finish.Set();
                        }
                        break;
                    case HandleMode.MOUSE_LEAVE:
                        {
                            _player.MouseLeave();
                            _hMouseLeave_Finish.Set();
                        }
                        break;
                    default:
                        return;
                }
            }
        }
    }
}
