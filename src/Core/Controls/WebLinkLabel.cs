using Core.Networking;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Core.Controls
{
   public class WebLinkLabel : LinkLabel
   {
      [DefaultValue(true)]
      public bool AutoLaunchBrowser { get; set; } = true;

      public Uri GetUri()
      {
         var uri = WebRequestor.BaseUri;
         var url = Url;
         if (Utility.StringOrNull(ref url, true))
         {
            if (!url.StartsWith("http://") && !url.StartsWith("https://"))
            {
               url = "http://" + url;
            }
            uri = new Uri(url);
         }
         return uri;
      }

      protected override void OnLinkClicked(LinkLabelLinkClickedEventArgs e)
      {
         // With AutoLaunchBrowser off, the link only raises LinkClicked through the base call.
         if (AutoLaunchBrowser)
         {
            new WebRequestor(GetUri()).LaunchBrowser();
         }
         base.OnLinkClicked(e);
      }

      [DefaultValue(null)]
      public string? Url { get; set; } = null;
   }
}
