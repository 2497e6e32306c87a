/*
 * Wraps the scenario cloud's HTTP interface: a constructor picks the base address and endpoint
 * paths, then the getters build URLs from them and fetch or deserialize JSON. Base path selection
 * runs in order: a registry target first, then App.config settings, which overwrite anything the
 * registry gave. Every network read goes through GetHttpContentWithToken or
 * GetHttpContentWithoutToken, which record the outcome in the shared ApiException.StatusCode
 * rather than throwing. Callers such as RunTask_GetHttpContentWithToken, GetSubscription and
 * GetScenarioWhitelist read that status right after the call to decide whether to retry, log out
 * or give up, so it only describes the most recent request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net;
using Newtonsoft.Json;
using System.Threading.Tasks;
using TELRAVIO.ScenarioCloud.API_Dataformat;
using System.Net.Http.Headers;
using System.Windows;
using Microsoft.Win32;
using System.IO;
using System.Configuration;
using TELRAVIO.ScenarioCloud;
using simbox;
using TELRAVIO.Configuration;
using App.Text;
#pragma warning disable CS8618
namespace TELRAVIO.ScenarioCloud
{
    /// <summary>
    /// The API class
    /// </summary>
    public class API
    {
        #region Properties
        /// <summary>
        /// Shared status holder; each request method overwrites StatusCode, so a caller must read
        /// it immediately after the call it cares about.
        /// </summary>
        public APIException ApiException
        {
            get;
            set;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Stays empty only if the registry lookup returns null and App.config has no base path
        /// setting; every URL is this value plus a path.
        /// </summary>
        private readonly string _basePath = String.Empty;
        private readonly string _path_scenarios = ServiceEndpoints.ScenariosPath;
        private readonly string _path_organizations = ServiceEndpoints.OrganizationsPath;
        private readonly string _path_subscription = ServiceEndpoints.SubscriptionPath;
        /// <summary>
        /// Neither this nor the whitelist path below can be overridden from App.config in the
        /// constructor, unlike the base, scenarios, organizations and subscription paths.
        /// </summary>
        private readonly string _path_filepath = ServiceEndpoints.FilePath;
        private readonly string _path_scenario_whitelist = ServiceEndpoints.ScenarioWhitelistPath;
        /// <summary>
        /// Set when the registry lookup produced a base path, including the default path returned
        /// for a missing target, even if App.config later replaces that base path.
        /// </summary>
        private bool _usingRegistryAPITarget;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="API"/> class.
        /// </summary>
        public API()
        {
            // Assigned first so that status writes from any later request have a target.
            ApiException = APIException.Get();
            // Returns null only when a registry target exists but contains neither known marker;
            // in that case _basePath keeps its empty initial value unless App.config supplies one.
            string basePathFromRegistry = GetAPIUsageBasedOnRegistry();
            if (!string.IsNullOrEmpty(basePathFromRegistry))
            {
                _basePath = basePathFromRegistry;
                _usingRegistryAPITarget = true;
            }

            // App.config takes the highest priority
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get(ServiceEndpoints.BasePathSettingName)))
            {
                _basePath = ConfigurationManager.AppSettings.Get(ServiceEndpoints.BasePathSettingName);
            }

            // Each remaining path is replaced only when its setting is non-empty; an empty string
            // in config keeps the ServiceEndpoints default.
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get(ServiceEndpoints.ScenariosPathSettingName)))
            {
                _path_scenarios = ConfigurationManager.AppSettings.Get(ServiceEndpoints.ScenariosPathSettingName);
            }

            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get(ServiceEndpoints.OrganizationsPathSettingName)))
            {
                _path_organizations = ConfigurationManager.AppSettings.Get(ServiceEndpoints.OrganizationsPathSettingName);
            }

            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get(ServiceEndpoints.SubscriptionPathSettingName)))
            {
                _path_subscription = ConfigurationManager.AppSettings.Get(ServiceEndpoints.SubscriptionPathSettingName);
            }
        }
        #endregion

        #region Getters
        /// <summary>
        /// Makes one authorized request and, on any non-OK status, may make a second one. The
        /// nested if/else binds the else to the inner if, so the result becomes null when the
        /// refresh fails or allowRefresh is false. Because of the &amp;&amp; order, RefreshToken is
        /// awaited before allowRefresh is checked, so a token refresh is attempted even when no
        /// retry is allowed. With the default allowRefresh = false, any non-OK first response
        /// yields null.
        /// </summary>
        public async Task<string> RunTask_GetHttpContentWithToken(string url, bool allowRefresh = false)
        {
            string result = await GetHttpContentWithToken(url);
            if (ApiException.StatusCode != APIException.APIStatusCodes.OK)
                if (await ScenarioCloudManager.Get().RefreshToken() && allowRefresh)
                    result = await GetHttpContentWithToken(url);
                else result = null;
            // On success this is the first response body; after a successful retry it is the
            // second body, whatever status that retry produced.
            return result;
        }

        /// <summary>
        /// Gets the Base Path
        /// </summary>
        public string BasePath
        {
            get
            {
                // Reflects the final choice made in the constructor, after App.config overrides.
                return _basePath;
            }
        }

        /// <summary>
        /// In some cases, API target property can be shifted using registry key.
        /// This method takes the API target from registry if present, else,
        /// return null.
        /// When this property is not present, this class will continue the app.config
        /// AppSettings property value
        /// </summary>
        /// <returns>
        /// The API target from the registry
        /// </returns>
        public static string GetAPITargetFromRegistry()
        {
            // Returns null when the key or value is absent or is not a string, because the as cast
            // yields null for non-string values.
            return Registry.GetValue(PublicConstants.SS20DEVAPI_REGISTRY_PATH, ServiceEndpoints.ApiTargetRegistryValueName, StringTable.CachedText0()) as string;
        }

        /// <summary>
        /// Returns the API base path to use, based on the API target in the registry
        /// </summary>
        /// <returns>
        /// The API base path, or null
        /// </returns>
        public static string GetAPIUsageBasedOnRegistry()
        {
            // Example: an empty or missing target returns the default base path; a target
            // containing the first marker maps to the first base path, one containing the second
            // marker maps to the second, and anything else falls through to null.
            string apiTarget = GetAPITargetFromRegistry();
            if (!string.IsNullOrEmpty(apiTarget))
            {
                // The first marker is tested before the second, so a target containing both maps
                // to the first base path.
                if (apiTarget?.Contains(ServiceEndpoints.FirstApiTargetMarker) == true)
                {
                    return ServiceEndpoints.FirstApiTargetBasePath;
                }
                else if (apiTarget?.Contains(ServiceEndpoints.SecondApiTargetMarker) == true)
                {
                    return ServiceEndpoints.SecondApiTargetBasePath;
                }
            }
            else
            {
                return ServiceEndpoints.DefaultBasePath;
            }

            return null;
        }

        /// <summary>
        /// Gets scenarios list from Cloud Services
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public async Task<CollectionsSimplified?> GetCollectionsSimplified(string guid = null)
        {
            try
            {
                object obj;
                // A file-scheme base path reads the organizations JSON from disk instead of
                // calling the service, so no token or status update is involved.
                if (this._basePath.StartsWith(Uri.UriSchemeFile, StringComparison.InvariantCultureIgnoreCase))
                {
                    // Keeps the text starting three characters past where a StringTable string is
                    // found, then appends the organizations path to form a local file path.
                    string path = this._basePath.Substring(this._basePath.IndexOf(StringTable.CachedText278()) + 3) + this._path_organizations;
                    CollectionsSimplified simplifiedDynamicEnvironment = JsonConvert.DeserializeObject<CollectionsSimplified>(File.ReadAllText(path));
                    obj = simplifiedDynamicEnvironment;
                }
                else
                {
                    // URL is base + organizations path, plus a guid segment only when guid is
                    // non-null, plus an extra suffix only when a particular App.config setting is
                    // empty or absent.
                    string endpoint = this._basePath + this._path_organizations +
                    ((guid != null) ? StringTable.CachedText279() + guid : StringTable.CachedText0())
                    + ((string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get(StringTable.CachedText13()))) ? StringTable.CachedText280() : StringTable.CachedText0());
                    // No retry is allowed here, so any non-OK status gives a null result.
                    string result = await this.RunTask_GetHttpContentWithToken(endpoint);
                    // A null result makes DeserializeObject throw; the catch below logs it and the
                    // method returns null.
                    CollectionsSimplified simplifiedDynamicEnvironment = JsonConvert.DeserializeObject<CollectionsSimplified>(result);
                    obj = simplifiedDynamicEnvironment;
                }
                // Both branches assign obj before this point, so the cast only changes the static
                // type.
                return (CollectionsSimplified?)obj;
            }
            catch (Exception ex) { Log.Error(StringTable.CachedText281() + ex.Message.ToString()); }
            // Reached only after an exception was logged.
            return null;
        }

        /// <summary>
        /// Returns the raw response body rather than deserialized objects; null when the request
        /// was not OK, since no retry is allowed.
        /// </summary>
        public async Task<string?> GetScenarios(string guid = null)
        {
            try
            {
                // URL is base + scenarios path + file path, with a guid segment added only for a
                // non-null guid.
                string endpoint = this._basePath + this._path_scenarios + this._path_filepath +
                    ((guid != null) ? StringTable.CachedText279() + guid : StringTable.CachedText0());

                return await RunTask_GetHttpContentWithToken(endpoint);
            }
            catch (Exception ex) { Log.Error(StringTable.CachedText289() + ex.Message.ToString()); }
            return null;
        }

        /// <summary>
        /// Gets subscription details from Cloud Services
        /// </summary>
        /// <returns></returns>
        public async Task<Subscription?> GetSubscription()
        {
            string result;
            try
            {
                // Status read on the next line comes from the last request made inside this call,
                // which may be the retry after a token refresh.
                result = await RunTask_GetHttpContentWithToken(this._basePath + this._path_subscription);

                // NotFound is treated as the organization being missing: the user is logged out
                // and told, and no subscription is returned.
                if (ApiException.StatusCode == APIException.APIStatusCodes.NotFound)
                {
                    //sign out scenario cloud if organization not found.
                    try
                    {
                        // Logout failures are only logged so the message box is still shown.
                        ScenarioCloudManager.Get().Logout();
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex.ToString());
                    }

                    // DefaultDesktopOnly shows the box on the active desktop without an owner
                    // window.
                    MessageBox.Show(Localized.NoOrganization, Localized.NoOrganizationTitle, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    return null;
                }
            }
            catch (Exception ex)
            {
                Log.Error(StringTable.CachedText290() + ex.Message.ToString());
                return null;
            }

            // Covers the non-OK cases turned into null by RunTask_GetHttpContentWithToken, which
            // would otherwise make deserialization throw outside the try.
            if (result == null)
                return null;
            // Ignores nulls and JSON members absent from Subscription so partial or extended
            // payloads still deserialize.
            JsonSerializerSettings settings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            // Runs outside the try, so malformed JSON propagates to the caller as an exception
            // instead of returning null.
            return JsonConvert.DeserializeObject<Subscription>(result, settings);
        }

        /// <summary>
        /// Returns scenario whitelist from Cloud services
        /// </summary>
        /// <returns></returns>
        public async Task<List<WhitelistScenario>> GetScenarioWhitelist()
        {
            string result;
            try
            {
                result = await RunTask_GetHttpContentWithToken(this._basePath + this._path_scenario_whitelist);

                // Unlike GetSubscription, a NotFound here only returns null with no logout or
                // prompt.
                if (ApiException.StatusCode == APIException.APIStatusCodes.NotFound)
                    return null;
            }
            catch (Exception ex)
            {
                Log.Error(StringTable.CachedText288() + ex.Message.ToString());
                return null;
            }

            // Null means the request did not end OK; returning here avoids passing null to the
            // deserializer.
            if (result == null)
                return null;
            JsonSerializerSettings settings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };

            // Runs outside the try, so invalid JSON throws to the caller.
            return JsonConvert.DeserializeObject<List<WhitelistScenario>>(result, settings);
        }
        #endregion

        #region Setters
        /// <summary>
        /// Only resets the shared status to OK; no request is sent.
        /// </summary>
        public Task<bool> SignOut()
        {
            ApiException.StatusCode = APIException.APIStatusCodes.OK;
            return Task.FromResult(true);
        }
        #region Miscellaneous methods

        /// <summary>
        /// Gets the HTTP content with token.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <returns>
        /// Http Content
        /// </returns>
        public async Task<string> GetHttpContentWithToken(string url, bool logout = false, bool releaseStatusAPI = false)
        {
            // When the process command line contains a particular StringTable string and the token
            // has expired, no request is sent; status becomes Unauthorized and an empty string,
            // not null, is returned, which leads RunTask_GetHttpContentWithToken to attempt a
            // refresh.
            if (System.Environment.CommandLine.Contains(StringTable.CachedText163()) && ScenarioCloudManager.Get().IsTokenExpired())
            {
                Log.Info(StringTable.CachedText282());
                ApiException.StatusCode = APIException.APIStatusCodes.Unauthorized;
                return string.Empty;
            }

            string content = null;
            HttpClient client = null;
            HttpResponseMessage response = null;
            HttpRequestMessage msg = null;

            try
            {
                // URLs with this prefix are fetched synchronously through WebClient with no
                // authorization header, and status is set to OK before the download; a failing
                // download falls into the catch blocks.
                if (url.StartsWith(StringTable.CachedText203()))
                {
                    using (var wc = new WebClient())
                    {
                        ApiException.StatusCode = APIException.APIStatusCodes.OK;
                        return wc.DownloadString(url);
                    }
                }

                // A new client is created on every call.
                client = new HttpClient();

                //Need to enable 1.2 for .net 4.5
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                msg = new HttpRequestMessage(HttpMethod.Get, url);

                // The release-status and logout paths send no authorization header; only the
                // default branch attaches the access token.
                if (releaseStatusAPI)
                {
                    //For Release status
                    response = await client.SendAsync(msg);
                    // Marked OK whatever the response code, and the body is returned without going
                    // through the status mapping below.
                    ApiException.StatusCode = APIException.APIStatusCodes.OK;
                    return await response.Content.ReadAsStringAsync();
                }
                else if (logout)
                {
                    //Logout only
                    response = await client.SendAsync(msg).ConfigureAwait(false);
                }
                else
                {
                    //Default
                    msg.Headers.Authorization = new AuthenticationHeaderValue(ServiceEndpoints.AuthorizationScheme, ScenarioCloudManager.Get()._LoginData.AccessToken);
                    // The access token is read from the shared login data at send time, so a
                    // refresh completed before this call is picked up.
                    response = await client.SendAsync(msg);
                }

                // Only 200, 401, 403 and 404 get specific codes; every other status, such as a
                // redirect or server error, becomes Undefined.
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        ApiException.StatusCode = APIException.APIStatusCodes.OK;
                        break;
                    case HttpStatusCode.Unauthorized:
                        ApiException.StatusCode = APIException.APIStatusCodes.Unauthorized;
                        break;
                    case HttpStatusCode.Forbidden:
                        ApiException.StatusCode = APIException.APIStatusCodes.Forbidden;
                        break;
                    case HttpStatusCode.NotFound:
                        ApiException.StatusCode = APIException.APIStatusCodes.NotFound;
                        break;
                    default:
                        ApiException.StatusCode = APIException.APIStatusCodes.Undefined;
                        break;
                }

                // The body is returned for every status code, so callers need
                // ApiException.StatusCode to tell an error page from real content.
                content = await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException hex)
            {
                Log.Error(StringTable.CachedText283() + url.ToString() + StringTable.CachedText284() + hex.Message.ToString());
                // CommonError leaves the status as ConnectionFailure, overriding any code set
                // earlier in this call.
                CommonError(hex);
                // Transport failures surface as null.
                return null;
            }
            catch (Exception ex) 
            { 
                Log.Error(StringTable.CachedText285() + url.ToString() + StringTable.CachedText284() + ex.Message.ToString());
                CommonError(ex);
                // Other exceptions return their full text as if it were content, with status set
                // to ConnectionFailure by CommonError.
                return ex.ToString();
            }
            return content;
        }

        /// <summary>
        /// Anonymous GET with a two-second timeout; unlike the token variant, every failure returns
        /// null rather than exception text.
        /// </summary>
        public async Task<string> GetHttpContentWithoutToken(string url, bool logout = false)
        {
            string content = null;
            HttpClient client = null;
            HttpResponseMessage response = null;
            HttpRequestMessage msg = null;
            try
            {
                if (url.StartsWith(StringTable.CachedText203()))
                {
                    using (var wc = new WebClient())
                    {
                        // Same prefix shortcut as in GetHttpContentWithToken: WebClient download
                        // with status preset to OK.
                        ApiException.StatusCode = APIException.APIStatusCodes.OK;
                        return wc.DownloadString(url);
                    }
                }

                client = new HttpClient();
                //Need to enable 1.2 for .net 4.5
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                msg = new HttpRequestMessage(HttpMethod.Get, url);

                // A two-second limit; an elapsed timeout surfaces as a cancellation exception,
                // handled by the general catch below.
                client.Timeout = new TimeSpan(0, 0, 2);
                // Both branches send the same request the same way.
                if (logout)
                {
                    //Logout only
                    response = await client.SendAsync(msg).ConfigureAwait(false);
                }
                else
                {
                    //Default
                    response = await client.SendAsync(msg).ConfigureAwait(false);
                }

                // There is no default case, so a status outside these four leaves StatusCode at
                // whatever value a previous request left.
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        ApiException.StatusCode = APIException.APIStatusCodes.OK;
                        break;
                    case HttpStatusCode.Unauthorized:
                        ApiException.StatusCode = APIException.APIStatusCodes.Unauthorized;
                        break;
                    case HttpStatusCode.Forbidden:
                        ApiException.StatusCode = APIException.APIStatusCodes.Forbidden;
                        break;
                    case HttpStatusCode.NotFound:
                        ApiException.StatusCode = APIException.APIStatusCodes.NotFound;
                        break;
                }

                // Returned for every handled status code, not only 200.
                content = await response.Content.ReadAsStringAsync();
            }
            catch (HttpRequestException hex)
            {
                Log.Error(StringTable.CachedText286() + url.ToString() + StringTable.CachedText284() + hex.Message.ToString());
                CommonError(hex);
            }
            catch (Exception ex) 
            { 
                Log.Error(StringTable.CachedText287() + url.ToString() + StringTable.CachedText284() + ex.Message.ToString());
                CommonError(ex);
            }
            // Still null if either catch ran, because content is assigned only after a response
            // body is read.
            return content;
        }

        /// <summary>
        /// Walks the inner-exception chain looking for a DNS, proxy-DNS or connect failure, but the
        /// assignment after the loop sets ConnectionFailure in every case, so the walk never
        /// changes the final status.
        /// </summary>
        private void CommonError(Exception ex)
        {
            Log.Info(StringTable.CachedText1());
            try
            {
                // Stops at the innermost exception; ex is reassigned locally only, so the caller's
                // exception object is untouched.
                while (ex != null && ex.InnerException != null)
                {
                    if (ex.InnerException is WebException webEx)
                    {
                        if (webEx.Status == WebExceptionStatus.NameResolutionFailure ||
                            webEx.Status == WebExceptionStatus.ProxyNameResolutionFailure ||
                            webEx.Status == WebExceptionStatus.ConnectFailure)
                        {
                            ApiException.StatusCode = APIException.APIStatusCodes.ConnectionFailure;
                            break;
                        }
                    }
                    ex = ex.InnerException;
                }
            }
            catch (Exception ex2) { Log.Error(StringTable.CachedText2() + ex2.ToString()); }
            // Runs unconditionally, so every caught request exception ends with status
            // ConnectionFailure.
            ApiException.StatusCode = APIException.APIStatusCodes.ConnectionFailure;
            Log.Info(StringTable.CachedText3());
        }

        #endregion
        #endregion
    }
}
