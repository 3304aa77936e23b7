/*
 * Picks a platform manager component for the running context, attaches it to this game object and
 * initializes it; on any other platform it logs a warning and leaves no manager. The static field
 * is shared by every static accessor, so parameter lookups, popups and store calls all go through
 * whatever Start last set. The platform side reports back through the internal raisers, each of
 * which invokes its event only when something is subscribed.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The plugin manager that a scene holds: it creates the platform's manager, initializes it, and
/// hands each result of the platform on to its events, so that a game hears them.
/// </summary>
public class PluginManager : MonoBehaviour
{
	/// <summary>
	/// Static, so one manager serves the whole process; until Start sets it, local lookups give
	/// null and remote lookups give string.Empty.
	/// </summary>
	static PlatformPluginManager platformPluginManager;

	public static event AdAction PluginManagerIsReadyEvent;
	public static event AdAction EndOfAdEvent;
	public static event AdAction DisableAllTouchesEvent;
	public static event AdAction EnableAllTouchesEvent;
	public static event AdActionString PurchaseSucesfullEvent;
	public static event AdActionString PurchaseFailEvent;
	public static event AdAction RestoreInappsSuccessfullEvent;
	public static event AdAction RestoreInappsFailEvent;
	public static event AdAction InitInappsSuccessfullEvent;
	public static event AdActionString GetWorldRankSucesfullEvent;
	public static event AdAction GetWorldRankFailEvent;
	public static event AdActionString PopupButtonClickEvent;
	public static event AdAction PopupCancelledEvent;
	public static event AdActionString PromptWithOneFieldFinishedEvent;
	public static event AdActionTwoStrings PromptWithTwoFieldFinishedEvent;
	public static event AdAction PromptCancelledEvent;
	public static event AdAction UpdatePopupFinnishedEvent;

	void Start()
	{
		// Cleared first so that a manager left from an earlier Start is not kept when neither
		// branch below matches.
		platformPluginManager = null;
		if(Application.isEditor)
		{
			platformPluginManager = gameObject.AddComponent<EditorPluginManager>();
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			// A device model starting with "Amazon" gets the Amazon manager, any other Android
			// device the Android one; the cast gives both arms of the conditional a common type.
			platformPluginManager = isKindleDevice() ? (PlatformPluginManager)gameObject.AddComponent<AmazonPluginManager>() : gameObject.AddComponent<AndroidPluginManager>();
		}
		// Reached on every platform other than the editor and Android, where Initialize is skipped
		// and the field stays null.
		if(platformPluginManager == null)
		{
			Debug.LogWarning("No plugin manager for " + Application.platform);
			return;
		}
		platformPluginManager.Initialize();
	}

	/// <summary>
	/// Amazon's devices report their maker first in the device model.
	/// </summary>
	public static bool isKindleDevice()
	{
		return SystemInfo.deviceModel.StartsWith("Amazon");
	}

	#region Parameters
	/// <summary>
	/// A value of the platform's local parameters, null when absent.
	/// </summary>
	public static string GetLocalParameter(string key)
	{
		string value;
		// The test on the component uses Unity's object truth check, so a destroyed manager counts
		// as absent, as does a missing table or key.
		if(!platformPluginManager || platformPluginManager.localParameters == null || !platformPluginManager.localParameters.TryGetValue(key, out value))
		{
			return null;
		}
		return value;
	}

	/// <summary>
	/// A value of the platform's local parameters, by the game's name for it; when absent, false and
	/// a log asking for the tag.
	/// </summary>
	public static bool TryGetLocalParameter(string key, out string value)
	{
		// Null covers both a missing key and a missing manager, so either case logs and returns
		// false.
		value = GetLocalParameter(key);
		if(value == null)
		{
			Logger.Log("Plugin Manager dont have " + key + " in file with local parameters, please add this tag to local parameters file");
			return false;
		}
		return true;
	}

	/// <summary>
	/// The key of a value of the platform's local parameters, null when absent.
	/// </summary>
	public static string GetLocalParameterKey(string value)
	{
		if(!platformPluginManager || platformPluginManager.localParameters == null)
		{
			return null;
		}
		// A linear scan where the first matching value wins; with duplicate values, such as
		// {"a":"x","b":"x"}, which key comes back depends on the dictionary's enumeration order.
		foreach(KeyValuePair<string, string> parameter in platformPluginManager.localParameters)
		{
			if(parameter.Value == value)
			{
				return parameter.Key;
			}
		}
		return null;
	}

	/// <summary>
	/// A value of the remote parameters, string.Empty when absent.
	/// </summary>
	public static string GetRemoteParameter(string key)
	{
		string value;
		// Unlike the local lookup, an absent value comes back as string.Empty, so a caller cannot
		// tell a missing key from an empty value.
		if(!platformPluginManager || !platformPluginManager.remoteParameters.TryGetValue(key, out value))
		{
			return string.Empty;
		}
		return value;
	}
	#endregion

	/// <summary>
	/// Forwards straight to the platform manager, so call it only after Start has set one.
	/// </summary>
	public static void ShowPopup(string title, string message, string[] buttons)
	{
		platformPluginManager.ShowPopup(title, message, buttons);
	}

	/// <summary>
	/// Forwards straight to the platform manager, with the same need for Start to have run first.
	/// </summary>
	public static void DisplayAppInStore(string appId)
	{
		platformPluginManager.DisplayAppInStore(appId);
	}

	#region Raisers
	/// <summary>
	/// Each raiser checks for subscribers first, because invoking an event with no handlers means
	/// calling a null delegate, which throws.
	/// </summary>
	internal static void OnPluginManagerIsReady()
	{
		if(PluginManagerIsReadyEvent != null)
			PluginManagerIsReadyEvent();
	}

	internal static void OnEndOfAd()
	{
		if(EndOfAdEvent != null)
			EndOfAdEvent();
	}

	internal static void OnDisableAllTouches()
	{
		if(DisableAllTouchesEvent != null)
			DisableAllTouchesEvent();
	}

	internal static void OnEnableAllTouches()
	{
		if(EnableAllTouchesEvent != null)
			EnableAllTouchesEvent();
	}

	internal static void OnPurchaseSucesfull(string key)
	{
		if(PurchaseSucesfullEvent != null)
			PurchaseSucesfullEvent(key);
	}

	internal static void OnPurchaseFail(string key)
	{
		if(PurchaseFailEvent != null)
			PurchaseFailEvent(key);
	}

	internal static void OnRestoreInappsSuccesssfull()
	{
		if(RestoreInappsSuccessfullEvent != null)
			RestoreInappsSuccessfullEvent();
	}

	internal static void OnRestoreInappsFail()
	{
		if(RestoreInappsFailEvent != null)
			RestoreInappsFailEvent();
	}

	internal static void OnInitInappsSuccessfull()
	{
		if(InitInappsSuccessfullEvent != null)
			InitInappsSuccessfullEvent();
	}

	internal static void OnGetWorldRankSucesfull(string rank)
	{
		if(GetWorldRankSucesfullEvent != null)
			GetWorldRankSucesfullEvent(rank);
	}

	internal static void OnGetWorldRankFail()
	{
		if(GetWorldRankFailEvent != null)
			GetWorldRankFailEvent();
	}

	internal static void OnPopupClick(string button)
	{
		if(PopupButtonClickEvent != null)
			PopupButtonClickEvent(button);
	}

	internal static void OnPopupCancelled()
	{
		if(PopupCancelledEvent != null)
			PopupCancelledEvent();
	}

	internal static void OnPromptWithOneFieldFinished(string text)
	{
		if(PromptWithOneFieldFinishedEvent != null)
			PromptWithOneFieldFinishedEvent(text);
	}

	/// <summary>
	/// The two prompt texts are passed on in the order the platform gave them.
	/// </summary>
	internal static void OnPromptWithTwoFieldFinished(string first, string second)
	{
		if(PromptWithTwoFieldFinishedEvent != null)
			PromptWithTwoFieldFinishedEvent(first, second);
	}

	internal static void OnPromptCancelled()
	{
		if(PromptCancelledEvent != null)
			PromptCancelledEvent();
	}

	internal static void OnUpdatePopupFinnished()
	{
		if(UpdatePopupFinnishedEvent != null)
			UpdatePopupFinnishedEvent();
	}
	#endregion
}
