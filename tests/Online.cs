using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Starts the game's-server stand-in once and points the settings at it: WWW_BASE_URL for WWW,
/// http_proxy for the IP check, PLAYGAMES_IMAGE_URL for the profile picture.
/// </summary>
public static class Online {
	public static GameServer server = Start ();

	static GameServer Start () {
		GameServer s = GameServer.Start (0);
		Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:" + s.port);
		Environment.SetEnvironmentVariable ("PLAYGAMES_IMAGE_URL", "https://pics.example/me.png");
		return s;
	}

	public static void Up () { Environment.SetEnvironmentVariable ("WWW_BASE_URL", "http://127.0.0.1:" + server.port); }

	/// <summary>Nothing listens on port 1, so every request fails to connect.</summary>
	public static void Down () { Environment.SetEnvironmentVariable ("WWW_BASE_URL", "http://127.0.0.1:1"); }

	/// <summary>A server that answers the next request with an empty 200 reply.</summary>
	public static void Empty () {
		var listener = new TcpListener (IPAddress.Loopback, 0);
		listener.Start ();
		Environment.SetEnvironmentVariable ("WWW_BASE_URL", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		Task.Run (() => {
			using (TcpClient client = listener.AcceptTcpClient ()) {
				NetworkStream stream = client.GetStream ();
				stream.Read (new byte[65536]);
				stream.Write (System.Text.Encoding.ASCII.GetBytes ("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
			}
			listener.Stop ();
		});
	}

	/// <summary>The multiplayer pregame opened from the menu with that many coins.</summary>
	public static MultiPregame OpenPregame (int coins) {
		Up ();
		Host.Load ();
		PlayerPrefs.SetInt ("SPECIALPOINTS", coins);
		Engine.Run (1.5f);
		Host.Find<ModeSelector> ().SelectMode (4);
		MainMenuGUI.instance.OnPlayButtonClick ();
		Engine.Run (0.1f);
		return Host.Find<MultiPregame> ();
	}

	/// <summary>Plays from the pregame with a bet of 300 through the countdown into the match.</summary>
	public static MultiPregame StartMatch () {
		MultiPregame pregame = OpenPregame (1000);
		pregame.OnClickIncrementBet ();
		pregame.OnClickIncrementBet ();
		pregame.OnPlayButtonClick ();
		Engine.Run (5.5f);
		return pregame;
	}
}
