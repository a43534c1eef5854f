/*
 * Performs the same send-and-dispatch cycle as GameHttpService, but uses HttpWebRequest's
 * begin/end calls instead of a coroutine. SendMessage maps the object to an opcode and wraps it,
 * and DoSendMessageItemAsync opens a POST request to ServiceUrl. GetRequestStreamCallback writes
 * the one-element JSON array body. GetResponseCallback reads the reply, parses it and hands the
 * dispatch to Loom.RunOnMainThread. Only the access token goes in the query, so the server
 * receives the opcode only inside the JSON body.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.Networking;
using System.Net;

namespace RedGift
{
    public class GameHttpService2 : IGameHttpService
    {
        private string _serviceUrl;
        // 双向消息映射
        [Inject]
        public TwoWayMessageMapping TwoWayMessageMapping { get; set; }

        // 消息派发器
        [Inject(RedGiftContextKeys.MESSAGE_DISPATCHER)]
        public IEventDispatcher MessageDispatcher { get; set; }

        public string ServiceUrl
        {
            get
            {
                return _serviceUrl;
            }
            set
            {
                _serviceUrl = value;
                Debug.LogFormat("[HTTP] _serviceUrl = {0}", _serviceUrl);
            }
        }

        [PostConstruct]
        public void Initialize()
        {
        }

        public void SendMessage(object message)
        {
            if (message == null)
            {
                return;
            }

            var type = message.GetType();
            var opCode = TwoWayMessageMapping.CsMapping.GetMessageOpCode(type);

            if (opCode == null)
            {
                Debug.LogWarningFormat("[HTTP] not found cs opCode messageClass = {0}", type);
                return;
            }

            var messageItem = new MessageObj();
            messageItem.type = opCode;
            messageItem.data = message;

            SendMessageItem(messageItem);
        }

        private void SendMessageItem(MessageObj messageData)
        {
            DoSendMessageItemAsync(messageData);
        }

        /// <summary>
        /// Returns as soon as BeginGetRequestStream has been started. Serialization, writing and
        /// reading all happen later, in the callbacks.
        /// </summary>
        private void DoSendMessageItemAsync(MessageObj messageData)
        {
            var accessToken = AccessTokenHolder.accessToken;
            var url = string.Format(
                "{0}?accessToken={1}",
                _serviceUrl, accessToken);

            var request = (HttpWebRequest) WebRequest.Create(url);
            request.Method = "POST";

            // Each request carries its own message to the stream callback.
            request.BeginGetRequestStream(ar => GetRequestStreamCallback(ar, messageData), request);
        }

        private void GetRequestStreamCallback(IAsyncResult ar, MessageObj messageData)
        {
            // The request comes back through AsyncState, the last argument given to
            // BeginGetRequestStream.
            var request = (HttpWebRequest) ar.AsyncState;

            var json = GetServiceStringAndData(messageData);
            var requestData = json[0];
            var requestBytes = (byte[]) json[1];

            Debug.LogFormat("[HTTP] Request: {0} -- {1}", _serviceUrl, requestData);

            var stream = request.EndGetRequestStream(ar);
            stream.Write(requestBytes, 0, requestBytes.Length);
            // Closing the stream finishes the body before BeginGetResponse asks for the reply.
            stream.Close();

            request.BeginGetResponse(GetResponseCallback, request);
        }

        /// <summary>
        /// An HTTP error status makes EndGetResponse throw a WebException; its response is read and
        /// closed like any other and ends at the status check below.
        /// </summary>
        private void GetResponseCallback(IAsyncResult ar)
        {
            var request = (HttpWebRequest) ar.AsyncState;
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse) request.EndGetResponse(ar);
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse) e.Response;
            }
            var stream = response.GetResponseStream();
            var reader = new System.IO.StreamReader(stream);
            var responseData = reader.ReadToEnd();
            var responseCode = (int)response.StatusCode;
            stream.Close();
            reader.Close();
            response.Close();
            
            Debug.LogFormat("[HTTP] Response: {0} -- {1}", responseCode, responseData);
            // Unlike GameHttpService, a non-2xx status returns here, so no messages from an error
            // body are dispatched.
            if (!(responseCode >= 200 && responseCode < 300))
            {
                Debug.LogWarningFormat("[HTTP] Response Error.");
                return;
            }
            
            // Parsing, including the typed conversion through ScMapping, runs in the response
            // callback before the hand-off. Only the Dispatch calls go inside the delegate given
            // to Loom.
            var messages = GetMessageArray(responseData);

            Loom.RunOnMainThread(delegate () {
                // Messages are dispatched in the order they appear in the response array.
                foreach (var message in messages)
                {
                    MessageDispatcher.Dispatch(message.type, message.data);
                }
            }, 0f);
        }

        // 将数据对象封装为MESSAGE结构的json
        private object[] GetServiceStringAndData(MessageObj messageData)
        {
            var json = JsonMapper.ToJson(new List<MessageObj>(){messageData});
            var bytes = Encoding.UTF8.GetBytes(json);

            return new object[] {json, bytes};
        }

        // 解析服务端返回结果
        //   1、json转换为List<MESSAGE>对象
        //   2、根据MESSAGE.type和MESSAGE.data获取推送消息的数据对象
        private MessageObj[] GetMessageArray(string responseJson)
        {
            var items = JsonMapper.ToObject(responseJson);
            var messages = new List<MessageObj>();

            foreach (JsonData item in items)
            {
                var content = item.ToJson();
                // This is a substring check over the item's serialized text. Items lacking either
                // word are dropped without any warning.
                if (content.Contains("type") && content.Contains("data"))
                {
                    var message = new MessageObj();
                    var messageOpCode = (string) item["type"];
                    var messageJsonData = item["data"];
                    var messageClass = TwoWayMessageMapping.ScMapping.GetMessageClass(messageOpCode);

                    message.type = messageOpCode;
                    message.data = messageJsonData;

                    if (messageClass != null)
                    {
                        // When no class is mapped, data stays the raw JsonData node, so listeners
                        // for that opcode must handle JsonData rather than a typed message.
                        var messageData = JsonMapper.ToObject(messageJsonData.ToJson(), messageClass);
                        message.data = messageData;
                    }
                    else
                    {
                        Debug.LogWarningFormat("[HTTP] Not found sc messageClass opCode = {0}", messageOpCode);
                    }

                    messages.Add(message);
                }
            }
            return messages.ToArray();
        }
    }
}
