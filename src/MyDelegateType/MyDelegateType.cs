/*
 * Shared callback delegate types with no argument, one int, or one string.
 */
namespace MyDelegateType
{
	public delegate void EventTypeNullArgs();
	public delegate void EventType_Int(int i);
	public delegate void EventType_String(string s);
}
