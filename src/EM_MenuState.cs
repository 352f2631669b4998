// The main menu's screens, as ManagerMenu's SelectUI slots hold them.
public enum EM_MenuState
{
	begin = 0,
	option = 1,
	credits = 2,
	help = 3,
}
