using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Core.Forms
{
   /// <summary>
   /// Dialog with OK and Cancel buttons at its bottom right: OK closes it with
   /// <see cref="DialogResult.OK"/>, Cancel (or Escape) with <see cref="DialogResult.Cancel"/>.
   /// </summary>
   public class ModalForm : BaseForm
   {
      private readonly Button _okButton = new() { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };

      public ModalForm()
      {
         CancelButton = new() { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = _okButton.Anchor };
         AcceptButton = _okButton;
         base.CancelButton = CancelButton;
         MaximizeBox = MinimizeBox = ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterParent;
      }

      /// <summary>
      /// The Cancel button, so that subclasses can hook its Click.
      /// </summary>
      [Browsable(false)]
      public new Button CancelButton { get; }

      [DefaultValue(true)]
      public bool ShowCancelButton { get; set; } = true;

      [DefaultValue(true)]
      public bool ShowOkButton { get; set; } = true;

      protected override void OnLoad(EventArgs e)
      {
         // The shown buttons line up from the bottom right corner, Cancel rightmost. Added last,
         // they also come last in the tab order.
         var right = ClientSize.Width;
         foreach (var (button, show) in new[] { (CancelButton, ShowCancelButton), (_okButton, ShowOkButton) })
         {
            if (show)
            {
               right -= button.Width + 12;
               button.Location = new(right, ClientSize.Height - button.Height - 12);
               Controls.Add(button);
            }
         }
         base.OnLoad(e);
      }
   }
}
