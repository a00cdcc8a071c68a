using UnityEngine;

/**
 * 게임에서 사용되는 각종 상수들을 모아놓은 클래스파일
 */ 
public class GameConstants {

	/// <summary>
	/// These keys must match the JSON field names the host sends, including case.
	/// </summary>
	public static string KEY_ID = "ID";
	public static string KEY_LATITUDE = "Latitude";
	public static string KEY_LONGITUDE = "Longitude";
	
	/// <summary>
	/// This tag must be set on the marker prefab for taps on it to be recognised.
	/// </summary>
	public static string TAG_HIGHLIGHTER = "Highlighter";
	public static string TAG_RECORD = "Record";
}
