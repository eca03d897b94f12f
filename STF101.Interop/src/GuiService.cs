/*
 * Shows modal Windows dialogs behind IUiService: a WPF message box for yes/no questions, a WPF
 * file picker and a Windows Forms folder picker. Each picker returns null when the user cancels.
 * PopupYesNo and SelectDirectoryOld are thin wrappers over AskYesNo and SelectDirectory.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using STF101.Initialization;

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
            // defaultResult only chooses which button has focus, and the result is true only when
            // Yes is clicked.
            return MessageBox.Show(question, title, MessageBoxButton.YesNo, image, defaultResult ? MessageBoxResult.Yes : MessageBoxResult.No) == MessageBoxResult.Yes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] SelectFiles(string title, string startDir = null, string extFilter = null)
        {
            // A null startDir becomes an empty string, which leaves the starting folder to the
            // dialog. A filter uses "Description|pattern" pairs, and "All files|*.*" is used when
            // none is given.
            var dialog = new Microsoft.Win32.OpenFileDialog { Title = title, Multiselect = true, InitialDirectory = startDir ?? "", Filter = extFilter ?? "All files|*.*" };
            // ShowDialog returns a nullable bool, so only an explicit true counts as a choice.
            return dialog.ShowDialog() == true ? dialog.FileNames : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SelectDirectory(string title, string startDir = null)
        {
            // The Windows Forms dialog holds native resources, so using disposes it once the
            // result is read.
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog { Description = title, SelectedPath = startDir ?? "" })
            {
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SelectDirectoryOld(string title)
        {
            return SelectDirectory(title);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PopupYesNo(string message)
        {
            // The product name is used as the title, and No is the default, so pressing Enter
            // answers no.
            return AskYesNo(message, ResourceAssembly.AssemblyProduct, false, MessageBoxImage.Question);
        }
    }
}
