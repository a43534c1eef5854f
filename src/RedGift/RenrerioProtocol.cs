/*
 * Plain property holders for the request and reply messages. Cs classes are requests that
 * RenrerioMessageSender hands to the HTTP service. Sc classes are the types RenrerioMessageHandler
 * casts event data to. Ps classes appear only as nested parts of other messages. All of them
 * derive from BasedProtoMsg, whose ToString delegates to ObjectUtils.ToStringReflection, so the
 * handler's log lines format the message content through it rather than printing the bare type
 * name.
 */
using System.Collections.Generic;
using Zalrevik;

namespace RedGift
{
    public abstract class BasedProtoMsg
    {
		/// <summary>
		/// Every message the handler logs with {0} is formatted through this override.
		/// </summary>
		public override string ToString()
		{
			return ObjectUtils.ToStringReflection(this);
		}
    }

    public class CsAccountSignInSocial : BasedProtoMsg
    {
		public string providerId { get; set; }

		public string providerUserId { get; set; }

		public string runtimePlatform { get; set; }

		public string packageName {get;set;}

		public string versionName {get;set;}

		public int hbType { get; set; }
	}

	public class ScAccountSignInSocial : BasedProtoMsg
	{
		public string accessToken { get; set; }

		/// <summary>
		/// Declared as object; the handler only formats it into a log line, so no numeric or string
		/// form is assumed.
		/// </summary>
		public object userId { get; set; }
	}

	public class CsAccountConnectSocial : BasedProtoMsg
	{
		public string providerId { get; set; }
		
		public string providerUserId { get; set; }
		
		public string accessToken { get; set; }
		
		public string refreshToken { get; set; }
		
		public string unionId { get; set; }
		
		public string nickname { get; set; }
		
		public string imageUrl { get; set; }
	}

	public class ScAccountConnectSocial : BasedProtoMsg
	{
		public int resultCode { get; set; }
	}
	
	public class CsAccountGetSocialConnections : BasedProtoMsg
	{
	}

	public class ScAccountGetSocialConnections : BasedProtoMsg
	{
		/// <summary>
		/// The handler forwards the whole reply, array included, as the SocialUserConnections
		/// payload.
		/// </summary>
		public PsSocialUserConnection[] connections { get; set; }
	}	

    public class PsSocialUserConnection : BasedProtoMsg
    {
		public string providerId { get; set; }
		
		public string providerUserId { get; set; }
		
		public string displayName { get; set; }
		
		public string imageUrl { get; set; }
	}

	public class CsSystemKeepAlive : BasedProtoMsg
    {
		public string clientTimeMillis { get; set; }
		
		public string pingTimeMillis { get; set; }
	}

	public class ScSystemKeepAlive : BasedProtoMsg
    {
		public string clientTimeMillis { get; set; }
		
		public string serverTime { get; set; }
	}

	public class ScSystemError : BasedProtoMsg
	{
		public string code { get; set; }

		public string message { get; set; }
	}

	//背包协议内部类 PsRedGiftBag
	public class PsRedGiftBag : BasedProtoMsg
	{
		public double balance { get; set; }

		public int withdrawalRecordFlag { get; set; }

		public double minWithdrawalAmount { get; set; }

		public double moreXWithdrawalAmount { get; set; }

		/// <summary>
		/// Each option pairs an amount with an integer type.
		/// </summary>
		public List<PsRedGiftGoodsOpt> withdrawalOpts { get; set; }
	}

	public class PsRedGiftGoodsOpt : BasedProtoMsg
	{
		public double amount { get; set; }

		public int type { get; set; }
	}



	//背包信息查询 CsRedGiftBag
	public class CsRedGiftBag : BasedProtoMsg
	{
		public string accessToken { get; set; }
	}

	//背包信息查询返回 ScRedGiftBag
	public class ScRedGiftBag : BasedProtoMsg
	{
		/// <summary>
		/// This object, not the wrapper, is the BagInfo payload; reward and exchange replies
		/// publish their own wallet field on the same event.
		/// </summary>
		public PsRedGiftBag wallet { get; set; }
	}

}
