using KeraLua;

namespace Briletro
{
	/// <summary>
	/// The commands that the field's scripts (the map script, FieldMain.mapScriptPlayer) have on top
	/// of the common ones: they open the field's screens that a script starts, on the field that
	/// runs the script (field).
	///   Choice("a", "b", ...)   shows the choices (SelectChoiceMode);
	///   GetChoice()             the one taken, from 0, or -1 while none is; a script waits with
	///                           while GetChoice() &lt; 0 do WaitMs(100) end
	/// Choice answers whether the field entered the mode (it does not while another mode runs).
	/// </summary>
	public static class FieldScriptCommands
	{
		//! The field whose scripts run now (FieldMain.Start sets it).
		public static FieldMain field;

		public static readonly LuaNativeFunctionEntry[] Commands = {
			new LuaNativeFunctionEntry( "Choice", Choice ),
			new LuaNativeFunctionEntry( "GetChoice", GetChoice ),
		};

		static UIScriptChoices s_choices;
		static int s_choice = -1;

		private static int Choice( LuaState vm )
		{
			System.Collections.Generic.List<string> texts = new System.Collections.Generic.List<string>();
			uint length;
			// The arguments up to the first that is none (or not text).
			for( int i = 1; ; i++ ) {
				string text = Lua.LuaToLString( vm, i, out length );
				if( text == null ) {
					break;
				}
				texts.Add( text );
			}
			DropChoices();
			s_choice = -1;
			s_choices = new UIScriptChoices( UICanvasManager.getInstance().getCanvas( UICanvasManager.CanvasType.FIELD_SELECT_LIST ), texts.ToArray() );
			UIGlobal.uiManager.instantiateAndAdd( s_choices );
			bool entered = field.sceneDirector.TransitionSelectChoiceMode( s_choices );
			if( !entered ) {
				DropChoices();
			}
			LuaHelper.Push( vm, entered );
			return 1;
		}

		//! Once taken, the choice is kept and its window goes.
		private static int GetChoice( LuaState vm )
		{
			if( s_choices != null && s_choices.getResult() >= 0 ) {
				s_choice = s_choices.getResult();
				DropChoices();
			}
			LuaHelper.Push( vm, s_choice );
			return 1;
		}

		private static void DropChoices()
		{
			if( s_choices != null ) {
				s_choices.setDestroyImmediately();
				s_choices = null;
			}
		}
	}
}
