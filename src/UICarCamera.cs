/*
 * Singleton that holds two gesture recognizers, one for the main view and one for looking at the
 * car.
 */
using UnityEngine;

public class UICarCamera : Singleton<UICarCamera> 
{
	public GestureRecognition mainGesture;
	public GestureRecognition lookCarGesture;
}
