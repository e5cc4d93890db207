using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Net;
using System.IO;
using System;

/// <summary>
/// Connectivity flag read each frame by MultiGameManager; it is set once per enable and never
/// polled.
/// </summary>
public class CheckNetConn : MonoBehaviour 
{
	public static CheckNetConn instance;
	public bool isConnected;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		// Until this finishes, isConnected keeps its old value, which is false on the first
		// enable.
		StartCoroutine (checkInternetConnection());
	}

	public string GetHtmlFromUri (string resource)
	{
		string html = string.Empty;
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create (resource);
		try{
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse ()) {
				// Only codes 200 to 298 pass; other statuses and exceptions return an empty
				// string.
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess) {
					using (StreamReader reader = new StreamReader (resp.GetResponseStream ())) {
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document feel free to 
						//adjust (probably stay under 300)
						char[] cs = new char[80];
						// Unread slots stay '\0' and are still appended, so a success always gives
						// 80 characters.
						reader.Read (cs, 0, cs.Length);
						foreach (char ch in cs) {
							html +=ch;
						}
					}
				}
			}
		}
		catch {
			return string.Empty;
		}

		return html;
	}

	public bool CheckNet ()
	{
		string valiadate = GetHtmlFromUri ("https://www.apple.com");
		if (valiadate == string.Empty) {
			//No valid Internet connection
			return false;
		} else {
			if (!valiadate.Contains ("schema.org/WebPage")) {
				//Page may be blocked or presenting false values
				return false;
			} else {
				//Valid and connected
				return true;
			}
		}
	}

	IEnumerator checkInternetConnection(){
		WWW www = new WWW("https://www.apple.com");
		yield return www;
		if (www.error != null) {
			isConnected = false;
		} else {
			isConnected = true;
		}
	}

}
