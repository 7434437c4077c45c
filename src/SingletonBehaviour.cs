/*
 * Gives each MonoBehaviour type T one shared instance, found in the scene or added to a persistent
 * "SingletonBehaviours" object. The static fields are separate for each T.
 */
using UnityEngine;

namespace Briletro
{
	public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
	{
		static private T instance = null;

		static private object lockObject = new object ();
		static private bool applicationIsQuitting = false;

		public static T Instance
		{
			get
			{
				if ( applicationIsQuitting )
				{
					return null;
				}
				lock ( lockObject )
				{
					if ( instance == null )
					{
						instance = (T)FindObjectOfType( typeof( T ) );

						// When the scene holds several instances, the first one found is cached
						// and returned without creating another.
						if ( FindObjectsOfType( typeof( T ) ).Length > 1 )
						{
							return instance;
						}

						if ( instance == null )
						{
							var goName = "SingletonBehaviours";
							var go = GameObject.Find (goName);
							if( go == null ) {
								go = new GameObject ( goName );
								DontDestroyOnLoad ( go );
								go.isStatic = true;
								go.transform.SetAsFirstSibling();
							}
							instance = go.AddComponent<T>();
						}
					}
					return instance;
				}
			}
		}

		public void OnDestroy () {
			// Once any instance of T is destroyed, Instance returns null from then on.
			applicationIsQuitting = true;
		}
	}
}
