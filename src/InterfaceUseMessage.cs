/// <summary>
/// Base message handler whose UseMessageNetwork ignores every message; subclasses override it.
/// </summary>
public class InterfaceUseMessage {
	
	public virtual void UseMessageNetwork(string msg,bool isJ1=true)
	{
		
	}
}
