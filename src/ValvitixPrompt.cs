/*
 * Shows a remotely configured popup whose accept button opens a store page or a URL, a limited
 * number of times per configuration. Initialize compares each remote PROMPT_POPUP_* parameter with
 * its copy in PlayerPrefs. Any difference stores the new value, resets LAST_PROMPT to now and sets
 * haveChanges, which also zeroes PROMPT_POPUP_COUNTER. ShowValvitixPrompt asks PluginManager for
 * the popup only when the content is complete and CanShowValvitixPrompt allows it. The chosen
 * button comes back through PopupButtonClickEvent to ClickValvitixPrompt.
 */
using System;
using UnityEngine;

public class ValvitixPrompt : MonoBehaviour
{
    /// <summary>
    /// Set when Initialize sees changed remote content. If PROMPT_POPUP_SHOW_AFTER_CHANGE is TRUE,
    /// it lets the next check bypass the interval, and it is cleared the first time that
    /// date-or-change test passes.
    /// </summary>
    bool haveChanges = false;
    /// <summary>
    /// Click handling compares the returned label with these strings: index 0 declines and index 1
    /// opens the store or URL. Editing the text changes both the popup and the matching.
    /// </summary>
    string[] ValvitixPromptButtons = { "No, thanks", "Get it now!" };
    
    public void Initialize(Transform parent)
    {
        if (parent != null)
        {
            this.transform.parent = parent;
        }

        // Only complete content is mirrored; if any required parameter is empty, nothing is stored
        // and the counter keeps its value.
        if (CheckValvitixPromptContent())
        {
            if (PlayerPrefs.GetString("PROMPT_POPUP_TITLE", String.Empty) != PluginManager.GetRemoteParameter("PROMPT_POPUP_TITLE"))
            {
                PlayerPrefs.SetString("PROMPT_POPUP_TITLE", PluginManager.GetRemoteParameter("PROMPT_POPUP_TITLE"));
                PlayerPrefs.SetString("LAST_PROMPT", DateTime.Now.ToString("o"));

                haveChanges = true;
            }

            if (PlayerPrefs.GetString("PROMPT_POPUP_TEXT", String.Empty) != PluginManager.GetRemoteParameter("PROMPT_POPUP_TEXT"))
            {
                PlayerPrefs.SetString("PROMPT_POPUP_TEXT", PluginManager.GetRemoteParameter("PROMPT_POPUP_TEXT"));
                PlayerPrefs.SetString("LAST_PROMPT", DateTime.Now.ToString("o"));

                haveChanges = true;
            }

            if (PlayerPrefs.GetString("PROMPT_POPUP_URL", String.Empty) != PluginManager.GetRemoteParameter("PROMPT_POPUP_URL"))
            {
                PlayerPrefs.SetString("PROMPT_POPUP_URL", PluginManager.GetRemoteParameter("PROMPT_POPUP_URL"));
                PlayerPrefs.SetString("LAST_PROMPT", DateTime.Now.ToString("o"));

                haveChanges = true;
            }

            if (PlayerPrefs.GetString("PROMPT_POPUP_APPID", String.Empty) != PluginManager.GetRemoteParameter("PROMPT_POPUP_APPID"))
            {
                PlayerPrefs.SetString("PROMPT_POPUP_APPID", PluginManager.GetRemoteParameter("PROMPT_POPUP_APPID"));
                PlayerPrefs.SetString("LAST_PROMPT", DateTime.Now.ToString("o"));

                haveChanges = true;
            }

            if (PlayerPrefs.GetString("PROMPT_POPUP_INTERVAL", String.Empty) != PluginManager.GetRemoteParameter("PROMPT_POPUP_INTERVAL"))
            {
                PlayerPrefs.SetString("PROMPT_POPUP_INTERVAL", PluginManager.GetRemoteParameter("PROMPT_POPUP_INTERVAL"));
                Logger.Log("PROMPT INTERVAL=" + PluginManager.GetRemoteParameter("PROMPT_POPUP_INTERVAL"));
                PlayerPrefs.SetString("LAST_PROMPT", DateTime.Now.ToString("o"));

                haveChanges = true;
            }

            if (PlayerPrefs.GetString("PROMPT_POPUP_COUNT", String.Empty) != PluginManager.GetRemoteParameter("PROMPT_POPUP_COUNT"))
            {
                PlayerPrefs.SetString("PROMPT_POPUP_COUNT", PluginManager.GetRemoteParameter("PROMPT_POPUP_COUNT"));
                Logger.Log("PROMPT COUNT=" + PluginManager.GetRemoteParameter("PROMPT_POPUP_COUNT"));
                PlayerPrefs.SetString("LAST_PROMPT", DateTime.Now.ToString("o"));

                haveChanges = true;
            }

            if (PlayerPrefs.GetString("PROMPT_POPUP_ENABLE", String.Empty) != PluginManager.GetRemoteParameter("PROMPT_POPUP_ENABLE"))
            {
                PlayerPrefs.SetString("PROMPT_POPUP_ENABLE", PluginManager.GetRemoteParameter("PROMPT_POPUP_ENABLE"));
                PlayerPrefs.SetString("LAST_PROMPT", DateTime.Now.ToString("o"));

                haveChanges = true;
            }

            Logger.Log("HAVE CHANGES=" + haveChanges);

            if (haveChanges)
            {
                // A new configuration starts with a fresh display count.
                PlayerPrefs.SetInt("PROMPT_POPUP_COUNTER", 0);
            }


        }

        // Subscribed whether or not the content is complete, and each Initialize call adds one
        // more handler.
        PluginManager.PopupButtonClickEvent += new AdActionString(ClickValvitixPrompt);
    }

