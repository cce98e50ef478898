using Core;
using Core.Extensions;
using Core.Forms;
using Core.Models;
using Core.Networking;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace RunAnalyzer.Forms
{
    public class AboutFormBase : ModalForm
    {
        protected override void OnHandleCreated(EventArgs e)
        {
            // When Constants.IsRunMode is false, none of the named controls are filled and the
            // update button gets no handler.
            if (Constants.IsRunMode)
            {
                Text = "About " + AppInfo.Title;
                GetControl("_appTitleAndVersion").Text = (AppInfo.Title + " Version " + AppInfo.Version);
                GetControl("_copyright").Text = AppInfo.Copyright;
                PreReleaseLabel.Visible = AppInfo.PreRelease;
                // The checkbox starts out matching this build, so a pre-release build includes
                // pre-release updates unless the user clears it.
                PreReleaseCheckBox.Checked = AppInfo.PreRelease;
                GetControl("_updateButton").Click += CheckForUpdates;
            }

            base.OnHandleCreated(e);
        }

        void CheckForUpdates(object sender, EventArgs e)
        {
            ShowWaitCursor(() =>
            {
                WebRequestor requestor = new WebRequestor();
                SoftwareVersionModels softwareVersionModels = requestor.GetSoftwareVersions();

                // A null result means the fetch failed: the requestor's own exception is shown if
                // it recorded one, otherwise only the generic update error.
                if (softwareVersionModels == null)
                {
                    if (requestor.Exception != null)
                    {
                        ShowException(requestor.Exception, Constants.ErrorUpdate);
                    }
                    else
                    {
                        ShowError(Constants.ErrorUpdate);
                    }

                    return;
                }

                // A null choice falls to the else branch below and is reported as already up to
                // date.
                SoftwareVersionModel softwareVersionModel = Utility.GetBestSoftwareVersion(softwareVersionModels,
                    PreReleaseCheckBox.Checked);

                if (softwareVersionModel != null)
                {
                    string version = softwareVersionModel.Number.ToString();

                    if (softwareVersionModel.PreRelease)
                    {
                        version += " (" + PreReleaseLabel.Text + ")";
                    }

                    string notes = softwareVersionModel.Notes;

                    // A non-empty NoteItems array replaces the plain Notes text, each item
                    // appended as "* item" after EndWithDoubleCrLf(true) is called on the builder.
                    if (softwareVersionModel.NoteItems is not null && softwareVersionModel.NoteItems.Length != 0)
                    {
                        StringBuilder builder = new StringBuilder();

                        softwareVersionModel.NoteItems.Enum<string>(note =>
                        {
                            builder.EndWithDoubleCrLf(true);

                            builder.Append("* " + note);
                        });

                        notes = builder.ToString();
                    }

                    // Size uses the "N0" format, so 1234567 shows as "1,234,567" under an en-US
                    // culture.
                    DialogResult dialogResult = ShowMessageBox(
                        string.Format(Constants.SoftwareUpdateFormat, version, softwareVersionModel.Date.ToLongDateString(), softwareVersionModel.Size.ToString("N0"), notes),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dialogResult == DialogResult.Yes)
                    {
                        WebRequestor webRequestor = new WebRequestor(softwareVersionModel.DownloadUrl);

                        using (SaveFileDialog saveFileDialog = new SaveFileDialog { DefaultExt = "exe", Filter = "Setup Files|*.exe", Title = "Choose Download Location" })
                        {
                            // The suggested file name is the last segment of the download path, so
                            // a path of /files/setup.exe gives setup.exe.
                            saveFileDialog.FileName = Path.GetFileName(webRequestor.Uri!.AbsolutePath);

                            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                            {
                                if (webRequestor.DownloadFile(saveFileDialog.FileName))
                                {
                                    ShowMessageBox(Constants.UpdateOnExit);

                                    // RunOnExit is set only after DownloadFile reports success; a
                                    // failed download shows the requestor's exception instead.
                                    Constants.RunOnExit = saveFileDialog.FileName;
                                }
                                else
                                {
                                    ShowException(webRequestor.Exception!, Constants.ErrorUpdateDownload);
                                }
                            }
                        }
                    }
                }
                else
                {
                    ShowMessageBox(Constants.AlreadyUpToDate);
                }

            });
        }

        /// <summary>
        /// Both properties look the control up by name on every access rather than caching it.
        /// </summary>
        CheckBox PreReleaseCheckBox => (CheckBox)GetControl("_includePreRelease");

        Control PreReleaseLabel => GetControl("_preReleaseLabel");
    }
}
