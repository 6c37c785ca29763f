/*
 * Empty MonoBehaviour component with no fields; its Main method does nothing.
 */
using UnityEngine;

[System.Serializable]
public class AndroidInputDefine : MonoBehaviour {
    public virtual void Main(){}
}