    public void Initialize()
    {
        Initialize(null);
    }

    /// <summary>
    /// now skips the interval and count checks, but complete content and PROMPT_POPUP_ENABLE equal
    /// to TRUE are still required.
    /// </summary>
    public void ShowValvitixPrompt(bool now)
    {
        if (CheckValvitixPromptContent() && CanShowValvitixPrompt(now))
        {
			
            PluginManager.ShowPopup(PluginManager.GetRemoteParameter("PROMPT_POPUP_TITLE"),
                PluginManager.GetRemoteParameter("PROMPT_POPUP_TEXT"),
                ValvitixPromptButtons);
				
        }
    }

    void ClickValvitixPrompt(string button)
    {
        if (button == ValvitixPromptButtons[0])
        {

        }
        else if (button == ValvitixPromptButtons[1])
        {
            // A non-empty app id takes priority; the URL is used only when the id is empty.
            if (PluginManager.GetRemoteParameter("PROMPT_POPUP_APPID") != String.Empty)
            {
                Logger.Log("OPEN APPSTORE with APp=" + PluginManager.GetRemoteParameter("PROMPT_POPUP_APPID"));
                PluginManager.DisplayAppInStore(PluginManager.GetRemoteParameter("PROMPT_POPUP_APPID"));
            }
            else
            {
                Logger.Log("OPEN URL=" + PluginManager.GetRemoteParameter("PROMPT_POPUP_URL"));
                Application.OpenURL(PluginManager.GetRemoteParameter("PROMPT_POPUP_URL"));
            }
        }
    }

    /// <summary>
    /// The checks run in a fixed order: a disabled prompt returns false first, now returns true,
    /// then COUNT and INTERVAL must parse as integers. The first call that finds no LAST_PROMPT
    /// stores one and returns true without touching the counter.
    /// </summary>
    bool CanShowValvitixPrompt(bool now)
    {
        if (PluginManager.GetRemoteParameter("PROMPT_POPUP_ENABLE").ToUpper() != "TRUE")
        {
            return false;
        }

        if (now)
        {
            return true;
        }

        int interval = 0;
        int count = 0;

        if (!int.TryParse(PluginManager.GetRemoteParameter("PROMPT_POPUP_COUNT"), out count))
        {
            return false;
        }

        if (!int.TryParse(PluginManager.GetRemoteParameter("PROMPT_POPUP_INTERVAL"), out interval))
        {
            return false;
        }

        if (!PlayerPrefs.HasKey("LAST_PROMPT"))
        {
            PlayerPrefs.SetString("LAST_PROMPT", DateTime.Now.ToString("o"));
            return true;
        }

        DateTime lastPopup = DateTime.Parse(PlayerPrefs.GetString("LAST_PROMPT"));
        // With an interval of 3, a last prompt 4 days ago passes and one 2 days ago fails unless
        // the change override applies. TotalDays is fractional, so 3.5 days also passes.
        if ((DateTime.Now - lastPopup).TotalDays > interval || (PluginManager.GetRemoteParameter("PROMPT_POPUP_SHOW_AFTER_CHANGE").ToUpper() == "TRUE" && haveChanges))
        {
            Logger.Log("Total Days Correct or have changes is " + haveChanges);
            haveChanges = false;

            Logger.Log("count=" + count + " counter=" + PlayerPrefs.GetInt("PROMPT_POPUP_COUNTER", 0));

            // count caps displays since the last reset: with count 2 the counter goes 0 to 1 to 2,
            // and the third eligible check returns false. A shown prompt restarts the interval by
            // rewriting LAST_PROMPT.
            if (count > PlayerPrefs.GetInt("PROMPT_POPUP_COUNTER", 0))
            {
                PlayerPrefs.SetString("LAST_PROMPT", DateTime.Now.ToString("o"));
                PlayerPrefs.SetInt("PROMPT_POPUP_COUNTER", PlayerPrefs.GetInt("PROMPT_POPUP_COUNTER", 0) + 1);
                Logger.Log("Prompt Counter is Correct");
                return true;
            }
        }

        return false;
    }

    bool CheckValvitixPromptContent()
    {
		
        // APPID and SHOW_AFTER_CHANGE are not required here; an empty APPID makes the accept
        // button fall back to the URL.
        if (PluginManager.GetRemoteParameter("PROMPT_POPUP_TITLE") != string.Empty &&
            PluginManager.GetRemoteParameter("PROMPT_POPUP_TEXT") != string.Empty &&
            PluginManager.GetRemoteParameter("PROMPT_POPUP_URL") != string.Empty &&
            PluginManager.GetRemoteParameter("PROMPT_POPUP_INTERVAL") != string.Empty &&
            PluginManager.GetRemoteParameter("PROMPT_POPUP_COUNT") != string.Empty &&
            PluginManager.GetRemoteParameter("PROMPT_POPUP_ENABLE") != string.Empty)
        {
            return true;
        }

        return false;
    }
}
