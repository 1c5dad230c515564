/*
 * Serializable containers for ad settings: a list of items, each holding four ad ID strings and
 * one OPENID string.
 */
using System.Collections.Generic;

[System.Serializable]
public class AD_Data
{
    [UnityEngine.SerializeField]
    public List<AD_Item> m_Data;
    AD_Data()
    {
        m_Data = new List<AD_Item>();
    }
}

[System.Serializable]
public class AD_Item
{
    public string[] ADID;
    public string OPENID;
    AD_Item()
    {
        ADID = new string[4];
    }
}
