/*
 * Holds option-related message payloads as plain get/set data on BasedProtoMsg, with no logic, so
 * setters store whatever they receive, including null. Two types carry an appVersion and optionId
 * pair, and one of them adds a value. One type carries gameId, runtimePlatform and versionName.
 * ScSystemGetGpvGameOptions wraps an array of PsGpvGameOption entries, each an optionId with
 * value1 and value2.
 */
using System;

namespace RedGift
{
	public class CsSystemOptionValue : BasedProtoMsg
	{
		private String n_AppVersion;
		private String n_OptionId;

		public String appVersion
		{
			get
			{
				return n_AppVersion;
			}
			set
			{
				n_AppVersion = value;
			}
		}

		public String optionId
		{
			get
			{
				return n_OptionId;
			}
			set
			{
				n_OptionId = value;
			}
		}
	}

	public class ScSystemOptionValue : BasedProtoMsg
	{
		private String n_AppVersion;
		private String n_OptionId;
		private String n_Value;

		public String appVersion
		{
			get
			{
				return n_AppVersion;
			}
			set
			{
				n_AppVersion = value;
			}
		}

		public String optionId
		{
			get
			{
				return n_OptionId;
			}
			set
			{
				n_OptionId = value;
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
	}

	public class CsSystemGetGpvGameOptions : BasedProtoMsg
	{
		private String n_GameId;
		private String n_RuntimePlatform;
		private String n_VersionName;

		public String gameId
		{
			get
			{
				return n_GameId;
			}
			set
			{
				n_GameId = value;
			}
		}

		public String runtimePlatform
		{
			get
			{
				return n_RuntimePlatform;
			}
			set
			{
				n_RuntimePlatform = value;
			}
		}

		public String versionName
		{
			get
			{
				return n_VersionName;
			}
			set
			{
				n_VersionName = value;
			}
		}
	}

	public class PsGpvGameOption : BasedProtoMsg
	{
		private String n_OptionId;
		private String n_Value1;
		private String n_Value2;

		public String optionId
		{
			get
			{
				return n_OptionId;
			}
			set
			{
				n_OptionId = value;
			}
		}

		public String value1
		{
			get
			{
				return n_Value1;
			}
			set
			{
				n_Value1 = value;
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
	}

	public class ScSystemGetGpvGameOptions : BasedProtoMsg
	{
		/// <summary>
		/// The array stays null until it is set. When LitJson fills it from JSON, a missing items
		/// key leaves it null rather than empty, so readers should check it before iterating.
		/// </summary>
		private PsGpvGameOption[] n_Items;

		public PsGpvGameOption[] items
		{
			get
			{
				return n_Items;
			}
			set
			{
				n_Items = value;
			}
		}
	}
}
