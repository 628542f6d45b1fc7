/*
 * Fetches an XML config as a coroutine when the component starts, then reads the downloaded text
 * node by node, looking for a config element that has attributes. finishedLoading lets other code
 * poll for the end of the attempt. The ReadXmlAttribute overloads parse a named attribute into a
 * float, an int or their obscured counterparts. They leave the target untouched when the attribute
 * is absent.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Xml;

public class LoadXml : MonoBehaviour
{
    #region MEMBERS
	
    private string url = "http://www.config-host.example/ToysAliveConfigv02.xml";
		
	public bool finishedLoading = false;
	
	#endregion	
	
	#region UNITY_FUNCTIONS
	
	IEnumerator Start ()
	{
        this.finishedLoading = false;
		while (true)
        {
			WWW www = new WWW(url);
			// Yielding the WWW suspends the coroutine until the download completes or fails.
			yield return www;
			
			// A null or an empty error string both count as success.
			if(www.error == null || www.error == string.Empty)
			{
                StringReader stringReader = new StringReader(www.text);
                XmlTextReader reader = new XmlTextReader(stringReader);
                // Clearing XmlResolver keeps the reader from fetching external DTDs or entities
                // named in the downloaded text.
                reader.XmlResolver = null;

                while (reader.Read())
                {
                    if (reader.Name == "config" && reader.HasAttributes)
                    {
                    }
                }
			}
			else
			{
				print ("There was a www error");
				print (www.error);
                // The error is also sent to the analytics service under the "www" label.
                FlurryAnalytics.Instance().LogError("www", www.error, "www");
			}

            // Set on both the success and the error branch, so code waiting on this flag learns
            // the attempt ended, not that it succeeded.
            this.finishedLoading = true;

            break;
        }
    }
	
	#endregion

    /// <summary>
    /// Returns false and leaves att as it was when the attribute is missing or empty. Otherwise
    /// float.Parse uses the current culture and throws on malformed text; for example, "3.5" sets
    /// att to 3.5 and returns true.
    /// </summary>
    private bool ReadXmlAttribute(XmlTextReader reader, string attName, ref float att)
    {
        string tempStr = reader.GetAttribute(attName);
        if (tempStr != null && tempStr != string.Empty)
        {
            att = float.Parse(tempStr);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Works like the float overload; the parsed float is assigned to the obscured float through
    /// its conversion.
    /// </summary>
    private bool ReadXmlAttribute(XmlTextReader reader, string attName, ref CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat att)
    {
        string tempStr = reader.GetAttribute(attName);
        if (tempStr != null && tempStr != string.Empty)
        {
            att = float.Parse(tempStr);
            return true;
        }

        return false;
    }

    /// <summary>
    /// int.Parse accepts only whole numbers, so "2.0" throws instead of returning false.
    /// </summary>
    private bool ReadXmlAttribute(XmlTextReader reader, string attName, ref int att)
    {
        string tempStr = reader.GetAttribute(attName);
        if (tempStr != null && tempStr != string.Empty)
        {
            att = int.Parse(tempStr);
            return true;
        }

        return false;
    }

    private bool ReadXmlAttribute(XmlTextReader reader, string attName, ref CodeStage.AntiCheat.ObscuredTypes.ObscuredInt att)
    {
        string tempStr = reader.GetAttribute(attName);
        if (tempStr != null && tempStr != string.Empty)
        {
            att = int.Parse(tempStr);
            return true;
        }

        return false;
    }
}
