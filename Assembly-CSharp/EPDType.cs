/*
 * Enumerates value kinds, from sized integers to strings, objects, tables and arrays.
 */
using UnityEngine;
using System;
using System.Runtime.CompilerServices;

public enum EPDType
{
    Unknow = 0,
    Int,
    UInt,
    Int16,
    UInt16,
    Byte,
    SByte,
    Float,
    Double,
    String,
    Object,
    Table,
    Array,
}
