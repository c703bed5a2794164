// Stand-in for the native UISuite home-screen engine, which cannot be had here (a renderer).
// It keeps what the Player hands it (screen size, page count, home page, page maximum, current
// page, per-page wallpaper textures, date and time, callbacks), paints the current page's texture
// into the HDC it gets and turns the page on a horizontal drag. It renders nothing else.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace CLI_UISuitePlayer
{
  /// <summary>
  /// The native handle: an id into the managed table of engine states.
  /// </summary>
  internal struct UISuite
  {
    public int id;
  }

  internal static unsafe class Module1
  {
    private class State
    {
      public int width, height, pitch;
      public int pageCount = 1, homePage, pageMax = 1, currentPage;
      public Bitmap[] textures = new Bitmap[0];
      public DateTime dateTime = DateTime.Now;
      public IntPtr systemExecCB, scriptLogCB;
      public int downX;
    }

    private static readonly Dictionary<int, State> states = new Dictionary<int, State>();
    private static int nextId = 1;

    private static State Get(UISuite *ui)
    {
      State s;
      return (ui != null && states.TryGetValue(ui->id, out s)) ? s : null;
    }

    public static UISuite *CreateInstance(int w, int h, int pitch)
    {
      UISuite *ui = (UISuite *)Marshal.AllocHGlobal(sizeof(UISuite)).ToPointer();
      ui->id = nextId++;
      states[ui->id] = new State { width = w, height = h, pitch = pitch };
      return ui;
    }

    public static void FreeInstance(UISuite *ui)
    {
      State s = Get(ui);
      if (s != null)
      {
        foreach (Bitmap b in s.textures) if (b != null) b.Dispose();
        states.Remove(ui->id);
      }
      Marshal.FreeHGlobal((IntPtr)ui);
    }

    public static bool LoadInstance(UISuite *ui, char *layoutXmlFile, int pageCount, int homePage, int pageMax)
    {
      State s = Get(ui);
      if (s == null || layoutXmlFile == null || !File.Exists(new string(layoutXmlFile))) return false;
      s.pageCount = Math.Max(1, pageCount);
      s.homePage = Math.Min(Math.Max(0, homePage), s.pageCount - 1);
      s.pageMax = pageMax;
      s.currentPage = s.homePage;
      return true;
    }

    /// <summary>
    /// Paths come with backslashes: a file stream maps them under MONO_IOMAP, a Bitmap path does not.
    /// A path that cannot be read leaves its page black.
    /// </summary>
    public static void SetTextureInstance(UISuite *ui, char **textures, int count)
    {
      State s = Get(ui);
      if (s == null) return;
      s.textures = new Bitmap[count];
      for (int i = 0; i < count; i++)
      {
        string path = textures[i] == null ? "" : new string(textures[i]);
        if (path.Length == 0) continue;
        try
        {
          using (FileStream fs = File.OpenRead(path))
          using (Image img = Image.FromStream(fs))
          {
            s.textures[i] = new Bitmap(img);
          }
        }
        catch (Exception) { }
      }
    }

    /// <summary>
    /// One texture more than pages means the first slot is the common screen; page p then uses p + 1.
    /// </summary>
    private static Bitmap PageTexture(State s, int page)
    {
      int i = s.textures.Length > s.pageCount ? page + 1 : page;
      return (0 <= i && i < s.textures.Length) ? s.textures[i] : null;
    }

    public static void PaintInstance(UISuite *ui, void *hdc)
    {
      State s = Get(ui);
      if (s == null) return;
      using (Graphics g = Graphics.FromHdc((IntPtr)hdc))
      {
        Bitmap b = PageTexture(s, s.currentPage);
        if (b != null)
          g.DrawImage(b, 0, 0, s.width, s.height);
        else
          g.FillRectangle(Brushes.Black, 0, 0, s.width, s.height);
      }
    }

    public static bool UpdateInstance(UISuite *ui)
    {
      return true;
    }

    public static void LButtonDownInstance(UISuite *ui, int x, int y)
    {
      State s = Get(ui);
      if (s != null) s.downX = x;
    }

    /// <summary>
    /// A drag of more than an eighth of the width turns the page: to the left goes to the next page.
    /// </summary>
    public static void LButtonUpInstance(UISuite *ui, int x, int y)
    {
      State s = Get(ui);
      if (s == null) return;
      int dx = x - s.downX;
      if (Math.Abs(dx) > s.width / 8)
      {
        SetCurrentPageInstance(ui, s.currentPage + (dx < 0 ? 1 : -1));
      }
    }

    public static void MouseMoveInstance(UISuite *ui, int x, int y)
    {
    }

    public static int GetDesktopPageIndexInstance(UISuite *ui)
    {
      State s = Get(ui);
      return s == null ? 0 : s.homePage;
    }

    public static int GetCurrentPageIndexInstance(UISuite *ui)
    {
      State s = Get(ui);
      return s == null ? 0 : s.currentPage;
    }

    public static int GetCurrentPageInstance(UISuite *ui)
    {
      return GetCurrentPageIndexInstance(ui);
    }

    public static void SetCurrentPageInstance(UISuite *ui, int page)
    {
      State s = Get(ui);
      if (s != null) s.currentPage = Math.Min(Math.Max(0, page), s.pageCount - 1);
    }

    public static int GetPageCountInstance(UISuite *ui)
    {
      State s = Get(ui);
      return s == null ? 0 : s.pageCount;
    }

    public static void SetDateTimeInstance(UISuite *ui, int year, int month, int day, int hour, int minute, int second)
    {
      State s = Get(ui);
      if (s != null) s.dateTime = new DateTime(year, month, day, hour, minute, second);
    }

    public static void SetSystemExecCBInstance(UISuite *ui, void *cb)
    {
      State s = Get(ui);
      if (s != null) s.systemExecCB = (IntPtr)cb;
    }

    public static void SetScriptLogCBInstance(UISuite *ui, void *cb)
    {
      State s = Get(ui);
      if (s != null) s.scriptLogCB = (IntPtr)cb;
    }
  }
}
