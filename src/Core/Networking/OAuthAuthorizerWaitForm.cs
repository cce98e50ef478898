using Core.Forms;

namespace Core.Networking
{
    /// <summary>
    /// Opens the sign-in address in the browser and waits for its hand-off: closes with OK when it
    /// arrives, Cancel stops waiting.
    /// </summary>
    public class OAuthAuthorizerWaitForm : ModalForm
    {
        private readonly System.Windows.Forms.Timer _timer = new() { Interval = 500 };

        public OAuthAuthorizerWaitForm(string title, OAuthAuthorizer authorizer)
        {
            Text = title;
            ShowOkButton = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new(400, 110);
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 60, Padding = new(12), Text = "Sign in and allow access in your web browser. This window closes when that is done." });
            _timer.Tick += (sender, e) => { if (authorizer.TakeHandOff()) DialogResult = DialogResult.OK; };
            Shown += (sender, e) =>
            {
                new WebRequestor(authorizer.SignInUri).LaunchBrowser();
                _timer.Start();
            };
            Disposed += (sender, e) => _timer.Dispose();
        }
    }
}
