/*
 * Reports usage events to config.collect_send_url as form-encoded POSTs. The constructor
 * serializes the runtime and OS details to JSON once and keeps them, with the version, as base
 * fields. Each sendCollect call copies those fields, adds the category number, a 1 or 0 result and
 * a remark, and uploads them on a new thread. Upload errors are caught and dropped, so the caller
 * gets no result back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Threading;
using System.Web;

namespace Hero
{
    [Serializable]
    public class EnvInfo
    {
        public string dotNetVersion = "";
        public string OSVersion = "";
        public string OSBits = "";
    }
    public class DataCollect
    {
        /// <summary>
        /// Sent as its integer value: none is 0, app_start 1, hero_env_start 2, game_begin 3,
        /// app_update 4.
        /// </summary>
        public enum Category
        {
            none = 0,
            app_start,
            hero_env_start,
            game_begin,
            app_update,
        }

        public EnvInfo EnvironmentInfo = new EnvInfo();
        Dictionary<string, string> BaseData = new Dictionary<string, string>();
        public string SendUrl = "";

        public DataCollect(string version)
        {
            EnvironmentInfo.dotNetVersion = Environment.Version.ToString();
            EnvironmentInfo.OSVersion = Environment.OSVersion.VersionString;
            EnvironmentInfo.OSBits = Environment.Is64BitOperatingSystem ? "64" : "32";
            SendUrl = config.collect_send_url;
            DataContractJsonSerializer ser = new DataContractJsonSerializer(EnvironmentInfo.GetType());

            MemoryStream stream = new MemoryStream();
            ser.WriteObject(stream, EnvironmentInfo);
            byte[] dataBytes = new byte[stream.Length];
            // The stream is rewound before reading so that env receives the whole JSON text.
            stream.Position = 0;
            stream.Read(dataBytes, 0, (int)stream.Length);

            BaseData.Add("env", Encoding.UTF8.GetString(dataBytes));
            BaseData.Add("version", version);
        }

        public void sendCollect(Category cid, string remark = "", bool result = true)
        {
            Thread th = new Thread(new ThreadStart(() =>
            {
                try
                {
                    // Working on a copy keeps the per-call keys out of BaseData, so later calls
                    // can Add them again without a duplicate-key exception.
                    Dictionary<string, string> param = new Dictionary<string, string>(BaseData);
                    param.Add("category", ((int)cid).ToString());
                    param.Add("result", result ? "1" : "0");
                    param.Add("remark", remark);
                    string bodyStr = "";
                    foreach (var o in param)
                    {
                        // Only values are URL-encoded. For example, game_begin with remark "a b"
                        // contributes category=3, result=1 and remark=a+b.
                        bodyStr += o.Key + "=" + HttpUtility.UrlEncode(o.Value) + "&";
                    }
                    bodyStr = bodyStr.TrimEnd('&');

                    WebClient MyWebClient = new WebClient();
                    MyWebClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

                    MyWebClient.UploadString(SendUrl, bodyStr);
                }
                catch (Exception)
                {
                }
            }));
            th.Start();
        }
    }
}
