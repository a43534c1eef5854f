/*
 * Defines the red-packet state, open-reward and client-report messages as plain data holders on
 * BasedProtoMsg. ScRedGiftQuestState returns a stateCode, a redPacketType and a redPacketToken,
 * and CsRedGiftOpenReward has a redPacketToken of the same name and type together with giveUpFlag.
 * Nothing here links the two, so pairing a token with a later request is left to the callers.
 * ScRedGiftOpenReward reports a resultCode, the amount and a PsRedGiftBag. The two client-report
 * types declare the same six string slots, key and value through value5.
 */
using System;

namespace RedGift
{
	public class CsRedGiftQuestState : BasedProtoMsg
	{
		private int n_RedPacketType;
		/// <summary>
		/// The field's casing differs from its siblings, but a JSON mapper sees only the public
		/// property name redPacketParam, so the private field can be renamed without changing the
		/// payload.
		/// </summary>
		private int n_redPacketParam;

		public int redPacketType
		{
			get
			{
				return n_RedPacketType;
			}
			set
			{
				n_RedPacketType = value;
			}
		}

		public int redPacketParam
		{
			get
			{
				return n_redPacketParam;
			}
			set
			{
				n_redPacketParam = value;
			}
		}
	}

	public class ScRedGiftQuestState : BasedProtoMsg
	{
		private int n_StateCode;
		private int n_RedPacketType;
		private String n_RedPacketToken;

		public int stateCode
		{
			get
			{
				return n_StateCode;
			}
			set
			{
				n_StateCode = value;
			}
		}

		public int redPacketType
		{
			get
			{
				return n_RedPacketType;
			}
			set
			{
				n_RedPacketType = value;
			}
		}

		public String redPacketToken
		{
			get
			{
				return n_RedPacketToken;
			}
			set
			{
				n_RedPacketToken = value;
			}
		}
	}

	public class CsRedGiftOpenReward : BasedProtoMsg
	{
		private String n_RedPacketToken;
		private int n_GiveupFlag;

		public String redPacketToken
		{
			get
			{
				return n_RedPacketToken;
			}
			set
			{
				n_RedPacketToken = value;
			}
		}

		/// <summary>
		/// The property giveUpFlag is backed by n_GiveupFlag, and the property spelling is the one
		/// a JSON mapper uses, so renaming the property changes the key on the wire.
		/// </summary>
		public int giveUpFlag
		{
			get
			{
				return n_GiveupFlag;
			}
			set
			{
				n_GiveupFlag = value;
			}
		}
	}

	public class ScRedGiftOpenReward : BasedProtoMsg
	{
		private int n_ResultCode;
		/// <summary>
		/// The amount is kept as a double, like CsRedGiftExchange.amount, while the order records
		/// hold amounts as strings.
		/// </summary>
		private double n_RedPacketAmount;
		private PsRedGiftBag n_Wallet;
		private int n_GiveupFlag;

		public int resultCode
		{
			get
			{
				return n_ResultCode;
			}
			set
			{
				n_ResultCode = value;
			}
		}

		public double redPacketAmount
		{
			get
			{
				return n_RedPacketAmount;
			}
			set
			{
				n_RedPacketAmount = value;
			}
		}

		public PsRedGiftBag wallet
		{
			get
			{
				return n_Wallet;
			}
			set
			{
				n_Wallet = value;
			}
		}

		public int giveUpFlag
		{
			get
			{
				return n_GiveupFlag;
			}
			set
			{
				n_GiveupFlag = value;
			}
		}
	}

	/// <summary>
	/// All six slots are strings, so the caller must format any numeric report value before setting
	/// it.
	/// </summary>
	public class CsSystemClientReport : BasedProtoMsg
	{
		private String n_Key;
		private String n_Value;
		private String n_Value2;
		private String n_Value3;
		private String n_Value4;
		private String n_Value5;

		public String key
		{
			get
			{
				return n_Key;
			}
			set
			{
				n_Key = value;
			}
		}

		public String value
		{
			get
			{
				return n_Value;
			}
			set
			{
				n_Value = value;
			}
		}

		public String value2
		{
			get
			{
				return n_Value2;
			}
			set
			{
				n_Value2 = value;
			}
		}

		public String value3
		{
			get
			{
				return n_Value3;
			}
			set
			{
				n_Value3 = value;
			}
		}

		public String value4
		{
			get
			{
				return n_Value4;
			}
			set
			{
				n_Value4 = value;
			}
		}

		public String value5
		{
			get
			{
				return n_Value5;
			}
			set
			{
				n_Value5 = value;
			}
		}
	}

	public class ScSystemClientReport : BasedProtoMsg
	{
		private String n_Key;
		private String n_Value;
		private String n_Value2;
		private String n_Value3;
		private String n_Value4;
		private String n_Value5;

		public String key
		{
			get
			{
				return n_Key;
			}
			set
			{
				n_Key = value;
			}
		}

		public String value
		{
			get
			{
				return n_Value;
			}
			set
			{
				n_Value = value;
			}
		}

		public String value2
		{
			get
			{
				return n_Value2;
			}
			set
			{
				n_Value2 = value;
			}
		}

		public String value3
		{
			get
			{
				return n_Value3;
			}
			set
			{
				n_Value3 = value;
			}
		}

		public String value4
		{
			get
			{
				return n_Value4;
			}
			set
			{
				n_Value4 = value;
			}
		}

		public String value5
		{
			get
			{
				return n_Value5;
			}
			set
			{
				n_Value5 = value;
			}
		}
	}
}
