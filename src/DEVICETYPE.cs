// The screens the game lays its GUI out for.
public enum DEVICETYPE
{
	iPhone,
	iPhone4,
	iPhone5,
	iPad,
	Android320x480,
	Android480x800,
}
