using UnityEngine;

//class XMStyleAttrBase

[System.Serializable]
public class XMStyleAttrBase
{

}
