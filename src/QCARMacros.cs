/*
 * Supplies one compile-time string constant naming the platform DLL.
 */
using UnityEngine;


internal struct QCARMacros
{
    public const string PLATFORM_DLL = "QCARWrapper";
}
