/*
 * Base loader component whose Load and Main hooks do nothing until overridden.
 */
using System;
using UnityEngine;
using CarPhy;


[System.Serializable]
public class LoaderBase : MonoBehaviour
{
    public LoaderBase()
    {
        }
    public virtual void Load()
    {
    }
        
    public virtual void Main()
    {
    }
}
