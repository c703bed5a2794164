/*
 * Wraps a native UI-suite instance, held as an unmanaged pointer, and forwards creation, painting,
 * mouse input, page navigation, the clock, textures and callbacks to the matching Module1
 * functions. Create must succeed before the other calls, because each forwarder passes m_uisuite
 * on as it is. Destroy or Dispose frees the instance and sets the pointer to null, so a later free
 * is skipped. Strings are copied into unmanaged UTF-16 buffers that live only for the length of
 * the native call.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CLI_UISuitePlayer
{
  public delegate void SystemExecDelg(string exec, string param);

  public unsafe class Player : IDisposable
  {
    public Player()
    {
      m_uisuite = null;
      m_cbDelg = null;
      m_cbPtr = IntPtr.Zero;
      m_isDrag = false;
    }

    private unsafe void DestroyInstance()
    {
      if (m_uisuite != null)
      {
        Module1.FreeInstance(m_uisuite);
        m_uisuite = null;
      }
    }

    public unsafe bool Create(int w, int h, int pitch)
    {
      // A null result means creation failed, and the method returns false.
      m_uisuite = Module1.CreateInstance(w, h, pitch);
      return m_uisuite != null;
    }

    public unsafe void Destroy()
    {
      if (m_uisuite != null)
      {
        Module1.FreeInstance(m_uisuite);
        m_uisuite = null;
      }
    }
    
    /// <summary>
    /// GetHdc locks the Graphics object, so nothing may draw through gr until ReleaseHdc has run
    /// after the native paint.
    /// </summary>
    public unsafe void Paint(Graphics gr)
    {
      IntPtr h = gr.GetHdc();
      Module1.PaintInstance (m_uisuite, (void *)h);
      gr.ReleaseHdc();
    }

    public unsafe bool Update()
    {
      return Module1.UpdateInstance(m_uisuite);
    }
    
    public unsafe bool Load(string layoutXmlFile, string resourceXmlFile, int pageCount, int homePage, int pageMax)
    {
      // The buffer is freed as soon as LoadInstance returns.
      char *layoutPath = (char *) Marshal.StringToHGlobalUni(layoutXmlFile).ToPointer();
      bool r = Module1.LoadInstance(m_uisuite, layoutPath, pageCount, homePage, pageMax);
      Marshal.FreeHGlobal((IntPtr) layoutPath);
      return r;
    }
    
    public unsafe void LButtonDown(int x, int y)
    {
      // The flag records that a press was seen, so LButtonUp only forwards a release that follows
      // it. For example, a release whose press began outside the window is dropped.
      m_isDrag = true;
      Module1.LButtonDownInstance (m_uisuite, x, y);
    }

    public unsafe void LButtonUp(int x, int y)
    {
      if (m_isDrag) {
        m_isDrag = false;
        Module1.LButtonUpInstance (m_uisuite, x, y);
      }
    }
    
    public unsafe void MouseMove(int x, int y)
    {
      Module1.MouseMoveInstance (m_uisuite, x, y);
    }
    
    public unsafe int GetDesktopPageIndex ()
    {
      return Module1.GetDesktopPageIndexInstance (m_uisuite);
    }

    public unsafe int GetCurrentPageIndex ()
    {
      return Module1.GetCurrentPageIndexInstance (m_uisuite);
    }

    public unsafe int GetCurrentPage ()
    {
      return Module1.GetCurrentPageInstance (m_uisuite);
    }

    public unsafe void SetCurrentPage (int page)
    {
      Module1.SetCurrentPageInstance (m_uisuite, page);
    }

    public unsafe int GetPageCount ()
    {
      return Module1.GetPageCountInstance (m_uisuite);
    }
    
    public unsafe void SetDateTime (DateTime dateTime)
    {
      // The date goes across as six separate integers, with Month in the range 1 to 12.
      // Milliseconds and Kind are not passed.
      Module1.SetDateTimeInstance (m_uisuite, dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
    }

    public unsafe void SetSystemExecCB (IntPtr cb)
    {
      // Keeps the pointer that was handed to the native instance.
      m_cbPtr = cb;
      Module1.SetSystemExecCBInstance (m_uisuite, (void *)cb);
    }

    public unsafe void SetScriptLogCB (IntPtr cb)
    {
      Module1.SetScriptLogCBInstance (m_uisuite, (void *)cb);
    }

    public unsafe void SetTexture (string[] textures, int count)
    {
      // Each path is a null-terminated UTF-16 copy in unmanaged memory, freed after the native call.
      char **texturePaths = (char **) Marshal.AllocHGlobal(sizeof(char *) * count).ToPointer();
      // The copy count comes from count, not from textures.Length, so count must not exceed the
      // array length.
      for (int i = 0; i < count; i++)
      {
        texturePaths[i] = (char *) Marshal.StringToHGlobalUni(textures[i]).ToPointer();
      }
      Module1.SetTextureInstance (m_uisuite, texturePaths, count);
      for (int i = 0; i < count; i++)
      {
        Marshal.FreeHGlobal((IntPtr) texturePaths[i]);
      }
      Marshal.FreeHGlobal((IntPtr) texturePaths);
    }

    protected virtual unsafe void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Setting the pointer to null means a repeated Dispose frees nothing a second time.
        if (m_uisuite != null)
        {
          Module1.FreeInstance(m_uisuite);
          m_uisuite = null;
        }
      }
    }
    
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }  
  
    
    private UISuite *m_uisuite;
    private SystemExecDelg m_cbDelg;
    private IntPtr m_cbPtr;
    private bool m_isDrag;
  }
}
