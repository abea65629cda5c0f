/*
 * Holds the lookup reply as parsed by JsonUtility; the field names must match the JSON keys.
 */
using UnityEngine;

namespace NORBENIA.GDPR
{
  public class GeoData {

    /// <summary>
    /// The status value that marks a successful lookup.
    /// </summary>
    public const string SuccessResult = "success";

    public string status;
    public string country;
    public string countryCode;

	/// <summary>
	/// Formats all three fields on one line for logging.
	/// </summary>
	public override string ToString()
	{
        string strResult = string.Empty;

        strResult += " status: " + status;
        strResult += " country: " + country;
        strResult += " countryCode: " + countryCode;

        return strResult;
	}

}
}
