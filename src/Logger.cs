/*
 * Shows the five newest log messages, each stamped with Time.time, in a 140-pixel strip at the
 * bottom of the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Logger : MonoBehaviour
{
	/// <summary>
	/// Static, so all Logger instances share one history.
	/// </summary>
	static private Queue<string> queue = new Queue<string>( 6 );

	void OnEnable()
	{
		Application.RegisterLogCallback( HandleLog );
	}

	void OnDisable()
	{
		Application.RegisterLogCallback( null );
	}

	void OnGUI()
	{
		GUILayout.BeginArea( new Rect( 0, Screen.height - 140, Screen.width, 140 ) );
		foreach( string str in queue )
			GUILayout.Label( str );
		GUILayout.EndArea();
	}

	void HandleLog( string message, string stackTrace, LogType type )
	{
		queue.Enqueue( Time.time + " - " + message );
		if( queue.Count > 5 )
			queue.Dequeue();
	}
}
