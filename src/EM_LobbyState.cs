// The lobby's screens, as ManagerLobby's SelectUI slots hold them.
public enum EM_LobbyState
{
	role = 0,
	weapon = 1,
	item = 2,
	map = 3,
	iap = 4,
	score = 5,
	up = 6,
}
