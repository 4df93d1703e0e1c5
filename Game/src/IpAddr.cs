/*
 * Holds an IP and port pair along with a Cost that starts at long.MaxValue. The IP setter accepts
 * any string, while the port setter keeps the old port when the new one is outside 1 to 65535. For
 * that reason isValid checks both values again.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Text.RegularExpressions;

public class IpAddr {

    public IpAddr(string ip, int port)
    {
        setIp(ip);
        setPort(port);
        Cost = long.MaxValue;
    }

    public long Cost { get; set; }

    string mIp;

    public string Ip
    {
        get { return mIp; }
        set { setIp(value); }
    }
    int mPort;

    public int Port
    {
        get { return mPort; }
        set { setPort(value); }
    }

    void setIp(string ip)
    {
        mIp = ip;
    }

    void setPort(int port)
    {
        if (IsPortValid(port))
        {
            mPort = port;
        }
    }

    public bool isValid()
    {
        return IsIpValid(mIp) && IsPortValid(mPort);
    }

    public static bool IsIpValid(string ip)
    {
        return Regex.IsMatch(ip, @"^((2[0-4]\d|25[0-5]|[01]?\d\d?)\.){3}(2[0-4]\d|25[0-5]|[01]?\d\d?)$");
    }

    public static bool IsPortValid(int port)
    {
        return 0 < port && port <= 65535;
    }

    public override string ToString()
    {
        return mIp + ":" + mPort;
    }
}
