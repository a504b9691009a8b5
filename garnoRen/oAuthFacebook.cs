/*
 * Builds Facebook Graph API URLs and sends HTTP requests to them through HttpWebRequest. Every
 * network method routes through WebRequest, which writes a form body for POST and hands the
 * request to WebResponseGet. WebResponseGet returns the reply text, or logs the error and rethrows
 * it. Callers then pick values out of the raw reply in different ways. The token extension splits
 * key=value pairs, the user id uses a JSON parser, and the username and profile methods split the
 * text on characters or rewrite it. The app id and secret fields are inserted directly into the
 * query strings.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;

namespace garnoRen
{
    public class oAuthFacebook
    {
        /// <summary>
        /// WebRequest uses ToString of this value as the HTTP verb, so member names must be exact
        /// HTTP method names.
        /// </summary>
        public enum Method { GET, POST };
        internal const string AUTHORIZE = "https://graph.facebook.com/oauth/authorize";
        internal const string ACCESS_TOKEN = "https://graph.facebook.com/oauth/access_token";
        internal const string AUTH_DIALOG = "https://www.facebook.com/dialog/oauth/";
        internal const string URL_ME = "https://graph.facebook.com/me";
        internal const string LogOut_URL = "https://www.facebook.com/logout.php?";

        private string FacebookApiKey = "YOUR_FACEBOOK_APP_ID";

        private static string FacebookSecret = "YOUR_FACEBOOK_APP_SECRET";

        public string AuthorizationLinkGetDesktop(string callBackUrl, string consumerKey)
        {
            // Values are inserted as given, so a callBackUrl with its own query must already be
            // URL-encoded.
            return string.Format("{0}?client_id={1}&redirect_uri={2}&scope=read_friendlists,publish_actions,email,status_update&type=user_agent&display=popup",
                        AUTHORIZE,
                        consumerKey,
                        callBackUrl);


        }

        /// <summary>
        /// For GET, postData is ignored; for POST it is sent as the form-urlencoded body before the
        /// response is read.
        /// </summary>
        public string WebRequest(Method method, string url, string postData)
        {
            HttpWebRequest webRequest = null;
            StreamWriter requestWriter = null;
            string responseData = string.Empty;

            webRequest = System.Net.WebRequest.Create(url) as HttpWebRequest;
            webRequest.Method = method.ToString();
            // Turning off Expect: 100-continue sends the body at once instead of waiting for the
            // server's interim reply.
            webRequest.ServicePoint.Expect100Continue = false;


            if (method == Method.POST)
            {
                webRequest.ContentType = "application/x-www-form-urlencoded";

                // The request stream must be written and closed before GetResponse is called in
                // WebResponseGet.
                requestWriter = new StreamWriter(webRequest.GetRequestStream());
                try
                {
                    requestWriter.Write(postData);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    // Closing the writer flushes the body and closes the request stream; without
                    // it the body may not be sent.
                    requestWriter.Close();
                    requestWriter = null;
                }
            }

            responseData = WebResponseGet(webRequest);
            webRequest = null;
            return responseData;

        }

        private string WebResponseGet(HttpWebRequest webRequest)
        {
            StreamReader responseReader = null;
            WebResponse response = null;
            string responseData = string.Empty;
            try
            {
                // An error HTTP status makes GetResponse throw a WebException, handled below.
                response = webRequest.GetResponse();
                responseReader = new StreamReader(response.GetResponseStream());
                responseData = responseReader.ReadToEnd();
            }
            catch (Exception ex)
            {
                // Logged, then rethrown, so callers still see the WebException for error status
                // codes. Its error response is released in the finally block.
                if (ex is WebException)
                    response = ((WebException)ex).Response;
                DRARAREN.CustomException.Error.WriteLog("WebResponseGet", ex.ToString());
                throw;
            }
            finally
            {
                // Closing the response, including the error response taken from a WebException,
                // releases the connection.
                if (response != null)
                    response.Close();
                responseReader = null;
            }

            return responseData;
        }

        private string ExtendingAccessTokenExpirationTimeLinkGet(string token)
        {
            return string.Format("https://graph.facebook.com/oauth/access_token?client_id={0}&client_secret={1}&grant_type=fb_exchange_token&fb_exchange_token={2}",
                FacebookApiKey,
                FacebookSecret,
                token);
        }

        /// <summary>
        /// Example: the reply "access_token=ABC&amp;expires=100" splits on '&amp;' into two parts,
        /// giving access_token "ABC" and expires 100. A reply with one part gets the fixed expires
        /// value below, and an empty reply leaves both outputs as empty and 0. A part with no '='
        /// makes the [1] index throw.
        /// </summary>
        internal void ExtendingAccessTokenExpirationTime(string accessToken, out string access_token, out long expires)
        {
            string url = ExtendingAccessTokenExpirationTimeLinkGet(accessToken);
            access_token = string.Empty;
            expires = 0;
            try
            {
                string response = WebRequest(oAuthFacebook.Method.GET, url, String.Empty);

                //If everything went fine, you obtain a response that looks like this:
                //access_token=SlAV32hkKG&expires=5183909 

                if (response.Length > 0)
                {
                    //Response params are separated by &, so take what you want

                    string[] AccessTokenAndExpires = response.Split('&');
                    if (AccessTokenAndExpires[0] != null)
                    {
                        access_token = AccessTokenAndExpires[0].Split('=')[1];
                    }
                    if (AccessTokenAndExpires.Length > 1)
                    {
                        if (AccessTokenAndExpires[1] != null) //Once again take what do you want!
                        {
                            expires = Convert.ToInt64(AccessTokenAndExpires[1].Split('=')[1]);
                        }
                    }
                    else
                    {
                        expires = 5163157;
                    }
                }
            }
            catch
            {
                // Request and parse errors go back to the caller unchanged.
                throw;
            }
        }

        internal void DeleteAppAuthorization(long fbuserId, string fbaccessToken)
        {
            // The delete is requested through the method=delete query parameter on a GET.
            string URL = String.Format("https://graph.facebook.com/{0}/permissions?method=delete&access_token={1}",
                        fbuserId,
                    fbaccessToken);
            try
            {
                // The reply is discarded and any exception is swallowed, so the caller gets no
                // sign of success or failure.
                WebRequest(oAuthFacebook.Method.GET, URL, String.Empty);
            }
            catch (Exception ) //If exception occures then its because of invalid id or token
            {
            }
        }

        /// <summary>
        /// Returns the "id" entry of the JSON reply; a failed request or parse is logged and gives
        /// an empty string instead of an exception.
        /// </summary>
        internal string FacebookIdFromFbToken(string accessToken)
        {
            string url = string.Format("{0}?fields=name&access_token={1}", URL_ME, accessToken);
            string output = string.Empty;
            try
            {
                output = WebRequest(Method.GET, url, String.Empty);
            }
            catch (Exception ex)
            {
                DRARAREN.CustomException.Error.WriteLog("FacebookIdFromFbToken()", ex.ToString());
            }
            string fbUserId = string.Empty;

            if (output.Length > 0)
            {

                try
                {
                    // Only reached with a non-empty reply, since output stays empty when the
                    // request fails.
                    brireNix.Facebook.BrireNixJSONObject oJSONOut = brireNix.Facebook.BrireNixJSONObject.CreateFromString(output);
                    if (oJSONOut.Dictionary["id"] == null)
                    {
                        fbUserId = string.Empty;
                    }
                    else
                    {
                        fbUserId = oJSONOut.Dictionary["id"].String;
                    }
                }
                catch (Exception ex)
                {
                    DRARAREN.CustomException.Error.WriteLog("FacebookIdFromFbToken()", ex.ToString());
                }

            }
            return fbUserId;

        }

        /// <summary>
        /// Unlike FacebookIdFromFbToken, request errors propagate to the caller.
        /// </summary>
        internal string FacebookUsernameGet(string accessToken)
        {
            string url = string.Format("{0}?fields=name&access_token={1}", URL_ME, accessToken);
            string output = WebRequest(Method.GET, url, String.Empty);
            string username = string.Empty;
            if (output.Length > 0)
            {
                output = Regex.Unescape(output);
                string[] outputTakeOut = output.Split('"');
                int index = 0;
                while (index < outputTakeOut.Length && outputTakeOut[index] != "name")
                {
                    index++;

                }
                // Example: {"name":"Ann Lee","id":"1"} splits on '"' into "{", "name", ":", "Ann
                // Lee", ..., so the value sits two places after the "name" key. With no "name"
                // entry, index reaches Length and this line throws.
                username = outputTakeOut[index + 2];
            }
            else
                username = string.Empty;
            return username;
        }
        public string logoutFromFb(string fBAccessToken)
        {
            // The app id field is put in the next parameter; the raw reply body is returned.
            string url = String.Format("{0}next={1}&access_token={2}",
                            LogOut_URL,
                            FacebookApiKey,
                            fBAccessToken);

            string output = WebRequest(Method.GET, url, String.Empty);

            return output;
        }
        public string AuthorizationLogOutUrl(string fBAccessToken, string rediectURL)
        {
            string redirectUri = rediectURL;
            // LogOut_URL already ends in '?', so the result reads
            // "logout.php?&skip_api_login=1...". Only the URL is built; no request is sent.
            string url = String.Format("{0}&skip_api_login=1&access_token={1}&confirm=1&next={2}",
                            LogOut_URL,
                            fBAccessToken,
                            redirectUri);
            return url;
        }
        internal string FacebookInfoGet(string accessToken)
        {
            try
            {
                string url = string.Format("{0}?fields=verified,locale,link,first_name,email,last_name,name,gender&access_token={1}", URL_ME, accessToken);
                string output = WebRequest(Method.GET, url, String.Empty);

                if (output.Length > 0)
                {
                    output = output.Replace(',', '|');
                    output = output.Replace(':', ',');
                    output = output.Replace("\"", "").Replace("https,", "https:").Replace(@"\/", "/");
                    output = output.Remove(output.Length - 1);
                    output = output.Remove(0, 1);
                    output = output + "|accessToken," + accessToken + "|expireDate,null |";
                    // This runs after the other replacements, so an escaped '@' in the email
                    // survives as '@'.
                    output = output.Replace(@"\u0040", "@");
                }
                return output;
            }
            catch (Exception)
            {
                throw;
            }

        }
    }
}
