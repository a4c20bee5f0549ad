/*
 * Contract for objects that report a type name as a string through GetRealType.
 */
using UnityEngine;

public interface ICTGameObject
{
    string GetRealType();
}
