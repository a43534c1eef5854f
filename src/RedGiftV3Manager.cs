/*
 * Holds the injected message sender. Its private handler asks the server for the account's social
 * connections after sign-in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

public class RedGiftV3Manager
{
	[Inject]
    public RedGift.RenrerioMessageSender messageSender { get; set; }
	
	[PostConstruct]
    public void Initialize()
    {
	}

	private void RedGift_SignInSuccess()
	{
		messageSender.CsAccountGetSocialConnections();
	}
}
