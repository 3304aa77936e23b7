// Stands in for the PlayHaven SDK's Unity binding: the manager component, whose events carry the
// native side's callbacks, and the content requester component for one placement. Each call logs
// itself; the host's part raises a callback through the manager's method of the same name.
using UnityEngine;

public class PlayHavenManager : MonoBehaviour
{
	public event System.Action<string> contentDismissedEvent;
	public event System.Action<string, string> contentFailedEvent;

	public void contentDismissed(string placement) { if (contentDismissedEvent != null) contentDismissedEvent(placement); }
	public void contentFailed(string placement, string error) { if (contentFailedEvent != null) contentFailedEvent(placement, error); }
}

public class PlayHavenContentRequester : MonoBehaviour
{
	public string placement;

	public void Request() { SdkCall.Log("PlayHavenContentRequester.Request", placement); }
	public void PreFetch() { SdkCall.Log("PlayHavenContentRequester.PreFetch", placement); }
}
