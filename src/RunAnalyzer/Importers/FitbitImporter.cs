/*
 * Downloads activities from a remote account over OAuth and imports the TCX export of each one. It
 * reads the profile first, so that the start date can move forward to the account creation date.
 * It then requests the activity list in ascending order, 100 per page, and follows the pagination
 * link until none remains or the import is cancelled. Each entry that has a TCX link, a qualifying
 * name and an in-range date is downloaded with the current access token and parsed by ImportTcx
 * under the database's save callback. ValidateCallResult runs after each request and throws on a
 * 429, a requestor exception or a missing result, which aborts the whole import.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json.Serialization;
using Core;
using Core.Exceptions;
using Core.Extensions;
using Core.Networking;
using RunAnalyzer.Data;

namespace RunAnalyzer.Importers;

public class FitbitImporter : ImporterBase
{
    /// <summary>
    /// Base of every user-scoped data URL that GetRequestor builds.
    /// </summary>
    const string ApiUrl = "https://api.fitbit.com/";
    const string ClientSecret = "YOUR_FITBIT_CLIENT_SECRET";
    const string ClientID = "YOUR_FITBIT_CLIENT_ID";

    /// <summary>
    /// The authorizer gets the authorization page, the token endpoint and four access scopes.
    /// </summary>
    public FitbitImporter() : base(new OAuthAuthorizer("https://www.fitbit.com/oauth2/authorize?response_type=code&client_id=YOUR_FITBIT_CLIENT_ID&prompt=consent",
                                                       new Uri("https://api.fitbit.com/oauth2/token"),
                                                       "activity", "heartrate", "location", "profile"))
    {
        // Each requestor that the authorizer creates for token exchange sends the client ID and
        // secret as a Basic Authorization header, base64 of "id:secret".
        Authorizer.RequestingAccess += requestor =>
                                       {
                                           requestor.Requesting += (sender, client) => client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", $"{ClientID}:{ClientSecret}".ToBase64());
                                       };
    }

    /// <summary>
    /// Builds a URL for the current user, e.g. "profile" becomes ApiUrl + "1/user/-/profile.json".
    /// The alternating name/value strings in parms are appended by AppendUrlParameters.
    /// </summary>
    private WebRequestor GetRequestor(string method, params string[] parms)
    {
        var url = new StringBuilder($"{ApiUrl}1/user/-/{method}.json");

        url.AppendUrlParameters(parms);

        return GetRequestor(new Uri(url.ToString()));
    }

    private WebRequestor GetRequestor(Uri uri)
    {
        var requestor = new WebRequestor(uri);
        // The header reads Authorizer.AccessToken when the request is sent, not when the requestor
        // is created, so it carries whatever token is current at that moment.
        requestor.Requesting += (sender, client) => client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(Authorizer.AccessToken.TokenType, Authorizer.AccessToken.AccessToken);
        return requestor;
    }

    protected override void ImportEx()
    {
        var requestor = GetRequestor("profile");
        var profile = requestor.GetObject<Profile>();

        ValidateCallResult(profile, $"Failed to read profile information from {Name}.");

        var minDate = DateRange.Item1;

        // If the account was created after the start of the range, listing starts at the creation
        // date with its time part dropped, because there can be no earlier activities.
        if (profile.User.AccountCreationDate > minDate) minDate = profile.User.AccountCreationDate.Date;

        // afterDate is written as zero-padded year-month-day, and pages are requested oldest
        // first, 100 entries each, starting at offset 0.
        requestor = GetRequestor("activities/list",
                         "afterDate", $"{minDate.Year:0000}-{minDate.Month:00}-{minDate.Day:00}",
                         "sort", "asc",
                         "limit", 100.ToString(),
                         "offset", "0");

        var activities = requestor.GetObject<Activities>();

        ValidateCallResult(activities, $"Failed to read activities list from {Name}.");

        // Both flags are cleared before any TCX is parsed, and the loop below applies
        // IsQualifiedActivity and IsInRange to each list entry itself.
        ValidateActivity = ValidateDate = false;

        Program.ActiveDatabase.Import(this, saveMethod =>
                                            {
                                                // activities becomes null when the last page has
                                                // been handled or the import is cancelled, and that
                                                // ends the paging loop.
                                                while (activities != null)
                                                {
                                                    activities.List.Enum(a =>
                                                                         {
                                                                             // Entries without a TCX link are skipped without an
                                                                             // error.
                                                                             if (!string.IsNullOrEmpty(a.TcxLink) && IsQualifiedActivity(a.Name))
                                                                             {
                                                                                 if (IsInRange(a.StartTime.Date))
                                                                                 {
                                                                                     // requestor is reassigned so that the status check
                                                                                     // right below sees this download and not the list
                                                                                     // request.
                                                                                     requestor = GetRequestor(new Uri(a.TcxLink));

                                                                                     using var stream = requestor.GetStream();

                                                                                     // A 429 goes through ValidateCallResult, which
                                                                                     // throws and ends the import. Any other failed
                                                                                     // download only adds an error, and the remaining
                                                                                     // entries are still processed.
                                                                                     if (requestor.StatusCode == (HttpStatusCode)429) ValidateCallResult(null);
                                                                                     else if (stream != null) ImportTcx(DataSourceIDs.Fitbit, stream, saveMethod);
                                                                                     else Errors.Add($"An activity on '{Database.ToDateTimeDisplay(a.StartTime)}' was not imported because it could not be downloaded.");
                                                                                 }
                                                                             }

                                                                             return !Cancelled;
                                                                         });

                                                    // The next page is fetched only when not cancelled
                                                    // and the response gave a non-empty next link.
                                                    if (!Cancelled && activities != null && !string.IsNullOrEmpty(activities.Pagination.Url))
                                                    {
                                                        requestor = GetRequestor(new Uri(activities.Pagination.Url));
                                                        activities = requestor.GetObject<Activities>();
                                                        ValidateCallResult(activities, $"Failed to read additional activities from {Name}.");
                                                    }
                                                    else activities = null;
                                                }
                                            });

        // Checks the last request made through requestor, so it must run directly after each
        // call that assigns requestor.
        void ValidateCallResult(object result, string error = null)
        {
            // The checks run in order: rate limit, then transport exception, then a null result. A
            // null result throws only when an error message was given, so the bare call made for a
            // download throws only on 429 or an exception.
            if (requestor.StatusCode == (HttpStatusCode)429) throw new AppException($"{Name} refused to allow any additional requests. You may resume importing your data tomorrow.");
            if (requestor.Exception != null) throw requestor.Exception;
            if (result == null && error != null) throw new AppException(error);
        }
    }

    /// <summary>
    /// Name is fixed, unlike FileImporter, whose Name comes from its data source.
    /// </summary>
    public override string Name => DataSourceIDs.Fitbit.ToString();

    /// <summary>
    /// JSON shape of one page of the activity list response.
    /// </summary>
    private class Activities
    {
        [JsonPropertyName("activities")] public List<Activity> List { get; set; }
        [JsonPropertyName("pagination")] public Pagination Pagination { get; set; }
    }

    private class Activity
    {
        [JsonPropertyName("activityName")] public string Name { get; set; }
        [JsonPropertyName("startTime")] public DateTime StartTime { get; set; }
        [JsonPropertyName("tcxLink")] public string TcxLink { get; set; }
    }

    private class Pagination
    {
        /// <summary>
        /// Link to the next page; when it is null or empty, the last page has been reached.
        /// </summary>
        [JsonPropertyName("next")] public string Url { get; set; }
    }

    private class Profile
    {
        [JsonPropertyName("user")] public User User { get; set; }
    }

    private class User
    {
        /// <summary>
        /// Only the date part of this value is used to clamp the start of the range.
        /// </summary>
        [JsonPropertyName("memberSince")] public DateTime AccountCreationDate { get; set; }
    }
}
