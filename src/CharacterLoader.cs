using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// キャラクターローダー: runs the load commands of the characters' models (LoadHumanCommand,
	/// LoadActorCommand, the equip menu's part commands ...) one frame step at a time. Add starts a
	/// command; Update steps every running one and drops those that have stopped; GetRunCount is
	/// the number still loading. enemyCache keeps the model files already read.
	/// </summary>
	public class CharacterLoader
	{
		public ResourceCache enemyCache = new ResourceCache();

		private List<ICommand> _commands = new List<ICommand>();

		public void Add(ICommand command)
		{
			command.Start();
			if (command.IsRun()) {
				_commands.Add(command);
			}
		}

		public void Update()
		{
			for (int i = 0; i < _commands.Count; ) {
				ICommand command = _commands[i];
				if (command.IsRun()) {
					command.Update();
				}
				if (command.IsRun()) {
					i++;
				} else {
					_commands.RemoveAt(i);
				}
			}
		}

		public int GetRunCount()
		{
			return _commands.Count;
		}

		/// <summary>
		/// Stops every command still loading and gives back the cached files.
		/// </summary>
		public void Clear()
		{
			for (int i = 0; i < _commands.Count; i++) {
				if (_commands[i].IsRun()) {
					_commands[i].Stop();
				}
			}
			_commands.Clear();
			enemyCache.Clear();
		}
	}
}
