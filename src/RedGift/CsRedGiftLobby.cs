/*
 * Describes the exchange messages as plain data holders deriving from BasedProtoMsg.
 * CsRedGiftExchange carries an amount with account, name and phone fields, and ScRedGiftExchange
 * pairs one PsRedGiftGemOrder with a PsRedGiftBag. ScRedGiftExchangeHistory holds a list of such
 * orders. PsRedGiftGemOrder is the shared order record, so a change to it affects both the
 * single-order and the history payloads. None of the types validate or convert what is stored.
 */
using System;
using System.Collections.Generic;

namespace RedGift
{
	public class CsRedGiftExchange : BasedProtoMsg
	{
		/// <summary>
		/// The amount is stored as a double here, whereas PsRedGiftGemOrder.amount is a String, so
		/// code that moves an amount between the two must convert it explicitly.
		/// </summary>
		private double n_Amount;
		private String n_AlipayAccount;
		private String n_RealName;
		private String n_MobilePhone;

		public double amount
		{
			get
			{
				return n_Amount;
			}
			set
			{
				n_Amount = value;
			}
		}

		public String alipayAccount
		{
			get
			{
				return n_AlipayAccount;
			}
			set
			{
				n_AlipayAccount = value;
			}
		}

		public String realName
		{
			get
			{
				return n_RealName;
			}
			set
			{
				n_RealName = value;
			}
		}

		public String mobilePhone
		{
			get
			{
				return n_MobilePhone;
			}
			set
			{
				n_MobilePhone = value;
			}
		}
	}

	public class ScRedGiftExchange : BasedProtoMsg
	{
		private PsRedGiftGemOrder n_WithdrawalOrder;
		private PsRedGiftBag n_Wallet;

		public PsRedGiftGemOrder withdrawalOrder
		{
			get
			{
				return n_WithdrawalOrder;
			}
			set
			{
				n_WithdrawalOrder = value;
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
	}

	public class PsRedGiftGemOrder : BasedProtoMsg
	{
		private String n_Id;
		private String n_CreatedAt;
		private int n_UserId;
		private String n_Amount;
		private String n_AlipayAccount;
		private String n_RealName;
		private String n_MobilePhone;
		private String n_SuccessTime;
		/// <summary>
		/// This is an int, so an order decoded from JSON without this key reads 0, as userId does.
		/// </summary>
		private int n_SuccessFlag;

		public String id
		{
			get
			{
				return n_Id;
			}
			set
			{
				n_Id = value;
			}
		}

		public String createdAt
		{
			get
			{
				return n_CreatedAt;
			}
			set
			{
				n_CreatedAt = value;
			}
		}

		public int userId
		{
			get
			{
				return n_UserId;
			}
			set
			{
				n_UserId = value;
			}
		}

		public String amount
		{
			get
			{
				return n_Amount;
			}
			set
			{
				n_Amount = value;
			}
		}

		public String alipayAccount
		{
			get
			{
				return n_AlipayAccount;
			}
			set
			{
				n_AlipayAccount = value;
			}
		}

		public String realName
		{
			get
			{
				return n_RealName;
			}
			set
			{
				n_RealName = value;
			}
		}

		public String mobilePhone
		{
			get
			{
				return n_MobilePhone;
			}
			set
			{
				n_MobilePhone = value;
			}
		}

		public String successTime
		{
			get
			{
				return n_SuccessTime;
			}
			set
			{
				n_SuccessTime = value;
			}
		}

		public int successFlag
		{
			get
			{
				return n_SuccessFlag;
			}
			set
			{
				n_SuccessFlag = value;
			}
		}
	}

	/// <summary>
	/// It declares no members of its own, so any content it serializes comes only from
	/// BasedProtoMsg.
	/// </summary>
	public class CsRedGiftExchangeHistory : BasedProtoMsg
	{
	}

	public class ScRedGiftExchangeHistory : BasedProtoMsg
	{
		private List<PsRedGiftGemOrder> n_Orders;

		public List<PsRedGiftGemOrder> orders
		{
			get
			{
				return n_Orders;
			}
			set
			{
				n_Orders = value;
			}
		}
	}
}
