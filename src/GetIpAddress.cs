/*
 * Synchronously fetches a short web page and returns the text it reports as the caller's IP
 * address.
 */
using UnityEngine;
using System.IO;
using System.Net;


public class GetIpAddress : MonoBehaviour {
	IPHostEntry ipHostEntry;
	IPAddress[] addresses;

	// Use this for initialization
	void Start () 
	{
	}

	public string GetIpAdd()
	{
		var url = "http://checkip.dyndns.org";
		var req = System.Net.WebRequest.Create(url);
		var resp = req.GetResponse();
		var sr = new System.IO.StreamReader(resp.GetResponseStream());
		var response = sr.ReadToEnd().Trim();
		resp.Close();
		// Keeps what follows the first colon, minus one leading character, up to the next '<'.
		var parts = response.Split(':');
		var afterColon = parts[1].Substring(1);
		var ipParts = afterColon.Split('<');
		var ip = ipParts[0];

		return ip;

	}

}
