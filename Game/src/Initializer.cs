/*
 * Fetches an address list from a CDN XML file at startup and keeps the entries whose IP and port
 * pass validation. GetAllIps returns those entries, or a single default of config.PHPIP on port
 * 9001 while the list is empty. Awake stores the component in a static field that GetInstance
 * returns.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

public class Initializer : MonoBehaviour {
	
    public static string cdn_address_xml = config.serverRes + "xml/address.xml";

    int mRetryTimes = 0;

    List<IpAddr> mIps = new List<IpAddr>();

    /// <summary>
    /// Start fills this array, so GetAllIps called before Start can return an array holding null.
    /// </summary>
    IpAddr[] mDefaultIps = new IpAddr[1] { null };

    private static Initializer instance = null;

    public static Initializer GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }
	
	// Use this for initialization
	void Start () {

        mDefaultIps[0] = new IpAddr(config.PHPIP , 9001);

        StartCoroutine(trySetupIp());
    }

    public IpAddr[] GetAllIps()
    {
        if (mIps.Count == 0)
        {
            return mDefaultIps;
        }
        else
        {
            return mIps.ToArray();
        }
    }

    IEnumerator trySetupIp()
    {
        WWW addressRequest = new WWW(cdn_address_xml);
        yield return addressRequest;
        if (addressRequest.error == null)
        {
            try
            {
                XDocument xmlFile = XDocument.Parse(addressRequest.text);
                XElement info = xmlFile.Element("info");
                foreach (XElement ip in info.Elements("ip"))
                {
                    string _ip              = ip.Value;
                    int _port               = System.Convert.ToInt32(ip.Attribute("port").Value);
                    // Entries with a bad IP or a port outside 1–65535 are skipped; a missing port
                    // attribute throws and ends parsing.
                    if (IpAddr.IsIpValid(_ip) && IpAddr.IsPortValid(_port))
                    {
                        mIps.Add(new IpAddr(_ip, _port));
                    }
                }
            }
            catch { }
        }
        else if (++mRetryTimes < 5)
        {
            // A failed fetch is retried at once, for at most five fetches in total: the fifth
            // failure makes mRetryTimes 5 and the retries stop.
            StartCoroutine(trySetupIp());
        }
    }
}
