/*
 * Links the host Android side to the scene. Incoming methods pass coordinate JSON or a clear to
 * LocationHighlighterManager.Instance. Outgoing ones call a static Java method of the same name
 * through JNI with one string argument.
 */
using UnityEngine;

public class UnityBridge : MonoBehaviour {
	
	// Singleton
	public static UnityBridge Instance;
	
	private void Awake () {
		Instance = this;
	}

	public void SendCoordinatesFromAndroid(string jsonData){
		LocationHighlighterManager.Instance.RefreshCoordinatesByJSON(jsonData);
	}

	/// <summary>
	/// The argument is ignored.
	/// </summary>
	public void ClearCoordinatesFromAndroid(string jsonData){
		LocationHighlighterManager.Instance.ClearIfCoordinatesListExist();
	}

	public void SendAndroidTappedHighlighterID(string id){
		Debug.Log("Location marker tapped : " + id);
		AndroidJNIHelper.debug = true;
		using(AndroidJavaClass androidPlugin = new AndroidJavaClass("com.Juego.globe3d.UnityPlayerNativeActivity")){
	    	androidPlugin.CallStatic("SendAndroidTappedHighlighterID", new object[] {id});
		}
	}

	public void BackButtonTapped(){
		Debug.Log("Unity - BackButtonTapped");
		
		AndroidJNIHelper.debug = true;
		using(AndroidJavaClass androidPlugin = new AndroidJavaClass("com.Juego.globe3d.UnityPlayerNativeActivity")){
			// Turns on JNI debug logging, and the empty string fills the host method's single
			// argument.
			androidPlugin.CallStatic("BackButtonTapped", new object[] {string.Empty});
		}
	}

	public void RecordButtonTapped(){
		Debug.Log("Unity - RecordButtonTapped");
		
		AndroidJNIHelper.debug = true;
		using(AndroidJavaClass androidPlugin = new AndroidJavaClass("com.Juego.globe3d.UnityPlayerNativeActivity")){
			androidPlugin.CallStatic("RecordButtonTapped", new object[] {string.Empty});
		}
	}
}
