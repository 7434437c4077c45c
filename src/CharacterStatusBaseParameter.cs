namespace Briletro
{
	/// <summary>
	/// ステータス基礎パラメータ: a job level's base values, as stored in the job status master.
	/// </summary>
	public class CharacterStatusBaseParameter
	{
		public int maxHitPoint;
		public int attack;
		public int defense;
		public int magicAttack;
		public int magicDefense;

		/// <summary>
		/// 読み込み: five ints in the order of the fields.
		/// </summary>
		public static void Read(ByteArrayInputStream stream, out CharacterStatusBaseParameter result)
		{
			result = new CharacterStatusBaseParameter();
			result.maxHitPoint = stream.ReadInt();
			result.attack = stream.ReadInt();
			result.defense = stream.ReadInt();
			result.magicAttack = stream.ReadInt();
			result.magicDefense = stream.ReadInt();
		}
	}
}
