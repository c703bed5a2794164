/*
 * Keeps a delegate alive under a GCHandle so the function pointer handed to native code stays
 * valid; set replaces it, clear or Dispose releases it.
 */
using System;
using System.Runtime.InteropServices;

namespace WelteVik
{
    class DelegateConverter<T> : IDisposable //must be a delegate.
    {
        GCHandle _handle;

        public void Dispose()
        {
            clear();
        }

        public DelegateConverter()
        {
        }

        public DelegateConverter(T dg)
        {
            this.set(dg);
        }

        public void clear()
        {
            if (_handle.IsAllocated)
            {
                _handle.Free();
            }
        }

        public void set(T dg)
        {
            // Frees any earlier handle first, so repeated set calls don't leak handles.
            clear();
            _handle = GCHandle.Alloc(dg);
        }

        public IntPtr getFunctionPointer()
        {
            return Marshal.GetFunctionPointerForDelegate((Delegate)_handle.Target);
        }
    }
}
