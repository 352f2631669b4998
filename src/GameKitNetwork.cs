/*
 * Puts two GameKit transports behind one static facade: a Bluetooth peer-picker session and a Game
 * Center matchmaker. Before anything else, showPeerPicker, showMatchmaker and the invite handlers
 * call setup. setup removes every plugin handler, tears down any connection through disconnectAll,
 * then hooks the handlers and the send delegate for the chosen transport. Plugin callbacks update
 * the shared static state (connection flag, local and remote ids, logical host) and then re-raise
 * the public events. The field initializer of m_bInited runs initialPlugin when the class is first
 * used, so the invite handlers are hooked then if Game Center is available.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameKitNetwork
{
	public enum ConnectionType
	{
		Bluetooth,
		GameCenter,
	};

	public delegate void EventTypeNullArgs();
	/// <summary>
	/// Raised only after isConnected, localId, remoteIds and the logical host are updated, so
	/// subscribers can read them inside the handler.
	/// </summary>
	public static event EventType_String_StringArray onSetupDidFinish;
	public static event EventTypeNullArgs onSetupDidCancel;
	/// <summary>
	/// Also receives the error text from per-player connection failures on either transport.
	/// </summary>
	public static event EventType_String onSetupDidFail;

	/// <summary>
	/// Both invite events are raised only after setup has switched to Game Center, which also ends
	/// any current session.
	/// </summary>
	public static event EventTypeNullArgs onAcceptedInvite;
	public static event EventType_StringArray onPlayersToInvite;

	public static event EventType_String onPlayerDisconnected;
	public static event EventType_String_String onNetworkDidReceiveData;
	public delegate void EventType_String(string s);
	public delegate void EventType_StringArray(string[] ss);
	public delegate void EventType_String_String(string s1, string s2);
	public delegate void EventType_String_StringArray(string s, string[] ss);

	//-------------------------------------------------------------------
	private static bool m_bInited = initialPlugin();

	public static bool isConnected
	{
		get { return m_isConnected; }
		private set { m_isConnected = value; }
	}
	private static bool m_isConnected = false;

	public static ConnectionType connectionType
	{
		get { return m_connectionType; }
		private set { m_connectionType = value; }
	}
	private static ConnectionType m_connectionType = ConnectionType.Bluetooth;

	public static string localId
	{
		get { return m_localId; }
		private set { m_localId = value; }
	}
	private static string m_localId = string.Empty;

	public static string[] remoteIds
	{
		get { return m_remoteIds; }
		private set { m_remoteIds = value; }
	}
	/// <summary>
	/// One shared empty array, used as the starting value and as the reset value in disconnectAll.
	/// </summary>
	private static string[] m_emptyIds = new string[0];
	private static string[] m_remoteIds = m_emptyIds;

	public static bool isLogicalHost
	{
		get { return m_isLogicalHost; }
		private set { m_isLogicalHost = value; }
	}
	private static bool m_isLogicalHost = false;

	public static string logicalHostId
	{
		get { return m_logicalHostId; }
		private set { m_logicalHostId = value; }
	}
	private static string m_logicalHostId = string.Empty;

	/// <summary>
	/// Ids of players who are in voice chat now. The voice callbacks fill it and stopVoiceChat
	/// empties it.
	/// </summary>
	private static List<string> m_voiceChatIds = new List<string>();

	//-------------------------------------------------------------------
	public static void showPeerPicker()
	{
		// Setup comes first so the Bluetooth handlers are hooked before the picker can report
		// anything.
		setup(ConnectionType.Bluetooth);
		GameCenterPeer2PeerPlugin.showPeerPicker();
	}

	public static void showMatchmaker(int minPlayers, int maxPlayers)
	{
		// Player group and attributes both default to 0.
		showMatchmaker(minPlayers, maxPlayers, 0, 0);
	}

	//playerGroup just is a region specifier, to separate two players to fight inside this group.
	public static void showMatchmaker(int minPlayers, int maxPlayers, uint playerGroup, uint playerAttributes)
	{
		setup(ConnectionType.GameCenter);
		GameCenterMultiplayerPlugin.showMatchmaker(minPlayers, maxPlayers, playerGroup, playerAttributes);
	}

	/// <summary>
	/// Shared by both transports. remoteIds is assigned before isLogicalHostChecker runs because
	/// the checker reads m_remoteIds and localId.
	/// </summary>
	private static void OnSetupDidFinish(string localId, string[] remoteIds)
	{
		Debug.Log("OnSetupDidFinish");

		isConnected = true;
		GameKitNetwork.localId = localId;
		GameKitNetwork.remoteIds = remoteIds;

		isLogicalHost = isLogicalHostChecker();

		if (onSetupDidFinish != null) onSetupDidFinish(localId, remoteIds);
	}

	private static void OnSetupDidCancel()
	{
		Debug.Log("OnSetupDidCancel");
		if (onSetupDidCancel != null) onSetupDidCancel();
	}

	private static void OnSetupDidFail(string errorDescription)
	{
		Debug.Log("OnSetupDidFail:" + errorDescription);
		if (onSetupDidFail != null) onSetupDidFail(errorDescription);
	}

	/// <summary>
	/// The failing player id is only logged. Callers see this as an ordinary setup failure.
	/// </summary>
	private static void OnConnectionWithPlayerFailed(string playerId, string errorDescription)
	{
		Debug.Log("OnConnectionWithPlayerFailed:" + playerId + "#" + errorDescription);
		OnSetupDidFail(errorDescription);
	}

	private static void OnAcceptedInvite()
	{
		setup(ConnectionType.GameCenter);
		if (onAcceptedInvite != null) onAcceptedInvite();
	}

	private static void OnPlayersToInvite(string[] playerIds)
	{
		setup(ConnectionType.GameCenter);
		if (onPlayersToInvite != null) onPlayersToInvite(playerIds);
	}

	/// <summary>
	/// When the local id itself disconnects, remoteIds and the host stay as they were, and only the
	/// event is raised.
	/// </summary>
	private static void OnPlayerDisconnected(string playerId)
	{
		Debug.Log("OnPlayerDisconnected:" + playerId);

		if (!playerId.Equals(localId)) //remote player
		{
			// Arrays have a fixed size, so the id is removed through a list copy. Remove deletes
			// the first match only and does nothing if the id is absent.
			List<string> remoteIds = new List<string>(m_remoteIds);
			remoteIds.Remove(playerId);
			m_remoteIds = remoteIds.ToArray();

			// The host is re-elected among the players who remain. For example, local "B" with
			// remotes {"A","C"}: after "A" leaves, the ids sort to {"B","C"}, so "B" becomes the
			// host.
			isLogicalHost = isLogicalHostChecker(); //need to update logical host info
		}

		if (onPlayerDisconnected != null) onPlayerDisconnected(playerId);
	}

	/// <summary>
	/// Closes both transports whatever the current type is. It leaves connectionType and the send
	/// delegate unchanged, so sendMessage still forwards to the last transport.
	/// </summary>
	public static void disconnectAll()
	{
		Debug.Log("disconnectAll");

		stopVoiceChat();

		GameCenterPeer2PeerPlugin.closeSession();
		GameCenterMultiplayerPlugin.disconnectFromMatch();

		isConnected = false;
		localId = string.Empty;
		remoteIds = m_emptyIds;
		// With no remote ids this clears logicalHostId and returns false.
		isLogicalHost = isLogicalHostChecker();
	}

	//event handler
	private static void OnNetworkDidReceiveData(string message, string fromId)
	{
		if (onNetworkDidReceiveData != null) onNetworkDidReceiveData(message, fromId);
	}

	public static string sendMessage(string message, bool reliably)
	{
		// Passes null as the id list. What null means is up to the active transport's sendMessage.
		return sendMessage(null, message, reliably);
	}

	/// <summary>
	/// Returns the transport's string result, or a fixed notice string if setup has never chosen a
	/// transport.
	/// </summary>
	public static string sendMessage(string[] Ids, string message, bool reliably)
	{
		if (m_sendMessageTo != null)
		{
			return m_sendMessageTo(Ids, message, reliably);
		}
		else
		{
			return "* Network is NOT ready yet *";
		}
	}

	/// <summary>
	/// Bluetooth, and any type other than Game Center, always reports false.
	/// </summary>
	public static bool isVoiceChatAvailable()
	{
		switch (connectionType)
		{
		case ConnectionType.GameCenter:
			return GameCenterMultiplayerPlugin.isVoiceChatAvailable();

		default: //ConnectionType.Bluetooth
			return false;
		}
	}

	public static bool isVoiceChatConnectedWith(string remoteId)
	{
		return m_voiceChatIds.Contains(remoteId);
	}

	public static bool startVoiceChat()
	{
		switch (connectionType)
		{
		case ConnectionType.GameCenter:
			return GameCenterMultiplayerPlugin.startVoiceChat();

		default: //ConnectionType.Bluetooth
			return false;
		}
	}

	/// <summary>
	/// The local voice list is cleared for every transport, but only Game Center gets a native stop
	/// call.
	/// </summary>
	public static void stopVoiceChat()
	{
		m_voiceChatIds.Clear();

		switch (connectionType)
		{
		case ConnectionType.GameCenter:
			GameCenterMultiplayerPlugin.stopVoiceChat();
			break;
		}
	}

	/// <summary>
	/// Does nothing on Bluetooth, and the same holds for setVolume.
	/// </summary>
	public static void enableMicrophone(bool shouldEnable)
	{
		switch (connectionType)
		{
		case ConnectionType.GameCenter:
			GameCenterMultiplayerPlugin.enableMicrophone(shouldEnable);
			break;
		}
	}

	public static void setVolume(float volume)
	{
		switch (connectionType)
		{
		case ConnectionType.GameCenter:
			GameCenterMultiplayerPlugin.setVolume(volume);
			break;
		}
	}

	//-------------------------------------------------------------------
	//private methods:
	private static bool initialPlugin()
	{
		Debug.Log("GameKitNetwork:initialPlugin");

		// Without Game Center the invite handlers are never hooked, yet the method still returns
		// true.
		if (!GameCenterPlugin.isGameCenterAvailable()) return true;

		GameCenterMultiplayerPlugin.onAcceptedInvite += OnAcceptedInvite;
		GameCenterMultiplayerPlugin.onPlayersToInvite += OnPlayersToInvite;

		if (m_bInited) m_bInited = true;
		return true;
	}

	/// <summary>
	/// Removes every handler that setup can add, for both transports, so repeated setup calls do
	/// not stack duplicate handlers.
	/// </summary>
	private static void unregisterNetworkEvents()
	{
		GameCenterPeer2PeerPlugin.onPeerPickerDidCancel -= OnSetupDidCancel;
		GameCenterPeer2PeerPlugin.onPeerPickerDidConnectPeer -= OnPeerPickerDidConnectPeer;
		GameCenterPeer2PeerPlugin.onSessionPeerDidChangeState -= OnSessionPeerDidChangeState;
		GameCenterPeer2PeerPlugin.onSessionConnectionWithPeerFailed -= OnConnectionWithPlayerFailed;
		GameCenterPeer2PeerPlugin.onSessionDidFailWithError -= OnSetupDidFail;
		GameCenterPeer2PeerPlugin.onSessionDidReceiveData -= OnNetworkDidReceiveData;

		GameCenterMultiplayerPlugin.onMatchmakerWasCancelled -= OnSetupDidCancel;
		GameCenterMultiplayerPlugin.onMatchmakerDidFail -= OnSetupDidFail;
		GameCenterMultiplayerPlugin.onMatchmakerFoundMatch -= OnMatchmakerFoundMatch;
		GameCenterMultiplayerPlugin.onMatchPlayerDidChangeState -= OnMatchPlayerDidChangeState;
		GameCenterMultiplayerPlugin.onMatchConnectionWithPlayerFailed -= OnConnectionWithPlayerFailed;
		GameCenterMultiplayerPlugin.onMatchDidFailWithError -= OnSetupDidFail;
		GameCenterMultiplayerPlugin.onMatchDidReceiveData -= OnNetworkDidReceiveData;

		GameCenterMultiplayerPlugin.onVoiceChatPlayerConnected -= OnVoiceChatPlayerConnected;
		GameCenterMultiplayerPlugin.onVoiceChatPlayerDisconnected -= OnVoiceChatPlayerDisconnected;
	}

	/// <summary>
	/// Handlers are removed before disconnectAll, so any events the teardown raises do not reach
	/// the old handlers. connectionType is assigned last, so the stopVoiceChat inside disconnectAll
	/// still acts on the previous transport.
	/// </summary>
	private static void setup(ConnectionType type)
	{
		unregisterNetworkEvents();

		disconnectAll();

		switch(type)
		{
		case ConnectionType.Bluetooth:
			GameCenterPeer2PeerPlugin.onPeerPickerDidCancel += OnSetupDidCancel;
			GameCenterPeer2PeerPlugin.onPeerPickerDidConnectPeer += OnPeerPickerDidConnectPeer;
			GameCenterPeer2PeerPlugin.onSessionPeerDidChangeState += OnSessionPeerDidChangeState;
			GameCenterPeer2PeerPlugin.onSessionConnectionWithPeerFailed += OnConnectionWithPlayerFailed;
			GameCenterPeer2PeerPlugin.onSessionDidFailWithError += OnSetupDidFail;
			GameCenterPeer2PeerPlugin.onSessionDidReceiveData += OnNetworkDidReceiveData;

			m_sendMessageTo = GameCenterPeer2PeerPlugin.sendMessage;
			break;

		case ConnectionType.GameCenter:
			GameCenterMultiplayerPlugin.onMatchmakerWasCancelled += OnSetupDidCancel;
			GameCenterMultiplayerPlugin.onMatchmakerDidFail += OnSetupDidFail;
			GameCenterMultiplayerPlugin.onMatchmakerFoundMatch += OnMatchmakerFoundMatch;
			GameCenterMultiplayerPlugin.onMatchPlayerDidChangeState += OnMatchPlayerDidChangeState;
			GameCenterMultiplayerPlugin.onMatchConnectionWithPlayerFailed += OnConnectionWithPlayerFailed;
			GameCenterMultiplayerPlugin.onMatchDidFailWithError += OnSetupDidFail;
			GameCenterMultiplayerPlugin.onMatchDidReceiveData += OnNetworkDidReceiveData;

			GameCenterMultiplayerPlugin.onVoiceChatPlayerConnected += OnVoiceChatPlayerConnected;
			GameCenterMultiplayerPlugin.onVoiceChatPlayerDisconnected += OnVoiceChatPlayerDisconnected;

			m_sendMessageTo = GameCenterMultiplayerPlugin.sendMessage;
			break;

		default:
			// Reached only through an out-of-range cast. No sender is set, so sendMessage returns
			// the not-ready notice.
			m_sendMessageTo = null;
			break;
		}

		connectionType = type;
	}

	/// <summary>
	/// Matches the sendMessage signature of both plugins, so either one can be stored in
	/// m_sendMessageTo.
	/// </summary>
	private delegate string SendMessageToDelegate(string[] Ids, string message, bool reliably);
	private static SendMessageToDelegate m_sendMessageTo = null;

	/// <summary>
	/// Every peer computes the same host without messaging: the lowest id after a
	/// culture-sensitive sort (the default string comparison of List.Sort) of all ids.
	/// E.g. remote {"B","C"} with local "A" gives host "A".
	/// </summary>
	private static bool isLogicalHostChecker()
	{
		logicalHostId = string.Empty;

		if (m_remoteIds.Length > 0) //has anyone is connected?
		{
			List<string> ids = new List<string>(m_remoteIds);
			ids.Add(localId);

			ids.Sort();
			logicalHostId = ids[0];
		}

		// A lone player is never the host, even though the lists are not compared in that case.
		return m_remoteIds.Length > 0 && localId.Equals(logicalHostId);
	}

	private static void OnPeerPickerDidConnectPeer(string peerId, string localPeerId)
	{
		// A peer-picker connection links exactly one peer, so it is wrapped in a one-element
		// array.
		OnSetupDidFinish(localPeerId, new string[1]{peerId});
	}

	private static void OnSessionPeerDidChangeState(string peerId, int state)
	{
		// Every state except Disconnected is ignored. A Bluetooth session has one peer, so losing
		// it ends the whole session.
		switch ((GameCenterPeer2PeerPlugin.PeerConnectionState)state)
		{
		case GameCenterPeer2PeerPlugin.PeerConnectionState.Disconnected:
			OnPlayerDisconnected(peerId);
			disconnectAll();
			break;
		}
	}

	private static void OnMatchmakerFoundMatch(string[] playerIds, int expectedPlayerCount)
	{
		// Setup finishes only once the match is full (expectedPlayerCount is 0) and has at least
		// one other player. Until then it waits for more Connected changes.
		if (playerIds.Length > 0 && expectedPlayerCount == 0)
		{
			OnSetupDidFinish(GameCenterPlugin.playerIdentifier(), playerIds);
		}
	}

	private static void OnMatchPlayerDidChangeState(string playerId, int state, string[] playerIds, int expectedPlayerCount)
	{
		switch ((GameCenterMultiplayerPlugin.PlayerState)state)
		{
		case GameCenterMultiplayerPlugin.PlayerState.Connected:
			// Each new connection rechecks whether the match is full. For example, in a
			// three-player match the first Connected reports expected 1 and is ignored, and the
			// second reports 0 and finishes setup.
			OnMatchmakerFoundMatch(playerIds, expectedPlayerCount);
			break;

		case GameCenterMultiplayerPlugin.PlayerState.Disconnected:
			OnPlayerDisconnected(playerId);
			// Tears everything down once the plugin's remaining player list is empty.
			if (playerIds.Length < 1) disconnectAll();
			break;
	   }
	}

	//-------------------------------------------------------------------
	//voice
	private static void OnVoiceChatPlayerConnected(string playerId, string channelName)
	{
		// The check keeps the list free of duplicates when the same connection is reported again.
		if (!isVoiceChatConnectedWith(playerId)) m_voiceChatIds.Add(playerId);
	}

	private static void OnVoiceChatPlayerDisconnected(string playerId, string channelName)
	{
		// Removing an absent id does nothing.
		m_voiceChatIds.Remove(playerId);
	}
}
