/*
 * Returns, as a string, the physical address of the first network interface that is neither empty
 * nor one excluded value, or an empty string if no interface qualifies.
 */
using System.Net.NetworkInformation;

public class NetworkMacAdress{
	public static string getMacAdress(){
		string mac=string.Empty;
		
		NetworkInterface[] nic=NetworkInterface.GetAllNetworkInterfaces();
		for (int i = 0; i < nic.Length; i++){
			PhysicalAddress pA=nic[i].GetPhysicalAddress();
			if(pA.ToString()!=string.Empty && pA.ToString()!="00000000000000E0"){
				mac = pA.ToString();
				return mac;
			}
		}
		
		return mac;
	}
	
	
}
