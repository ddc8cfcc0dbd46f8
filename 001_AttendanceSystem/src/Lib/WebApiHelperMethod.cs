/*
 * Synchronous HTTP helpers that join a base URL and a path, block until the reply arrives, and
 * deserialize the body with one shared set of Json.NET settings. Each call creates and disposes
 * its own HttpClient. The single-object readers strip leading '[' and trailing ']' from the body.
 * If the body is a quoted JSON string, they unwrap it once before parsing. A non-success status
 * leaves the text empty, which Json.NET turns into null for reference types; List returns null
 * directly instead.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;


using Newtonsoft.Json;

namespace AttendanceSystem.Lib
{
    public class WebApiHelperMethod
    {
        #region Variable Declaration
        /// <summary>
        /// Used only for reading replies. Null and unknown JSON members are skipped, dates are
        /// converted to local time, and collections are replaced rather than appended to.
        /// </summary>
        JsonSerializerSettings jsonSetting = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                DateTimeZoneHandling = DateTimeZoneHandling.Local,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                MissingMemberHandling = MissingMemberHandling.Ignore,
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
            };
        /// <summary>
        /// Prefixed to every request path by plain string concatenation.
        /// </summary>
        public string _baseUrl;
        #endregion

        #region Constructor
        /// <summary>
        /// Defaults to the service URL built by Constant.
        /// </summary>
        public WebApiHelperMethod()
        {
            _baseUrl = Constant.GetBaseServiceUrl();
        }
        public WebApiHelperMethod(string baseUrl)
        {
            _baseUrl = baseUrl;
        }
        #endregion

        #region Get Methords

        /// <summary>
        /// Uses a 20-minute timeout instead of the HttpClient default of 100 seconds.
        /// </summary>
        public T GetData<T>(string url)
        {
            string result = string.Empty;
            using (var httpClient = new HttpClient())
            {
                httpClient.Timeout = TimeSpan.FromMinutes(20);
                var uri = _baseUrl + url;
                Task<HttpResponseMessage> response = httpClient.GetAsync(uri);
                // Wait blocks the calling thread until the response arrives; a network failure
                // surfaces as AggregateException.
                response.Wait();
                if (response.Result.IsSuccessStatusCode)
                {
                    // Trimming lets a one-element array be read as a single object, for example
                    // [{"Id":5}] becomes {"Id":5}. TrimStart removes every leading '[', not just
                    // one.
                    result = response.Result.Content.ReadAsStringAsync().Result.TrimStart('[').TrimEnd(']');
                    // A body such as "{\"Id\":5}" (JSON text sent as a string) is decoded to
                    // {"Id":5} so the final parse sees an object.
                    if (result.StartsWith("\"")) result = JsonConvert.DeserializeObject<string>(result);
                }
            }
            return JsonConvert.DeserializeObject<T>(result, jsonSetting);
        }

        /// <summary>
        /// The brackets are kept here because the whole array is wanted. The default HttpClient
        /// timeout of 100 seconds applies.
        /// </summary>
        public List<T> List<T>(string url)
        {
            string result = string.Empty;
            using (var httpClient = new HttpClient())
            {
                var uri = _baseUrl + url;
                Task<HttpResponseMessage> response = httpClient.GetAsync(uri);
                response.Wait();
                if (response.Result.IsSuccessStatusCode)
                {
                    result = response.Result.Content.ReadAsStringAsync().Result;
                    // Same string unwrapping as GetData, so an array delivered as a quoted string
                    // still parses as a list.
                    if (result.StartsWith("\"")) result = JsonConvert.DeserializeObject<string>(result);
                    return JsonConvert.DeserializeObject<List<T>>(result, jsonSetting);
                }
            }
            return null;
        }
        #endregion

        #region Post Methods

        /// <summary>
        /// Sends the list wrapped under a data key, for example two records become {data: [ ... ,
        /// ... ]} with the key unquoted. The reply is read as a single T.
        /// </summary>
        public T PostDataList<T>(string url, List<T> records)
        {
            string result = string.Empty;
            using (var httpClient = new HttpClient())
            {
                // Response bodies larger than 256000 bytes make the request fail instead of being
                // read.
                httpClient.MaxResponseContentBufferSize = 256000;

                var content = "{data: " + JsonConvert.SerializeObject(records) + "}";
                var httpContent = new StringContent(content, Encoding.UTF8, "application/json");

                // Result blocks like Wait does, and errors arrive wrapped in AggregateException.
                var contents = (httpClient.PostAsync(_baseUrl + url, httpContent)).Result;
                if (contents.IsSuccessStatusCode)
                {
                    var strings = contents.Content;
                    result = strings.ReadAsStringAsync().Result.TrimStart('[').TrimEnd(']');
                    if (result.StartsWith("\"")) result = JsonConvert.DeserializeObject<string>(result);
                }
            }
            return JsonConvert.DeserializeObject<T>(result, jsonSetting);
        }

        /// <summary>
        /// Serializes the argument as-is with no wrapper, and reads the reply as U using the same
        /// trimming and unwrapping as GetData.
        /// </summary>
        public U PostDataList<U>(string url, object records)
        {
            string result = string.Empty;
            using (var httpClient = new HttpClient())
            {
                var httpContent = new StringContent(JsonConvert.SerializeObject(records), Encoding.UTF8, "application/json");
                var contents = (httpClient.PostAsync(_baseUrl + url, httpContent)).Result;
                if (contents.IsSuccessStatusCode)
                {
                    var strings = contents.Content;
                    result = strings.ReadAsStringAsync().Result.TrimStart('[').TrimEnd(']');
                    if (result.StartsWith("\"")) result = JsonConvert.DeserializeObject<string>(result);
                }
            }
            return JsonConvert.DeserializeObject<U>(result, jsonSetting);
        }

        /// <summary>
        /// Same as the object overload but with the request type fixed at compile time; the default
        /// response buffer limit applies.
        /// </summary>
        public U PostDataList<T, U>(string url, T records)
        {
            string result = string.Empty;
            using (var httpClient = new HttpClient())
            {
                var httpContent = new StringContent(JsonConvert.SerializeObject(records), Encoding.UTF8, "application/json");
                var contents = (httpClient.PostAsync(_baseUrl + url, httpContent)).Result;
                if (contents.IsSuccessStatusCode)
                {
                    var strings = contents.Content;
                    result = strings.ReadAsStringAsync().Result.TrimStart('[').TrimEnd(']');
                    if (result.StartsWith("\"")) result = JsonConvert.DeserializeObject<string>(result);
                }
            }
            return JsonConvert.DeserializeObject<U>(result, jsonSetting);
        }

        #endregion
    }

}
