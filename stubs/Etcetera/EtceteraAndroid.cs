// Stands in for the Etcetera plugin's Android binding (native alerts and prompts). Each call logs
// itself; the player's answer (a button, the typed text, a cancel) reaches the object named at init
// as a message that the host's part sends (the messages AndroidEtceteraProvider takes).

public static class EtceteraAndroid
{
	public static void init(string listener) { SdkCall.Log("EtceteraAndroid.init", listener); }
	public static void showAlert(string title, string message, string[] buttons) { SdkCall.Log("EtceteraAndroid.showAlert", title, message, buttons); }
	public static void showPrompt(string title, string message, string[] placeHolders, bool autocomplete) { SdkCall.Log("EtceteraAndroid.showPrompt", title, message, placeHolders, autocomplete); }
}
