/*
 * Loads effect resources from the effects folder once per file name and returns the same resource
 * on later requests, until UnloadAll unloads each one and empties the cache.
 */
using System.Collections.Generic;

namespace Briletro {
	public class EmotionEffectCache {
		private Dictionary<string, IResource> _effectCache = new Dictionary<string, IResource>();

		public void UnloadAll() {
			foreach ( var keyValue in _effectCache ) {
				ResourceManager.UnloadImmidiate( keyValue.Value );
			}
			_effectCache.Clear();
		}

		public IResource LoadEffect( string filename ) {
			IResource resource;
			if ( _effectCache.TryGetValue( filename, out resource ) == false ) {
				resource = ResourceManager.Load( "effects/" + filename );
				_effectCache.Add( filename, resource );
			}
			return resource;
		}
	}
}
