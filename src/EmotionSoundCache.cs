/*
 * Resolves an SE id through the sound manager's SE cue sheet to a file path, loads that sound once
 * per path and reuses it. UnloadAll unloads every cached sound. An id without cue info returns
 * null and caches nothing.
 */
using System.Collections.Generic;

namespace Briletro {
	public class EmotionSoundCache {
		private Dictionary<string, IResource> _soundCache = new Dictionary<string, IResource>();

		public void UnloadAll() {
			foreach ( var keyValue in _soundCache ) {
				ResourceManager.UnloadImmidiate( keyValue.Value );
			}
			_soundCache.Clear();
		}

		public IResource LoadSE( int seId ) {
			var cueSheet = SoundManager.seCueSheet;
			var cueInfo = cueSheet.GetCueInfo( seId );
			IResource resource;
			if ( cueInfo != null ) {
				string filename = cueSheet.path + cueInfo.cueName;
				if ( _soundCache.TryGetValue( filename, out resource ) == false ) {
					resource = ResourceManager.LoadSound( filename );
					_soundCache.Add( filename, resource );
				}
			} else {
				resource = null;
			}
			return resource;
		}
	}
}
