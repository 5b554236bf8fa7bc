// Stand-in for CompatibilityIP, the iOS IPv6 helper: resolves the server's host name and gives the first
// address with its address family.
using System.Net;
using System.Net.Sockets;

public static class CompatibilityIP
{
    public static void GetIpType(string serverIp, string port, out string newServerIp, out AddressFamily ipType)
    {
        newServerIp = serverIp;
        ipType = AddressFamily.InterNetwork;
        try
        {
            IPAddress[] addresses = Dns.GetHostAddresses(serverIp);
            if (addresses.Length > 0)
            {
                newServerIp = addresses[0].ToString();
                ipType = addresses[0].AddressFamily;
            }
        }
        catch (SocketException)
        {
        }
        catch (System.ArgumentException)
        {
        }
    }
}
