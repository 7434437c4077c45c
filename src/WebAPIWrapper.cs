/*
 * Wraps one HTTP API request and lets the caller poll for its outcome. Each Start overload resets
 * all state and builds a connection through UrlConnectionFactory. It then adds string and int form
 * fields, wires two completion callbacks and starts the request. The callbacks clear waitConnect
 * and record success and the response text. getResult then reports null while waiting, the text on
 * success, or an empty string on failure. getBool and getInt decode that text as a JSON object on
 * demand and cache the result until the next Start.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace Briletro
{
    public class WebAPIWrapper
    {
        /**
         * Member
         */
        private Dictionary<string, object> jsonDic;
        public bool processed;              // True ~ 通信が終わりその結果を読んだ
        public bool waitConnect;            // True ~ 通信が始まって通信中
        public bool successed;              // True ~ 通信が成功した
        private UrlConnection connection;
        private string text;
        private Authenticate auth;

        /**
         * Constructor
         */

        public WebAPIWrapper()
        {
           
        }

        /// <summary>
        /// Decodes once and reuses the result. If the text is not a JSON object, the cast yields
        /// null and decoding is tried again on every call.
        /// </summary>
        private Dictionary<string, object> GetJsonDic()
        {
            if (null == jsonDic)
            {
                jsonDic = JsonDecoder.Decode(text) as Dictionary<string, object>;
            }
            return jsonDic;
        }

        public bool getBool(string key)
        {
            if (null == GetJsonDic())
            {
                return false;
            }
            return JsonExtension.GetBool(GetJsonDic(), key);
        }

        public int getInt(string key)
        {
            if (null == GetJsonDic())
            {
                // -1 means "no JSON object", but a real value of -1 looks the same.
                return -1;
            }
            return JsonExtension.GetInt(GetJsonDic(), key);
        }

        /**
         * getResult
         * @return {String} - レスポンスをStringで返す
         */
        public string getResult()
        {
            // Returns null while the request is in flight and leaves processed unchanged, so
            // callers can keep polling.
            if(true == waitConnect){
                // 通信が終わってないのでnullを返す
                return null;
            }
            if(true == successed){
                processed = true;
                return text;
            }

            // 失敗したので空でも返しておきます
            processed = true;
            return String.Empty;

        }

        /**
         Start
         @Param {eWebAPIName} api - 呼び出すAPIの種類
         @Param {GameConfigData} gameConfigData - サーバに送る情報等
         */
        public void Start(eWebAPIName api, Authenticate auth, GameConfigData gameConfigData)
        {
            // The overload being called resets jsonDic and every flag itself.
            jsonDic = null;
            Start(api, auth, gameConfigData, null, null);
        }

        /**
           Start
           @Param {eWebAPIName} api - 呼び出すAPIの種類
           @Param {GameConfigData} gameConfigData - サーバに送る情報等
           @Param {String[]} paramStringName - Paramから取り出すStringのKey
           @Param {String[]} paramStringValue - Paramから取り出すStringのValue
           @Param {String[]} paramIntName - Paramから取り出すIntのKey
           */
        public void Start(eWebAPIName api, Authenticate auth, GameConfigData gameConfigData, string[] paramStringName, string[] paramStringValue, string[] paramIntName, int[] paramIntValue)
        {
            jsonDic = null;
            processed = false;
            successed = false;
            waitConnect = true;

            this.text = String.Empty;

            this.auth = auth;


            // Create
            connection = UrlConnectionFactory.Create(api, auth, gameConfigData);

            // Set Param
            if (paramStringName != null)
            {
                // The value array is indexed by the name array, so it must be at least as long;
                // the int arrays follow the same rule.
                for (int i = 0; i < paramStringName.Length; i++)
                {
                    connection.GetHttpBody().AddField(paramStringName[i], paramStringValue[i]);
                }
            }

            if (paramIntName != null)
            {
                for (int i = 0; i < paramIntName.Length; i++)
                {
                    connection.GetHttpBody().AddField(paramIntName[i], paramIntValue[i]);
                }
            }

            // The callbacks are wired before Start so that completion goes to this instance.
            connection.didFailWithError = OnDidFailWithError;
            connection.connectionDidFinishLoading = OnConnectionDidFinishLoading;

            // Connection Start
            connection.Start();
        }

        /**
         Start
         @Param {eWebAPIName} api - 呼び出すAPIの種類
         @Param {GameConfigData} gameConfigData - サーバに送る情報等
         @Param {String[]} paramStringName - Paramから取り出すStringのKey
         @Param {String[]} paramStringValue - Paramから取り出すStringのValue
         */
        public void Start(eWebAPIName api, Authenticate auth, GameConfigData gameConfigData, string[] paramStringName, string[] paramStringValue)
        {
            jsonDic = null;
            processed = false;
            successed = false;
            waitConnect = true;

            this.text = String.Empty;

            this.auth = auth;


            // Create
            connection = UrlConnectionFactory.Create(api, auth, gameConfigData);

            // Set Param
            if (paramStringName != null)
            {
                for (int i = 0; i < paramStringName.Length; i++)
                {
                    connection.GetHttpBody().AddField(paramStringName[i], paramStringValue[i]);
                }
            }

            connection.didFailWithError = OnDidFailWithError;
            connection.connectionDidFinishLoading = OnConnectionDidFinishLoading;

            // Connection Start
            connection.Start();
        }

        /**
         OnDidFailWithError
         */
        void OnDidFailWithError(UrlConnection connection)
        {
            HttpStatusCode status = (HttpStatusCode)connection.GetStatusCode();

            switch (status)
            {
                // A 401 refreshes the token held by the Authenticate passed to Start; the request
                // is not retried, and the caller still sees a failure.
                case HttpStatusCode.Unauthorized:
                    // 認証トークンが失効しているので認証情報を再取得
                    auth.RefreshToken();
                    break;
            }

            // 失敗しました
            successed = false;
            waitConnect = false;
        }

        /**
         OnConnectionDidFinishLoading
         */
        void OnConnectionDidFinishLoading(UrlConnection connection)
        {
            successed = true;
            waitConnect = false;

            // Keeps the body for getResult and for JSON lookups; the JSON cache was already
            // cleared when Start ran.
            text = connection.GetText();
        }
    }
}
