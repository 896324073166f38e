/*
 * Holds a single mode identifier string as a shared constant.
 */
using UnityEngine;

public static class YJCS_CommonConst
{
    public const string Mode_Id = "yjcc";
}
