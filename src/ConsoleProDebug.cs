/*
 * Writes Unity log messages followed by a second CPAPI line that names a filter or watch entry.
 */
using UnityEngine;

public static class ConsoleProDebug
{
	public static void Clear ()
	{

	}

	public static void LogToFilter (string inLog, string inFilterName)
	{
        Debug.Log(inLog + "\n" + "CPAPI:{\"cmd\":\"Filter\" \"name\":\"" + inFilterName + "\"}");
	}

	public static void Watch (string inName, string inValue)
	{
        Debug.Log(inName + " : " + inValue + "\n" + "CPAPI:{\"cmd\":\"Watch\" \"name\":\"" + inName + "\"}");
    }
}
