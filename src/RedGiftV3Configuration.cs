/*
 * Configures the RedGift V3 injection context. It sets the environment profiles ("debug" or
 * "release", plus "demo") and binds the shared environment. It then builds RedGiftProperties from
 * environment keys and runtime values and binds them. Last, it maps CommandSetup to
 * RedGiftV3Command and binds the two managers as singletons. The environment must be bound before
 * BindProperties runs, since BindProperties reads from it.
 */
using System;
using Zalrevik;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using UnityEngine;
using RedGift;

public class RedGiftV3Configuration
{
	/// <summary>
	/// Fallback hb type used when the Android meta-data value is missing or unreadable.
	/// </summary>
	private int hbType = 5;

    public void DoContextConfig(MVCSContext context)
    {
        ICrossContextInjectionBinder injector = context.injectionBinder;
        ICommandBinder commandBinder = context.commandBinder;

        var profile1 = UnityEngine.Debug.isDebugBuild ? "debug" : "release";
        var profile2 = "demo";
        Env.activeProfiles = new string[] { profile1, profile2 };

        IEnvironment environment = Env.sharedInstance;
        injector.Bind<IEnvironment>().ToValue(environment);

        var properties = BindProperties(injector);
		injector.Bind<RedGiftProperties>().ToValue(properties);
        
		commandBinder.Bind(RedGiftEvents.CommandSetup).To<RedGiftV3Command>();
		injector.Bind<RedGiftV3Manager>().ToSingleton();
		injector.Bind<RedGiftV3WechatManager>().ToSingleton();
    }


	private RedGiftProperties BindProperties(IInjectionBinder injector)
	{
		var redGiftProperties = new RedGiftProperties();

        // Environment-backed fields are filled only when an IEnvironment binding exists.
        if (injector.GetBinding<IEnvironment>() != null)
        {
            var environment = injector.GetInstance<IEnvironment>();

            redGiftProperties.hbType = environment.GetProperty<int>("red-gift.hb-type");
            redGiftProperties.providerAndroid = environment.GetProperty("red-gift.provider-android");
            redGiftProperties.providerIos = environment.GetProperty("red-gift.provider-ios");
            redGiftProperties.gpvOptionGameId = environment.GetProperty("red-gift.gpv-game-id");
            // Enabled only when the property equals exactly 1.
            redGiftProperties.redGiftEnabled = environment.GetProperty<int>("red-gift.enabled") == 1;
        }

		// Replaces the hbType read from the environment above with the meta-data value or the
		// fallback.
		redGiftProperties.hbType = GetHbType();
        redGiftProperties.runtimePlatform = GetRuntimePlatform();
		redGiftProperties.versionName = Application.version;

        Debug.Log("[RedGift] redGiftProperties = " + redGiftProperties.ToStringReflection());

		return redGiftProperties;
	}

	/// <summary>
	/// Any platform other than iPhone or Android, including the editor, reports "windows".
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
	
	private int GetHbType()
	{
        // For example, "7" gives 7, while an empty or null value, or unparsable text such as "x",
        // keeps the fallback 5.
        string hbTypeStr = AndroidUtils.GetMetaDataValue("renrerio.hb-type");
        int result = hbType;
        if (!string.IsNullOrEmpty(hbTypeStr))
        {
            try
            {
                result = int.Parse(hbTypeStr);
            }
            catch (Exception ex)
            {
            }
        }
        return result;
    }

}
