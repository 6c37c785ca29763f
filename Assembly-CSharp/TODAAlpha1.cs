/*
 * Alpha fade tagged DAAlpha1, opaque at 3 units and transparent at 15.
 */
using System;
using UnityEngine;
using CarPhy;


[System.Serializable]
public class TODAAlpha1 : TODAAlpha
{
    public TODAAlpha1 ()
    {
        mTag = "DAAlpha1";
        mDistCeil = 15;
        mDistFloor = 3;
    }
}
