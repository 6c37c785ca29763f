/*
 * Empty MonoBehaviour with only a default constructor and no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class UipPhsTest : MonoBehaviour
{
    public UipPhsTest()
    {
    }
}
