using UnityEngine;
using System.Globalization;

/**
 * 각종 유틸성 잡다한 기능 및 메서드들을 모아놓는 클래스 파일
 */ 
public class GameUtility {

	/// <summary>
	/// Returns 0 for null, empty or unparsable text.
	/// </summary>
	public static float GetFloatFromText(string floatString){
		float floatValue = 0;

		if(floatString != null){
			// Keeps at most 8 characters, so "37.56654321" becomes "37.56654" and extra digits are
			// dropped.
			floatString = floatString.Substring(0, Mathf.Min(8, floatString.Length));
		}

		if(floatString!=null && floatString!=string.Empty){
			// The host sends dot decimals whatever the device's locale.
			float.TryParse(floatString, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue);
		}

		return floatValue;
	}
}
