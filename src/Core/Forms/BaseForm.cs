using Core.Collections;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Core.Forms
{
   /// <summary>
   /// Form with the program's message boxes (captioned <see cref="AppInfo.Title"/>), wait cursor
   /// and control look-ups.
   /// </summary>
   public class BaseForm : Form
   {
      /// <summary>
      /// Shows and paints the form at once, moved inside the working area of its screen.
      /// </summary>
      public void EnsureVisible()
      {
         var area = Screen.GetWorkingArea(this);
         Location = new(Math.Max(area.Left, Math.Min(Left, area.Right - Width)), Math.Max(area.Top, Math.Min(Top, area.Bottom - Height)));
         // Called from OnLoad, where Mono already counts the form as visible before its window is
         // shown: hiding it first makes Show show the window. Pending messages map and paint it.
         Hide();
         Show();
         Application.DoEvents();
      }

      /// <summary>
      /// Finds a control by name at any depth; null when there is none.
      /// </summary>
      public Control? GetControl(string name) => Controls.Find(name, true).FirstOrDefault();

      /// <summary>
      /// The text box's text, trimmed when <paramref name="trim"/> is true; null when empty.
      /// </summary>
      public static string? GetText(TextBox textBox, bool trim)
      {
         var text = textBox.Text;
         Utility.StringOrNull(ref text, trim);
         return text;
      }

      public static void ShowError(IWin32Window? owner, string message) => ShowMessageBox(owner, message, MessageBoxButtons.OK, MessageBoxIcon.Error);

      public void ShowError(string message) => ShowError(this, message);

      /// <summary>
      /// Shows all of the messages in one error box; nothing when there are none.
      /// </summary>
      public void ShowErrors(Errors errors)
      {
         if (errors.HasErrors)
         {
            ShowError(errors.ToString()!);
         }
      }

      /// <summary>
      /// Shows the message and offers the exception's details, then offers to copy them with the
      /// developer's contact information.
      /// </summary>
      public static void ShowException(IWin32Window? owner, Exception ex, string message)
      {
         if (ShowMessageBox(owner, message + Constants.DoubleCrLf + Constants.ExceptionPrompt, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
         {
            var details = message + Constants.DoubleCrLf + ex;
            if (ShowMessageBox(owner, details + Constants.DoubleCrLf + Constants.ExceptionPromptClipboard, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
               ClipboardManager.Copy(details + Constants.DoubleCrLf + Constants.ExceptionContact);
            }
         }
      }

      public void ShowException(Exception ex, string message) => ShowException(this, ex, message);

      public static DialogResult ShowMessageBox(IWin32Window? owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Information) =>
         MessageBox.Show(owner, text, AppInfo.Title, buttons, icon);

      public DialogResult ShowMessageBox(string text, MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Information) =>
         ShowMessageBox(this, text, buttons, icon);

      /// <summary>
      /// Runs <paramref name="callback"/> under the wait cursor, then restores the cursor (and the
      /// form's Enabled state); exceptions pass to the caller.
      /// </summary>
      /// <param name="disableForm">True disables the form while the callback runs; false keeps it
      /// usable, for callbacks that pump messages or open dialogs.</param>
      public void ShowWaitCursor(Action callback, bool disableForm = false)
      {
         var (useWaitCursor, enabled) = (UseWaitCursor, Enabled);
         UseWaitCursor = true;
         Enabled = enabled && !disableForm;
         try
         {
            callback();
         }
         finally
         {
            (UseWaitCursor, Enabled) = (useWaitCursor, enabled);
         }
      }
   }
}
