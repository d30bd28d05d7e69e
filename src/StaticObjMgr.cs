/// <summary>
/// Holds one static ObjMgr reference, which stays null until something assigns it.
/// </summary>
public class StaticObjMgr
{
	public StaticObjMgr ()
	{
	}
	
	public static ObjMgr _refObjMgr = null;
}
