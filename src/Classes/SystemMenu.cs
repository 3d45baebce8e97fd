using System;
using System.Windows.Forms;

namespace FileConverter.Classes
{
    /// <summary>
    /// The system menu of a form, to which items can be appended.
    /// </summary>
    public class SystemMenu
    {
        private const int MF_STRING = 0x0;
        private const int MF_SEPARATOR = 0x800;

        private readonly IntPtr menuHandle;

        private SystemMenu(IntPtr handle)
        {
            menuHandle = handle;
        }

        /// <summary>
        /// The form whose system menu FromForm opens.
        /// </summary>
        public static Form FormInstance { get; set; }

        /// <summary>
        /// Opens the system menu of FormInstance.
        /// </summary>
        /// <returns>The system menu.</returns>
        public static SystemMenu FromForm()
        {
            IntPtr handle = SafeNativeMethods.GetSystemMenu(FormInstance.Handle, false);
            if (handle == IntPtr.Zero)
            {
                throw new NoSystemMenuException();
            }
            return new SystemMenu(handle);
        }

        /// <summary>
        /// Appends a separator line.
        /// </summary>
        public bool AppendSeparator()
        {
            return SafeNativeMethods.AppendMenu(menuHandle, MF_SEPARATOR, 0, "");
        }

        /// <summary>
        /// Appends an item that sends WM_SYSCOMMAND with the given id.
        /// </summary>
        public bool AppendMenu(int id, string text)
        {
            return SafeNativeMethods.AppendMenu(menuHandle, MF_STRING, id, text);
        }
    }
}
