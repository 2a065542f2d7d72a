using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Textbausteine.Klassen
{
    /// <summary>
    /// Remembers the last foreground window of another program, so a snippet can be sent there
    /// after this program's own window had the focus.
    /// </summary>
    public static class ProcessWatcher
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr handle, out int processId);

        private static Timer _timer;

        public static IntPtr LastHandle { get; private set; } = IntPtr.Zero;

        public static void StartWatch(IntPtr handle)
        {
            LastHandle = handle;
            if (_timer != null) return;
            _timer = new Timer { Interval = 250 };
            _timer.Tick += (s, e) => Merke(GetForegroundWindow());
            _timer.Start();
        }

        private static void Merke(IntPtr handle)
        {
            if (handle == IntPtr.Zero) return;
            GetWindowThreadProcessId(handle, out var processId);
            if (processId != Process.GetCurrentProcess().Id) LastHandle = handle;
        }
    }
}
