using System.Net;
using System.Net.Sockets;

/// <summary>
/// iPhone：按服务器地址解析出可连接的地址和地址族（IPv4 / IPv6）
/// </summary>
public class CompatibilityIP
{
    /// <summary>
    /// A literal address keeps its own family; a host name takes the first address the resolver
    /// gives. The port is not needed to resolve.
    /// </summary>
    public static void GetIpType(string ip, string port, out string newIp, out AddressFamily addressFamily)
    {
        IPAddress address;
        if (!IPAddress.TryParse(ip, out address))
        {
            address = Dns.GetHostAddresses(ip)[0];
        }
        newIp = address.ToString();
        addressFamily = address.AddressFamily;
    }
}
