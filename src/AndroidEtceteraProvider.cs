using UnityEngine;

/// <summary>
/// Native popups and prompts on Android and Amazon through the Etcetera plugin. The player's answer
/// comes back as a message to this object: the button pressed, the prompt's text (two fields
/// separated by a line break) or a cancel.
/// </summary>
public class AndroidEtceteraProvider : MonoBehaviour
{
	public event AdActionString PopupButtonClickEvent;
	public event AdAction PopupCancelledEvent;
	public event AdAction PromptCancelledEvent;
	public event AdActionString PromptWithOneFieldFinishedEvent;
	public event AdActionTwoStrings PromptWithTwoFieldFinishedEvent;
	public event AdAction UpdatePopupFinnishedEvent;
	public event AdAction FalseBackFromBackgroundEvent;

	const string UpdateButton = "Update";

	bool updatePopupShown;

	void OnPopupButtonClick(string button)
	{
		if(PopupButtonClickEvent != null)
		{
			PopupButtonClickEvent(button);
		}
	}

	void OnPopupCancelled()
	{
		if(PopupCancelledEvent != null)
		{
			PopupCancelledEvent();
		}
	}

	void OnPromptCancelled()
	{
		if(PromptCancelledEvent != null)
		{
			PromptCancelledEvent();
		}
	}

	void OnUpdatePopupFinnished()
	{
		if(UpdatePopupFinnishedEvent != null)
		{
			UpdatePopupFinnishedEvent();
		}
	}

	void OnFalseBackFromBackground()
	{
		if(FalseBackFromBackgroundEvent != null)
		{
			FalseBackFromBackgroundEvent();
		}
	}

	public void Initialize(Transform parent)
	{
		if(parent != null)
		{
			transform.parent = parent;
		}
		EtceteraAndroid.init(name);
	}

	public void ShowPopup(string title, string message, string[] buttons)
	{
		updatePopupShown = false;
		EtceteraAndroid.showAlert(title, message, buttons);
	}

	public void ShowPrompt(string title, string message, string[] placeHolders, bool autocomplete)
	{
		EtceteraAndroid.showPrompt(title, message, placeHolders, autocomplete);
	}

	/// <summary>
	/// Asks the player to update to version; "Update" opens the game's page in the store of the
	/// manager this provider belongs to.
	/// </summary>
	public void ShowUpdatePopup(string version, string text)
	{
		updatePopupShown = true;
		EtceteraAndroid.showAlert("Version " + version, text, new string[] { UpdateButton, "Later" });
	}

	#region messages from the plugin
	void alertButtonClicked(string button)
	{
		if(!updatePopupShown)
		{
			OnPopupButtonClick(button);
			return;
		}
		updatePopupShown = false;
		if(button == UpdateButton)
		{
			OnFalseBackFromBackground();
			Application.OpenURL(transform.parent.GetComponent<PlatformPluginManager>().GetAppLink());
		}
		OnUpdatePopupFinnished();
	}

	void alertCancelled(string info)
	{
		if(!updatePopupShown)
		{
			OnPopupCancelled();
			return;
		}
		updatePopupShown = false;
		OnUpdatePopupFinnished();
	}

	void promptFinished(string text)
	{
		string[] fields = text.Split('\n');
		if(fields.Length == 2)
		{
			if(PromptWithTwoFieldFinishedEvent != null)
			{
				PromptWithTwoFieldFinishedEvent(fields[0], fields[1]);
			}
		}
		else if(PromptWithOneFieldFinishedEvent != null)
		{
			PromptWithOneFieldFinishedEvent(text);
		}
	}

	void promptCancelled(string info)
	{
		OnPromptCancelled();
	}
	#endregion
}
