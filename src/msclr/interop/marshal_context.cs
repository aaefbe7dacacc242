/*
 * Wraps unmanaged memory so it is released through IDisposable. HGlobalString copies a string into
 * HGlobal memory as UTF-16 and writes the pointer to the caller's slot, and NativePointerHolder
 * releases an HGlobal pointer. marshal_context holds such objects in a list and disposes every
 * disposable one when it is itself disposed. Each wrapper frees its memory from Dispose or,
 * failing that, from its finalizer, and Dispose suppresses finalization so the finalizer does not
 * run afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class context_node_base
    {
        public static bool _Needs_Context = true;
    }

    internal class marshal_context : IDisposable
    {
        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        private void CleanUp()
        {
            // Entries are disposed in insertion order; those that do not implement IDisposable are
            // skipped, and the list keeps its entries after cleanup.
            foreach (object node in _clean_up_list)
            {
                IDisposable disposable = node as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                CleanUp();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public class MarshalContextMarker
        {
        }
    }

    internal class NativePointerHolder : context_node_base, IDisposable
    {
        private unsafe sbyte* _ptr;

        private unsafe void FreePointer()
        {
            Marshal.FreeHGlobal((IntPtr)_ptr);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (disposing)
            {
                Marshal.FreeHGlobal((IntPtr)_ptr);
            }
            else
            {
                FreePointer();
            }
        }

        ~NativePointerHolder()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    internal class HGlobalString : context_node_base, IDisposable
    {
        private IntPtr _ip;

        public unsafe HGlobalString(char** toObject, string fromObject)
        {
            // A null fromObject yields IntPtr.Zero, so the caller receives a null pointer and
            // FreeString later frees nothing.
            _ip = Marshal.StringToHGlobalUni(fromObject);
            *toObject = (char*)_ip.ToPointer();
        }

        private void FreeString()
        {
            if (_ip != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(_ip);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                FreeString();
            }
            else
            {
                FreeString();
            }
        }

        ~HGlobalString()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
