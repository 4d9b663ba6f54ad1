/*
 * Logs the current call stack: a header stamped with the game time, then each frame's method name.
 */
using UnityEngine;
using System.Diagnostics;
using System.Reflection;

public class Diagnosis : MonoBehaviour
{

    public static void GetCaller()
    {
        var frames = new StackTrace().GetFrames();

        print("MetodosQueChamaram(" + Time.time + "s)>");

        foreach(var frame in frames)

        {
            print("stackTrace: " + frame.GetMethod().Name);

        }


    }

}
