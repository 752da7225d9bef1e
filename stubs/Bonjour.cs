// Stand-in for the native Game Center / Bluetooth plug-in (not the real plug-in): it links two copies of the
// program on this machine over UDP on loopback. POOL_LINK_PORT is this copy's port, POOL_PEER_PORT the other's.
// What arrives is written into the preferences store where the scripts read it, as the plug-in did.
// Sign-in, achievements and ads are only logged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public static class Bonjour
{
	static UdpClient sSocket;
	static IPEndPoint sPeer;
	static bool sPeerSeen, sRequestReceived, sRequestConfirm;
	static float sNumber, sPeerNumber = -1f;
	static int sGameState;
	static float[] sStick = new float[5], sScratch = new float[3], sVelocityX = new float[16], sVelocityZ = new float[16];

	static int Setting(string name, int fallback)
	{
		int value;
		return int.TryParse(Environment.GetEnvironmentVariable(name), out value) ? value : fallback;
	}

	static void Open()
	{
		if (sSocket != null)
			return;
		sSocket = new UdpClient(new IPEndPoint(IPAddress.Loopback, Setting("POOL_LINK_PORT", 47801)));
		sPeer = new IPEndPoint(IPAddress.Loopback, Setting("POOL_PEER_PORT", 47802));
		Host.BeforeFrame += Receive;
	}

	static void Send(string verb, params float[] values)
	{
		Open();
		string[] parts = new string[values.Length + 1];
		parts[0] = verb;
		for (int i = 0; i < values.Length; i++)
			parts[i + 1] = values[i].ToString("R", CultureInfo.InvariantCulture);
		byte[] data = System.Text.Encoding.UTF8.GetBytes(string.Join(" ", parts));
		sSocket.Send(data, data.Length, sPeer);
	}

	// Applies what the other copy has sent since the last frame.
	static void Receive()
	{
		while (sSocket != null && sSocket.Available > 0)
		{
			IPEndPoint from = null;
			string[] parts = System.Text.Encoding.UTF8.GetString(sSocket.Receive(ref from)).Split(' ');
			float[] v = new float[parts.Length - 1];
			for (int i = 1; i < parts.Length; i++)
				v[i - 1] = float.Parse(parts[i], CultureInfo.InvariantCulture);
			Apply(parts[0], v);
		}
	}

	static void Apply(string verb, float[] v)
	{
		switch (verb)
		{
			case "hello":
				if (!sPeerSeen)
					Send("hello");
				sPeerSeen = true;
				break;
			case "bye":
				sPeerSeen = false;
				break;
			case "seconds":
				sPeerNumber = v[0];
				DecidePlayer();
				break;
			case "stick":
				sStick = v;
				break;
			case "velocity":
				string[] keys = { "vlx", "vly", "vlz", "angx", "angy", "angz", "magnitude" };
				for (int i = 0; i < keys.Length; i++)
					PlayerPrefs.SetFloat(keys[i], v[i]);
				break;
			case "table":
				for (int i = 0; i < 16; i++)
				{
					PlayerPrefs.SetFloat(i + "ballposx", v[i * 6]);
					PlayerPrefs.SetFloat(i + "ballposy", v[i * 6 + 1]);
					PlayerPrefs.SetFloat(i + "ballposz", v[i * 6 + 2]);
				}
				PlayerPrefs.SetInt("chance", (int)v[96]);
				PlayerPrefs.SetInt("myScore", (int)v[98]);
				PlayerPrefs.SetInt("othScore", (int)v[97]);
				PlayerPrefs.SetFloat("mode", 1f);
				break;
			case "scratch":
				sScratch = v;
				break;
			case "velocities":
				Array.Copy(v, 0, sVelocityX, 0, 16);
				Array.Copy(v, 16, sVelocityZ, 0, 16);
				break;
			case "state":
				sGameState = (int)v[0];
				break;
			case "winner":
				PlayerPrefs.SetInt("winner", (int)v[0]);
				break;
			case "rematch":
				sRequestReceived = true;
				break;
			case "confirm":
				sRequestConfirm = true;
				break;
		}
	}

	// The larger number is Player 1; equal numbers are settled by the ports.
	static void DecidePlayer()
	{
		if (sNumber == 0f || sPeerNumber < 0f)
			return;
		bool first = sNumber != sPeerNumber ? sNumber > sPeerNumber : Setting("POOL_LINK_PORT", 47801) < Setting("POOL_PEER_PORT", 47802);
		PlayerPrefs.SetInt("Player", first ? 1 : 2);
	}

	public static void Authenticate() { Host.Output("bonjour: sign-in"); }
	public static void Connect(float number, int network)
	{
		sNumber = number;
		ResetValues(network);
		Host.Output("bonjour: connect " + (network == 1 ? "Game Center" : "Bluetooth"));
		Send("hello");
	}
	public static bool Connected(int network) { return network != 0 && sPeerSeen; }
	public static void SendSeconds(float number, int network)
	{
		sNumber = number;
		Send("seconds", number);
		DecidePlayer();
	}
	public static void Disconnect(int network)
	{
		if (sSocket != null)
			Send("bye");
		sPeerSeen = false;
	}
	public static void ResetValues(int network)
	{
		sRequestReceived = sRequestConfirm = false;
		sGameState = 0;
		sScratch = new float[3];
	}
	public static void SendStickData(float[] values, int network) { Send("stick", values); }
	public static float GetStickTransform(int index, int network) { return sStick[index]; }
	public static void SendVelocity(float[] values, int network) { Send("velocity", values); }
	public static void SendTransform(float[] values, int chance, int myScore, int otherScore, int network)
	{
		List<float> all = new List<float>(values);
		all.Add(chance);
		all.Add(myScore);
		all.Add(otherScore);
		Send("table", all.ToArray());
	}
	public static void SendScratchData(float[] values, int network) { Send("scratch", values); }
	public static float GetScratch(int index, int network) { return sScratch[index]; }
	public static void SendAllBallVelocity(float[] x, float[] z, int network)
	{
		List<float> all = new List<float>(x);
		all.AddRange(z);
		Send("velocities", all.ToArray());
	}
	public static float ReceiveAllBallVelocity(int ball, int axis, int network) { return axis == 0 ? sVelocityX[ball] : sVelocityZ[ball]; }
	// The game state (1 paused, 0 playing) is shared: it changes on both sides.
	public static void SendGameState(int state, int network)
	{
		sGameState = state;
		Send("state", state);
	}
	public static int ReceiveGameState(int network) { return sGameState; }
	public static void SendWinner(int winner, int network) { Send("winner", winner); }
	public static void SendRematchRequest(int network) { Send("rematch"); }
	public static bool IsRequestReceived(int network) { return sRequestReceived; }
	public static void SendRematchIsConfirm(int network) { Send("confirm"); }
	public static bool IsRequestConfirm(int network) { return sRequestConfirm; }
	public static void SendAcheivment(int achievement, int percent) { Host.Output("bonjour: achievement " + achievement + " " + percent + "%"); }
	public static void mShowChatBoost() { Host.Output("bonjour: full-screen ad"); }
}
