// Stand-ins for Apple's Game Center and Bluetooth (GameKit) plugins that GameKitNetwork drives. Nothing
// connects by itself: a caller (a test, the player) makes a peer connect, send or leave, and the plugin's
// events rise on a later frame, as the native side answers.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameCenterPlugin
{
	// The signed-in local player.
	public static string LocalPlayerId = "G:1";
	public static bool isGameCenterAvailable() { return true; }
	public static string playerIdentifier() { return LocalPlayerId; }
}

// A Bluetooth session with one peer, made through the peer picker.
public static class GameCenterPeer2PeerPlugin
{
	public enum PeerConnectionState { Available, Unavailable, Connected, Disconnected, Connecting }
	public delegate void EventTypeNullArgs();
	public delegate void EventType_String(string s);
	public delegate void EventType_String_String(string s1, string s2);
	public delegate void EventType_String_Int(string s, int i);
	/// <summary>
	/// Only this class can raise these events, and it never raises the cancel or failure events, so
	/// handlers for them never run against this stub.
	/// </summary>
	public static event EventTypeNullArgs onPeerPickerDidCancel;
	public static event EventType_String_String onPeerPickerDidConnectPeer;
	public static event EventType_String_Int onSessionPeerDidChangeState;
	public static event EventType_String_String onSessionConnectionWithPeerFailed;
	public static event EventType_String onSessionDidFailWithError;
	public static event EventType_String_String onSessionDidReceiveData;

	public static string LocalPeerId = "P:1";
	static bool picking;
	static string peer;

	public static void showPeerPicker() { Debug.Log("[bluetooth] peer picker"); picking = true; }
	public static void closeSession() { peer = null; picking = false; }
	/// <summary>
	/// The ids and reliably arguments are ignored: with a peer connected, the message is only
	/// logged and the empty string is returned.
	/// </summary>
	public static string sendMessage(string[] ids, string message, bool reliably)
	{
		if (peer == null) return "Not connected";
		Debug.Log("[bluetooth] send " + message);
		return string.Empty;
	}

	// The other phone: picked in the peer picker, sending, leaving.
	public static void PeerConnects(string peerId)
	{
		if (!picking) return;
		picking = false;
		peer = peerId;
		Host.Later(() => onPeerPickerDidConnectPeer?.Invoke(peerId, LocalPeerId));
	}
	public static void PeerSends(string message)
	{
		string from = peer;
		if (from != null) Host.Later(() => onSessionDidReceiveData?.Invoke(message, from));
	}
	public static void PeerLeaves()
	{
		string from = peer;
		peer = null;
		if (from != null) Host.Later(() => onSessionPeerDidChangeState?.Invoke(from, (int)PeerConnectionState.Disconnected));
	}

	internal static void Reset() { closeSession(); }
}

// A Game Center match found by the matchmaker, with voice chat among its players.
public static class GameCenterMultiplayerPlugin
{
	public enum PlayerState { Unknown, Connected, Disconnected }
	public delegate void EventTypeNullArgs();
	public delegate void EventType_String(string s);
	public delegate void EventType_StringArray(string[] ss);
	public delegate void EventType_String_String(string s1, string s2);
	public delegate void EventType_StringArray_Int(string[] ss, int i);
	public delegate void EventType_String_Int_StringArray_Int(string s, int i, string[] ss, int j);
	/// <summary>
	/// Of these events, this stub only ever raises found-match, player-state, data and voice-chat
	/// ones; invite, cancel and failure handlers never run.
	/// </summary>
	public static event EventTypeNullArgs onAcceptedInvite;
	public static event EventType_StringArray onPlayersToInvite;
	public static event EventTypeNullArgs onMatchmakerWasCancelled;
	public static event EventType_String onMatchmakerDidFail;
	public static event EventType_StringArray_Int onMatchmakerFoundMatch;
	public static event EventType_String_Int_StringArray_Int onMatchPlayerDidChangeState;
	public static event EventType_String_String onMatchConnectionWithPlayerFailed;
	public static event EventType_String onMatchDidFailWithError;
	public static event EventType_String_String onMatchDidReceiveData;
	public static event EventType_String_String onVoiceChatPlayerConnected;
	public static event EventType_String_String onVoiceChatPlayerDisconnected;

	const string Channel = "all";
	static readonly List<string> players = new List<string>();
	static bool matchmaking, voice;
	static int wanted;

	/// <summary>
	/// Only minPlayers is used, to count the others still wanted; maxPlayers is only logged, the
	/// group and attributes are ignored, and no matchmaker view is shown.
	/// </summary>
	public static void showMatchmaker(int minPlayers, int maxPlayers, uint playerGroup, uint playerAttributes)
	{
		Debug.Log("[gamecenter] matchmaker " + minPlayers + "-" + maxPlayers + " players");
		disconnectFromMatch();
		matchmaking = true;
		wanted = minPlayers - 1;
	}
	public static void disconnectFromMatch() { players.Clear(); matchmaking = voice = false; }
	public static string sendMessage(string[] ids, string message, bool reliably)
	{
		if (players.Count == 0) return "Not connected";
		Debug.Log("[gamecenter] send " + message);
		return string.Empty;
	}
	public static bool isVoiceChatAvailable() { return players.Count > 0; }
	public static bool startVoiceChat()
	{
		if (players.Count == 0) return false;
		voice = true;
		foreach (string p in players.ToArray()) Host.Later(() => onVoiceChatPlayerConnected?.Invoke(p, Channel));
		return true;
	}
	public static void stopVoiceChat() { voice = false; }
	public static void enableMicrophone(bool shouldEnable) { Debug.Log("[gamecenter] microphone " + shouldEnable); }
	public static void setVolume(float volume) { Debug.Log("[gamecenter] volume " + volume); }

	// The other players: found by the matchmaker (the first) or joining the match, sending, leaving.
	public static void PlayerConnects(string playerId)
	{
		if (!matchmaking && players.Count == 0) return;
		bool found = matchmaking;
		matchmaking = false;
		players.Add(playerId);
		string[] ids = players.ToArray();
		int expected = Math.Max(0, wanted - ids.Length);
		if (found) Host.Later(() => onMatchmakerFoundMatch?.Invoke(ids, expected));
		else Host.Later(() => onMatchPlayerDidChangeState?.Invoke(playerId, (int)PlayerState.Connected, ids, expected));
	}
	public static void PlayerSends(string playerId, string message)
	{
		if (players.Contains(playerId)) Host.Later(() => onMatchDidReceiveData?.Invoke(message, playerId));
	}
	public static void PlayerLeaves(string playerId)
	{
		if (!players.Remove(playerId)) return;
		string[] ids = players.ToArray();
		int expected = Math.Max(0, wanted - ids.Length);
		if (voice) Host.Later(() => onVoiceChatPlayerDisconnected?.Invoke(playerId, Channel));
		Host.Later(() => onMatchPlayerDidChangeState?.Invoke(playerId, (int)PlayerState.Disconnected, ids, expected));
	}

	internal static void Reset() { disconnectFromMatch(); }
}
