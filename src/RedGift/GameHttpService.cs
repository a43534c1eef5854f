/*
 * Sends one message object at a time to an HTTP endpoint and dispatches every message decoded from
 * the reply. SendMessage looks up the object's opcode in CsMapping, wraps both in a MessageObj and
 * starts a coroutine on a MonoBehaviour found on the injected context view. The coroutine posts a
 * one-element JSON array. GetMessageArray then turns the reply array into MessageObj items whose
 * data is typed through ScMapping, and each item is dispatched on MessageDispatcher under its
 * opcode. ServiceUrl must be set before sending, because the coroutine builds the URL from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.Networking;

namespace RedGift
{
    public class GameHttpService : IGameHttpService
    {
        private string _serviceUrl;
        private MonoBehaviour _monoBase;

        // 上下文
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { get; set; }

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
            // The component is looked up on every send, so a context view without any
            // MonoBehaviour fails here with a null reference before any request is made.
            _monoBase = ContextView.GetComponent<MonoBehaviour>();
            _monoBase.StartCoroutine(DoSendMessageItemAsync(messageData));
        }

        [Obsolete]
        private IEnumerator DoSendMessageItemAsync(MessageObj messageData)
        {
            var accessToken = AccessTokenHolder.accessToken;
            // Both the access token and the opcode travel in the query string. The log line below
            // rebuilds the address with only the opcode.
            var url = string.Format("{0}?accessToken={1}&msgtype={2}", _serviceUrl, accessToken, messageData.type);
            var json = GetServiceStringAndData(messageData);
            var requestData = json[0];
            var requestBytes = (byte[]) json[1];

            Debug.LogFormat("[HTTP] Request: {0}?msgtype={1} -- {2}", _serviceUrl, messageData.type, requestData);

            // Put attaches the bytes as a raw upload body and sets up a download buffer. Switching
            // the method to POST keeps both, so the body is posted and downloadHandler.text can be
            // read afterwards.
            var req = UnityWebRequest.Put(url, requestBytes);
            req.method = "POST";

            yield return req.Send();

            if (req.isHttpError)
            {
                Debug.LogError(req.error);
            }

            // The status and the body are copied out before Dispose, because the handlers are
            // released with the request.
            var responseCode = req.responseCode;
            var responseData = req.downloadHandler.text;
            req.Dispose();

            Debug.LogFormat("[HTTP] Response: {0} -- {1}", responseCode, responseData);
            // A non-2xx status only logs a warning, and the body is still parsed and its messages
            // dispatched.
            if (!(responseCode >= 200 && responseCode < 300))
            {
                Debug.LogWarningFormat("[HTTP] Response Error.");
            }

            var messages = GetMessageArray(responseData);
            foreach (var message in messages)
            {
                MessageDispatcher.Dispatch(message.type, message.data);
            }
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
                // This is a substring test over the item's whole JSON text, so it passes when
                // "type" and "data" appear anywhere in it, not only as top-level keys.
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
                        // The data node is turned back into text so that LitJson can build an
                        // instance of the mapped class. When no class is mapped, listeners receive
                        // the raw JsonData instead.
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
