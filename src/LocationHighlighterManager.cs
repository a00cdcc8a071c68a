/*
 * Places markers on a sphere from latitude and longitude. JSON text, from a bundled resource when
 * debugging or passed to RefreshCoordinatesByJSON, becomes Coordinate objects, and each becomes a
 * prefab instance parented to earth, placed at the converted point and turned to face the origin.
 * A tap raycasts from the main camera and reports either the hit marker's ID or a record tap to
 * UnityBridge.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocationHighlighterManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so other scripts can reach it from Start onward; a later instance replaces an
	/// earlier one.
	/// </summary>
	public static LocationHighlighterManager Instance;

	public Earth earth;
	public GameObject coordinateHighlighterPrefab;
	public List<CoordinateHighlighter> coordinatehighlighterList;

	[HideInInspector]
	public Coordinate currentCoordinate;

	public float radius;
	public bool isDebuggingCoordinateSystem;
	public bool isDebuggingCoordinateList;
	
	GameObject highlighterInstance;
	
	void Awake () {
		Instance = this;
	}
	
	void Start () {
		if(isDebuggingCoordinateSystem){
			CreateCoordinateHighlighter(currentCoordinate);
		}

		if(isDebuggingCoordinateList){
			LoadCoordinatesByJSONFile();
		}
	}
	
	/**
	 * 하이라이터를 생성해주는 메서드
	 */ 
	void CreateCoordinateHighlighter(Coordinate coordinate){
		// The single debug marker is created once, so later calls move it instead of adding more.
		if(highlighterInstance == null){
			highlighterInstance = Instantiate(coordinateHighlighterPrefab) as GameObject;
			highlighterInstance.SetActive(true);
			highlighterInstance.transform.parent = earth.transform;
		}

		Vector3 coordinatePosition = ConvertEarthCoordinateTo3DCoordinate(coordinate);

		// This is a world position, measured from the world origin rather than from the earth
		// object.
		highlighterInstance.transform.position = coordinatePosition;
		highlighterInstance.transform.LookAt(Vector3.zero);

	}

	/**
	 * 지구 위도, 경도 좌표를 Vector3 좌표로 변환해주는 메서드
	 */ 
	Vector3 ConvertEarthCoordinateTo3DCoordinate(Coordinate coordinate) {
		// Rotates (0, 0, radius) by pitch -latitude, then yaw -longitude: latitude 90 gives (0,
		// radius, 0), and latitude 0 with longitude 90 gives (-radius, 0, 0).
		Vector3 startVector = new Vector3(0, 0, radius);
		Quaternion quaternion = Quaternion.Euler(new Vector3(-coordinate.latitude, -coordinate.longitude, 0));
		
		return quaternion*startVector;
	}

	/** 
	 * JSON파일로부터 Coordinate파일을 로드하는 메서드
	 */ 
	void LoadCoordinatesByJSONFile (){
		// Test 용
		TextAsset coordinatesTextAsset = (TextAsset)Resources.Load("Coordinates", typeof(TextAsset));
		RefreshCoordinatesByJSON(coordinatesTextAsset.text);
		Resources.UnloadAsset(coordinatesTextAsset);
	}

	/**
	 * JSON문자열로 Coordinates 리스트를 갱신하는 메서드
	 */ 
	public void RefreshCoordinatesByJSON(string jsonData){
		// Old markers are destroyed first, so earlier markers never remain beside the new set.
		ClearIfCoordinatesListExist();

		coordinatehighlighterList = new List<CoordinateHighlighter>();

		List<Coordinate> coordinateList = ParseCoordinateList(jsonData);
		
		foreach(Coordinate coordinate in coordinateList){
			if(coordinate != null){

				GameObject coordinateHighlighterGameObject = Instantiate(coordinateHighlighterPrefab) as GameObject;
				coordinateHighlighterGameObject.SetActive(true);
				coordinateHighlighterGameObject.transform.parent = earth.transform;

				Vector3 coordinatePosition = ConvertEarthCoordinateTo3DCoordinate(coordinate);
				
				coordinateHighlighterGameObject.transform.position =  coordinatePosition;
				coordinateHighlighterGameObject.transform.LookAt(Vector3.zero);

				CoordinateHighlighter coordinateHighlighter = coordinateHighlighterGameObject.GetComponent<CoordinateHighlighter>();

				// Adds the component when the prefab lacks one, so a tap can read the coordinate
				// back.
				if(coordinateHighlighter == null){
					coordinateHighlighter = coordinateHighlighterGameObject.AddComponent<CoordinateHighlighter>();
				}

				coordinateHighlighter.coordinate = coordinate;

				coordinatehighlighterList.Add(coordinateHighlighter);
			}
		}
	}

	/**
	 * highlighter가 존재하면 초기화 해주는 메서드
	 */ 
	public void ClearIfCoordinatesListExist(){
		// Unity's null check skips markers that were already destroyed, and nulling the list makes
		// a second call do nothing.
		if(coordinatehighlighterList != null){
			foreach(CoordinateHighlighter coordinateHighlighter in coordinatehighlighterList){
				if(coordinateHighlighter != null){
					DestroyImmediate(coordinateHighlighter.gameObject);
				}
			}
			
			coordinatehighlighterList.Clear();
			coordinatehighlighterList = null;
		}
	}
	
	/**
	 * JSON문자열을 Coordinate리스트로 파싱해주는 메서드
	 */ 
	List<Coordinate> ParseCoordinateList (string jsonData){
		
		List<Coordinate> coordinateList = new List<Coordinate>();
		// The text must be a JSON array of objects. ID, Latitude and Longitude values are cast to
		// string, so numbers must arrive quoted. Missing keys leave an empty ID and 0, which
		// places that marker at (0, 0, radius). GetFloatFromText keeps only the first 8
		// characters, so "37.566543" becomes 37.56654.
		List<object> list = (List<object>)MiniJSON.Json.Deserialize(jsonData);
		
		if(list != null){
			foreach(object obj in list){
				
				Dictionary<string, object> dic = (Dictionary<string, object>)obj;
				
				string id = string.Empty;
				float latitude = 0;
				float longitude = 0;
				
				if(dic.ContainsKey(GameConstants.KEY_ID)){
					id = (string)dic[GameConstants.KEY_ID];
				}
				
				if(dic.ContainsKey(GameConstants.KEY_LATITUDE)){
					latitude = GameUtility.GetFloatFromText((string)dic[GameConstants.KEY_LATITUDE]);
				}
				
				if(dic.ContainsKey(GameConstants.KEY_LONGITUDE)){
					longitude = GameUtility.GetFloatFromText((string)dic[GameConstants.KEY_LONGITUDE]);
				}
				
				Coordinate coordinate = new Coordinate(id, latitude, longitude);
				
				coordinateList.Add(coordinate);
			}
		}
		
		return coordinateList;
	}

	/**
	 * Tap이벤트가 일어났을때 수행하는 메서드
	 */ 
	public void UnityViewInputTapped(){
		RaycastHit hit;
		
		// With no single touch, the mouse position is used instead.
		Ray ray = Camera.main.ScreenPointToRay(TouchUtility.GetPosition());
		
		Debug.DrawRay(ray.GetPoint(0), ray.direction, Color.red, 1);
		
		// Anything else, including a miss or an untagged hit, counts as a record tap.
		if(Physics.Raycast(ray, out hit) && hit.transform.gameObject.tag == GameConstants.TAG_HIGHLIGHTER){
			CoordinateHighlighter coordinateHighlighter = hit.transform.gameObject.GetComponent<CoordinateHighlighter>();

			Coordinate coordinate = coordinateHighlighter.coordinate;
			UnityBridge.Instance.SendAndroidTappedHighlighterID(coordinate.ID);
		}
		else{
			UnityBridge.Instance.RecordButtonTapped();
		}
	}
}

/// <summary>
/// Marker data with latitude and longitude in degrees; the constructor does not set
/// highlighterGameObject.
/// </summary>
[System.Serializable]
public class Coordinate{
	public GameObject highlighterGameObject;
	public float latitude;
	public float longitude;
	public string ID;

	public Coordinate(string _id, float _latitude, float _longitude){
		ID = _id;
		latitude = _latitude;
		longitude = _longitude;
	}
}
