// Stand-in for UnitySerializer's (whydoidoit) Radical utility class.
using System;
using UnityEngine;

public static class Radical
{
    // Destroys the GameObject's component of that type, if it has one.
    public static void RemoveComponent(GameObject go, Type type)
    {
        Component c = go.GetComponent(type);
        if (c != null)
            UnityEngine.Object.Destroy(c);
    }
}
