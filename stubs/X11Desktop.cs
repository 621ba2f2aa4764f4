// Part of the UI Automation stand-in: reads and asks the X desktop through Xlib (libX11.so.6) and
// the X-Resource extension (libXRes.so.1), on a display connection of its own.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace System.Windows.Automation
{
   /// <summary>
   /// The top-level windows that the window manager lists, their titles, owners and states.
   /// </summary>
   internal static class X11Desktop
   {
      private const string LibX11 = "libX11.so.6";
      private const string LibXRes = "libXRes.so.1";
      private const int ClientMessage = 33;
      private const int SubstructureNotifyMask = 1 << 19;
      private const int SubstructureRedirectMask = 1 << 20;
      private const uint ClientIdPidMask = 1 << 1;
      private const int StateRemove = 0;
      private const int StateAdd = 1;
      private const int SourcePager = 2;

      private delegate int XErrorHandler(IntPtr display, IntPtr errorEvent);

      [StructLayout(LayoutKind.Sequential)]
      private struct XResClientIdSpec
      {
         public IntPtr client;
         public uint mask;
      }

      // An XClientMessageEvent, padded to the size of an XEvent.
      [StructLayout(LayoutKind.Sequential, Size = 192)]
      private struct XClientMessageEvent
      {
         public int type;
         public IntPtr serial;
         public int sendEvent;
         public IntPtr display;
         public IntPtr window;
         public IntPtr messageType;
         public int format;
         public IntPtr data0;
         public IntPtr data1;
         public IntPtr data2;
         public IntPtr data3;
         public IntPtr data4;
      }

      [DllImport(LibX11)]
      private static extern IntPtr XOpenDisplay(IntPtr displayName);
      [DllImport(LibX11)]
      private static extern IntPtr XDefaultRootWindow(IntPtr display);
      [DllImport(LibX11)]
      private static extern int XDefaultScreen(IntPtr display);
      [DllImport(LibX11)]
      private static extern IntPtr XInternAtom(IntPtr display, string atomName, bool onlyIfExists);
      [DllImport(LibX11)]
      private static extern int XGetWindowProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr offset,
         IntPtr length, bool delete, IntPtr requestedType, out IntPtr actualType, out int actualFormat,
         out IntPtr itemCount, out IntPtr bytesAfter, out IntPtr data);
      [DllImport(LibX11)]
      private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent,
         out IntPtr children, out int childCount);
      [DllImport(LibX11)]
      private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr eventMask,
         ref XClientMessageEvent clientMessage);
      [DllImport(LibX11)]
      private static extern int XIconifyWindow(IntPtr display, IntPtr window, int screen);
      [DllImport(LibX11)]
      private static extern int XFlush(IntPtr display);
      [DllImport(LibX11)]
      private static extern int XFree(IntPtr data);
      [DllImport(LibX11)]
      private static extern IntPtr XSetErrorHandler(XErrorHandler handler);
      [DllImport(LibXRes)]
      private static extern int XResQueryClientIds(IntPtr display, IntPtr specCount, ref XResClientIdSpec specs,
         out IntPtr idCount, out IntPtr ids);
      [DllImport(LibXRes)]
      private static extern int XResGetClientPid(IntPtr idValue);
      [DllImport(LibXRes)]
      private static extern void XResClientIdsDestroy(IntPtr idCount, IntPtr ids);

      // A window can go away between two requests: its errors are passed over, not fatal.
      private static readonly XErrorHandler IgnoreError = (display, errorEvent) => 0;
      private static readonly object Sync = new object();
      private static IntPtr _display;

      private static IntPtr Display
      {
         get
         {
            if (_display == IntPtr.Zero)
            {
               _display = XOpenDisplay(IntPtr.Zero);
               if (_display == IntPtr.Zero)
               {
                  throw new InvalidOperationException("Cannot open the X display named by DISPLAY.");
               }
               XSetErrorHandler(IgnoreError);
            }
            return _display;
         }
      }

      /// <summary>
      /// The client windows that the window manager lists in _NET_CLIENT_LIST, oldest first.
      /// </summary>
      public static IntPtr[] ClientWindows()
      {
         lock (Sync)
         {
            return ReadItems(XDefaultRootWindow(Display), "_NET_CLIENT_LIST");
         }
      }

      /// <summary>
      /// The window's title: _NET_WM_NAME, else WM_NAME.
      /// </summary>
      public static string Title(IntPtr window)
      {
         lock (Sync)
         {
            string title = ReadText(window, "_NET_WM_NAME");
            return (title.Length > 0) ? title : ReadText(window, "WM_NAME");
         }
      }

      /// <summary>
      /// The id of the process that owns the window, by the X-Resource extension; -1 when unknown.
      /// </summary>
      public static int ProcessId(IntPtr window)
      {
         lock (Sync)
         {
            XResClientIdSpec spec = new XResClientIdSpec { client = window, mask = ClientIdPidMask };
            IntPtr idCount;
            IntPtr ids;
            if (XResQueryClientIds(Display, new IntPtr(1), ref spec, out idCount, out ids) != 0)
            {
               return -1;
            }
            int processId = -1;
            // Each XResClientIdValue is a spec (16 bytes), a length and a value pointer.
            int valueSize = 2 * IntPtr.Size + 2 * IntPtr.Size;
            for (long i = 0; (i < idCount.ToInt64()) && (processId == -1); i++)
            {
               processId = XResGetClientPid(new IntPtr(ids.ToInt64() + i * valueSize));
            }
            XResClientIdsDestroy(idCount, ids);
            return processId;
         }
      }

      /// <summary>
      /// The window's X children.
      /// </summary>
      public static IntPtr[] Children(IntPtr window)
      {
         lock (Sync)
         {
            IntPtr root;
            IntPtr parent;
            IntPtr children;
            int childCount;
            if ((XQueryTree(Display, window, out root, out parent, out children, out childCount) == 0)
               || (children == IntPtr.Zero))
            {
               return new IntPtr[0];
            }
            IntPtr[] result = new IntPtr[childCount];
            Marshal.Copy(children, result, 0, childCount);
            XFree(children);
            return result;
         }
      }

      /// <summary>
      /// Reads from _NET_WM_STATE whether the window is maximized and whether it is minimized.
      /// </summary>
      public static void ReadState(IntPtr window, out bool maximized, out bool minimized)
      {
         lock (Sync)
         {
            List<IntPtr> states = new List<IntPtr>(ReadItems(window, "_NET_WM_STATE"));
            maximized = states.Contains(Atom("_NET_WM_STATE_MAXIMIZED_VERT"))
               && states.Contains(Atom("_NET_WM_STATE_MAXIMIZED_HORZ"));
            minimized = states.Contains(Atom("_NET_WM_STATE_HIDDEN"));
         }
      }

      /// <summary>
      /// Asks the window to close, as the window manager's close does: WM_DELETE_WINDOW.
      /// </summary>
      public static void Close(IntPtr window)
      {
         lock (Sync)
         {
            Send(window, window, 0, "WM_PROTOCOLS", Atom("WM_DELETE_WINDOW"), IntPtr.Zero, IntPtr.Zero);
         }
      }

      /// <summary>
      /// Asks the window manager to maximize the window, or to take its maximized state away.
      /// </summary>
      public static void SetMaximized(IntPtr window, bool maximized)
      {
         lock (Sync)
         {
            Send(XDefaultRootWindow(Display), window, SubstructureNotifyMask | SubstructureRedirectMask,
               "_NET_WM_STATE", new IntPtr(maximized ? StateAdd : StateRemove),
               Atom("_NET_WM_STATE_MAXIMIZED_VERT"), Atom("_NET_WM_STATE_MAXIMIZED_HORZ"));
         }
      }

      /// <summary>
      /// Asks the window manager to minimize the window.
      /// </summary>
      public static void Minimize(IntPtr window)
      {
         lock (Sync)
         {
            XIconifyWindow(Display, window, XDefaultScreen(Display));
            XFlush(Display);
         }
      }

      /// <summary>
      /// Asks the window manager to show and activate the window, which brings a minimized one back.
      /// </summary>
      public static void Activate(IntPtr window)
      {
         lock (Sync)
         {
            Send(XDefaultRootWindow(Display), window, SubstructureNotifyMask | SubstructureRedirectMask,
               "_NET_ACTIVE_WINDOW", new IntPtr(SourcePager), IntPtr.Zero, IntPtr.Zero);
         }
      }

      private static IntPtr Atom(string name)
      {
         return XInternAtom(Display, name, false);
      }

      private static void Send(IntPtr destination, IntPtr window, int eventMask, string messageType,
         IntPtr data0, IntPtr data1, IntPtr data2)
      {
         XClientMessageEvent message = new XClientMessageEvent
         {
            type = ClientMessage,
            window = window,
            messageType = Atom(messageType),
            format = 32,
            data0 = data0,
            data1 = data1,
            data2 = data2,
            data3 = new IntPtr(SourcePager),
         };
         XSendEvent(Display, destination, false, new IntPtr(eventMask), ref message);
         XFlush(Display);
      }

      // Items of a format-32 property are C longs, IntPtr-sized.
      private static IntPtr[] ReadItems(IntPtr window, string propertyName)
      {
         IntPtr[] items = new IntPtr[0];
         ReadProperty(window, propertyName, 32, (data, count) =>
         {
            items = new IntPtr[count];
            Marshal.Copy(data, items, 0, count);
         });
         return items;
      }

      private static string ReadText(IntPtr window, string propertyName)
      {
         string text = "";
         ReadProperty(window, propertyName, 8, (data, count) =>
         {
            byte[] bytes = new byte[count];
            Marshal.Copy(data, bytes, 0, count);
            text = Encoding.UTF8.GetString(bytes);
         });
         return text;
      }

      private static void ReadProperty(IntPtr window, string propertyName, int format, Action<IntPtr, int> read)
      {
         IntPtr actualType;
         int actualFormat;
         IntPtr itemCount;
         IntPtr bytesAfter;
         IntPtr data;
         // AnyPropertyType (0), up to 4 MB of 32-bit units.
         int status = XGetWindowProperty(Display, window, Atom(propertyName), IntPtr.Zero, new IntPtr(1 << 20),
            false, IntPtr.Zero, out actualType, out actualFormat, out itemCount, out bytesAfter, out data);
         if ((status == 0) && (data != IntPtr.Zero))
         {
            if (actualFormat == format)
            {
               read(data, itemCount.ToInt32());
            }
            XFree(data);
         }
      }
   }
}
