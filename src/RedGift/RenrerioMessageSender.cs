/*
 * Builds request objects and hands them to the injected HTTP service. Every public method other
 * than CsAccountSignInSocial first checks AccessTokenHolder.accessToken and returns silently when
 * it is null or empty. Those requests therefore depend on RenrerioMessageHandler having stored the
 * sign-in token. Sign-in fills its own fields from the device, the Unity application settings and
 * RedGiftProperties. No method returns a result; replies arrive later through the message
 * dispatcher.
 */
using Zalrevik;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;


namespace RedGift
{
    public class RenrerioMessageSender
    {
        [Inject]
        public IGameHttpService httpService { get; set; }

        [Inject]
        public RedGiftProperties redGiftProperties { get; set; }

        /// <summary>
        /// Both parameters are overwritten before use. providerId becomes providerIos on iPhone and
        /// providerAndroid on every other platform, the editor included. providerUserId becomes the
        /// device identifier.
        /// </summary>
        public void CsAccountSignInSocial(string providerId = null, string providerUserId = null)
        {
            providerId = redGiftProperties.providerAndroid;
            if (Application.platform == RuntimePlatform.Android)
            {
                providerId = redGiftProperties.providerAndroid;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                providerId = redGiftProperties.providerIos;
            }
            providerUserId = GetDeviceId();
            var hbType = redGiftProperties.hbType;
            // runtimePlatform -- 游戏运行平台:	"android"、"ios"、"windows"
            var productMessage = new CsAccountSignInSocial
            {
                providerId = providerId,
                providerUserId = providerUserId,
                runtimePlatform = GetRuntimePlatform(),
                packageName =  Application.identifier, 
                versionName = Application.version,
                hbType = hbType
            };
            // No token check here, because this request runs before any token exists.
            httpService.SendMessage(productMessage);
        }

        private static string GetDeviceId()
        {
            // Unity's per-device identifier, sent as providerUserId in the sign-in request.
            return SystemInfo.deviceUniqueIdentifier;
        }

        /// <summary>
        /// Produces the values listed in the sign-in comment; any platform other than iPhone or
        /// Android, the editor included, reports "windows".
        /// </summary>
        private string GetRuntimePlatform()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "ios";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                return "android";
            }
            else
            {
                return "windows";
            }
        }

        /// <summary>
        /// Both times are passed through as strings unchanged; without a token the heartbeat is
        /// simply dropped, so none is sent before sign-in.
        /// </summary>
        public void CsSystemKeepAlive(string clientTimeMillis, string pingTimeMillis)
        {
            if (string.IsNullOrEmpty(AccessTokenHolder.accessToken))
            {
                return;
            }
            var productMessage = new CsSystemKeepAlive
            {
                clientTimeMillis = clientTimeMillis,
                pingTimeMillis = pingTimeMillis
            };
            httpService.SendMessage(productMessage);
        }

        public void CsAccountGetSocialConnections()
        {
            if (string.IsNullOrEmpty(AccessTokenHolder.accessToken))
            {
                return;
            }
            var productMessage = new CsAccountGetSocialConnections();
            httpService.SendMessage(productMessage);
        }
        
        public void CsRedGiftBag()
        {
	        if (string.IsNullOrEmpty(AccessTokenHolder.accessToken))
	        {
		        return;
	        }
	        var productMessage = new CsRedGiftBag();
	        httpService.SendMessage(productMessage);
        }
		
        /// <summary>
        /// redPacketType is always the given type. For PacketNormal and PacketOnline,
        /// redPacketParam is set to 100; for any other type it keeps whatever value the new object
        /// starts with. For example, CsRedGiftQuestState(RedGift.PacketOnline) sends PacketOnline
        /// with a param of 100.
        /// </summary>
        public void CsRedGiftQuestState(int type, int paramNumber = 0)
        {
	        if (string.IsNullOrEmpty(AccessTokenHolder.accessToken))
	        {
		        return;
	        }
			var productMessage = new CsRedGiftQuestState();
			productMessage.redPacketType = type;
			if (type == RedGift.PacketNormal)
			{
				productMessage.redPacketParam = 100;
			}
			else if (type == RedGift.PacketOnline)
			{
				productMessage.redPacketParam = 100;
			}
	        httpService.SendMessage(productMessage);
        }
		
        /// <summary>
        /// Sends the packet token together with giveUpFlag, which is 0 when the caller omits it.
        /// </summary>
        public void CsRedGiftOpenReward(string token, int giveUpFlag = 0)
        {
	        if (string.IsNullOrEmpty(AccessTokenHolder.accessToken))
	        {
		        return;
	        }
			var productMessage = new CsRedGiftOpenReward();
			productMessage.redPacketToken = token;
			productMessage.giveUpFlag = giveUpFlag;
	        httpService.SendMessage(productMessage);
        }


        public void CsSystemClientReport(string key, object value, object value2 = null,
	        object value3 = null, object value4 = null, object value5 = null)
        {
	        if (string.IsNullOrEmpty(AccessTokenHolder.accessToken))
	        {
		        return;
	        }
	       
	        var productMessage = new CsSystemClientReport();
	        productMessage.key = key;
	        productMessage.value = value.NullSafeToString();
	        productMessage.value2 =  value2.NullSafeToString();
	        productMessage.value3 =  value3.NullSafeToString();
	        productMessage.value4 =  value4.NullSafeToString();
	        productMessage.value5 =  value5.NullSafeToString();
        }

        /// <summary>
        /// Generic path for request types without a dedicated method. It has the same token gate as
        /// the others, so it cannot carry sign-in.
        /// </summary>
        public void SendMessage(BasedProtoMsg message)
        {
	        if (string.IsNullOrEmpty(AccessTokenHolder.accessToken))
	        {
		        return;
	        }
	        httpService.SendMessage(message);
        }

        public void CsRedGiftExchangeHistory()
        {
	        if (string.IsNullOrEmpty(AccessTokenHolder.accessToken))
	        {
		        return;
	        }
	        var productMessage = new CsRedGiftExchangeHistory();
	        httpService.SendMessage(productMessage);
        }

        public void CsSystemOptionValue(string appVersion,string optionId)
        {
	        if (string.IsNullOrEmpty(AccessTokenHolder.accessToken))
	        {
		        return;
	        }
	        var productMessage = new CsSystemOptionValue();
	        productMessage.appVersion=appVersion;
	        productMessage.optionId=optionId;
	        httpService.SendMessage(productMessage);
        }
        
        
    }
}
