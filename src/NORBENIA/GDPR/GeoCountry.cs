/*
 * Requests the device's country from a public geolocation web service and polls the response in a
 * coroutine started through StaticCoroutine. The callback gets the parsed GeoData only when the
 * reply's status equals "success". It gets null on a network error, on another status, or on any
 * exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace NORBENIA.GDPR
{

public class GeoCountry
{
    public static void Load(System.Action<GeoData> callback)
    {
        WWW www = new WWW("http://ip-api.com/json?fields=16387");
        StaticCoroutine.DoCoroutine(WaitForRequest(www, callback));
    }

    private static IEnumerator WaitForRequest(WWW www, System.Action<GeoData> callback)
    {
        while (!www.isDone)
        {
            // Yielding the WWW object suspends the coroutine until the download finishes.
            yield return www;
        }

        if (www.error != null && www.error != string.Empty)
        {
            if (callback != null)
                callback(null);
            yield break;
        }

        // Logs the raw response for debugging.
        Debug.Log("Request load: " + www.text);

		try {                
			GeoData data = JsonUtility.FromJson<GeoData>(www.text);
	        if (data.status.CompareTo(GeoData.SuccessResult) == 0)
	        {
	            if (callback != null)
	                callback(data);
	        }
	        else
	        {
	            if (callback != null)
	                callback(null);
	        }			
		} catch {
			if (callback != null) {
				callback(null);
			}
		}
    }
}
}
