/*
 * Keeps a root script container and a list of per-use containers. Each container is set up with
 * the common and camera commands and the camera wait poll. Initialize must run before
 * GetContainer, which adds to the list that Initialize creates. Update ticks only the listed
 * containers, and Terminate releases only the root.
 */
using System.Collections.Generic;
using KeraLua;

namespace Briletro
{
	public static class ScriptManager
	{
		private static ScriptContainer root;
		private static List<ScriptContainer> containers;

		public static void Initialize()
		{
			root = new ScriptContainer ();
			root.Create ( null );
			
			// Common
			root.AddCommands ( CommonScriptCommands.Commands );
			
			// Camera
			root.AddCommands ( CameraScriptCommands.Commands );
			// A coroutine that yields this name waits until IsScriptCameraProcess returns false.
			root.RegistResumeCommand ( "rCMD_CamWait", CameraManager.IsScriptCameraProcess );
			
			containers = new List<ScriptContainer> ();
		}

		public static void Update()
		{
			float delta = UnityEngine.Time.deltaTime;

			for( int i=0; i<containers.Count; i++ ) {
				ScriptContainer container = containers [ i ];
				container.Update ( delta );
			}
		}
		
		public static void Terminate()
		{
			root.Release ();
			root = null;
		}

		public static ScriptContainer GetContainer()
		{
			ScriptContainer container = new ScriptContainer ();
			containers.Add ( container );

			container.Create ( root );

			// Common
			container.AddCommands ( CommonScriptCommands.Commands );

			// Camera
			container.AddCommands ( CameraScriptCommands.Commands );
			container.RegistResumeCommand ( "rCMD_CamWait", CameraManager.IsScriptCameraProcess );

			return container;
		}

		public static void ReleaseContainer ( ScriptContainer container )
		{
			// The container is released before it is removed from the list that Update ticks.
			container.Release ();
			containers.Remove ( container );
		}
	}
}
