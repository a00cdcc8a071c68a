/*
 * Static helpers over Unity's Input that use the touch when exactly one exists and the mouse
 * otherwise. Tap detection keeps state in static fields across calls, so IsTapped must run once
 * per frame to follow a touch through its phases. IsBegan only reflects what IsTapped last
 * recorded.
 */
using UnityEngine;

public class TouchUtility : MonoBehaviour{

	public static bool isGameObjectSelected;
	public static bool isGameObjectPlaceable;
	
	private static bool _isMouseDown = false;
	public static bool _isDragging = false;
	
	private static Vector3 lastMousePosition;
	
	private static bool touchStarted = false;
	private static bool touchMoved = false;
	private static bool touchEnded = false;
	
	public static bool isTapOccured = false;
	
	private static int stationaryLoopCount = 0;
	private static Vector3 mouseMovedPos = Vector3.zero;
	
	public static bool RefreshInput(){
		if(GetTouchCount() == 1){ 
			return true;
		}
		
		return false;
	}
	
	public static Vector2 GetPosition(){
		if(GetTouchCount() == 1){ 
			
			Touch touch = Input.touches[0];
			
			return new Vector2(touch.position.x, touch.position.y);
		}
		
		// With zero or several touches, the mouse position is used, and its z component is
		// dropped.
		return Input.mousePosition;
	}
	
	
	public static bool isDragging(){
		if(GetTouchCount() == 1){ 
			Touch touch = Input.touches[0];
			
			// This holds only when the phase is Moved.
			if(touch.phase == TouchPhase.Moved && touch.phase != TouchPhase.Stationary){
				return true;
			}
		}
		
		return false;
	}
	
	public static int GetTouchCount(){
		return Input.touchCount;
	}
	
	public static bool IsTapped(){
		// A tap is a touch that ends without moving, or that stays Stationary on more than 4
		// calls: Began followed by five Stationary calls returns true on the fifth. After that,
		// the touch's Ended phase only resets state, so one touch never reports two taps.
		if( Input.touchCount == 1 ){
			Touch touch = Input.touches[0];
			if( touch.phase == TouchPhase.Began){
				touchStarted = true;
				touchMoved = false;
				touchEnded = false;
				stationaryLoopCount = 0;
			}else if( touchStarted && !touchMoved ){
				if( touch.phase == TouchPhase.Moved ){
					touchMoved = true;
					touchStarted = false;
				} else if (touch.phase == TouchPhase.Stationary){
					stationaryLoopCount++;
					
					if(stationaryLoopCount > 4){
						touchEnded = true;
						touchMoved = false;
						touchStarted = false;
						stationaryLoopCount = 0;
						isTapOccured = true;
						return true;
					}
				} else if (touch.phase == TouchPhase.Ended){
					touchEnded = true;
					touchMoved = false;
					touchStarted = false;
					stationaryLoopCount = 0;
					isTapOccured = true;
					return true;
				}
			}else if (touch.phase == TouchPhase.Ended){
				touchEnded = true;
				touchMoved = false;
				touchStarted = false;
				stationaryLoopCount = 0;
			}else if (touch.phase == TouchPhase.Canceled){
				touchEnded = true;
				touchMoved = false;
				touchStarted = false;
				stationaryLoopCount = 0;
			}
		}
		
		// isTapOccured is true only for the call that reported a tap.
		isTapOccured = false;
		
		return false;
	}
	
	public static bool IsMoving(){
		if( Input.touchCount == 1 ){
			Touch touch = Input.touches[0];
			
			if(touch.phase == TouchPhase.Moved){
				return true;
			}
		}
		
		return false;
	}
	
	public static bool IsBegan(){
		return touchStarted;
	}
	
	
}
