using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;

namespace STF101.Interop
{
    /// <summary>
    /// ComVisible(false) hides this type from COM clients, so only managed code holding an
    /// IUiService reaches these dialogs.
    /// </summary>
    [ComVisible(false)]
    public class GuiService : IUiService
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AskYesNo(string question, string title, bool defaultResult = false, MessageBoxImage image = MessageBoxImage.None)
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] SelectFiles(string title, string startDir = null, string extFilter = null)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SelectDirectory(string title, string startDir = null)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SelectDirectoryOld(string title)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PopupYesNo(string message)
        {
            return true;
        }
    }
}
