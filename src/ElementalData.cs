/*
 * Holds six integer element values and provides component-wise arithmetic over them. Read fills a
 * value from a byte stream. The static helpers combine values into an out result and take their
 * inputs by ref, so the struct is not copied on each call.
 */
using UnityEngine;

namespace Briletro
{
    public struct ElementalData
    {
        public int fire;
        public int water;
        public int earth;
        public int wind;
        public int ether;
        public int primaMateria;
				
        /// <summary>
        /// Sums only fire, water, earth and wind; ether and primaMateria are left out. For example,
        /// 10/20/30/40 with ether 50 gives 100.
        /// </summary>
        public int GetTotalPower()
        {
	        var result = 0;
	        result += fire;
	        result += water;
	        result += earth;
	        result += wind;
	        return result;
        }
        /// <summary>
        /// 読み込み
        /// </summary>
        public static void Read(ByteArrayInputStream stream, out ElementalData result)
        {
            // Six shorts are read in this fixed order, which must match the stream layout, and
            // each widens to int.
            result.fire = stream.ReadShort();
            result.water = stream.ReadShort();
            result.earth = stream.ReadShort();
            result.wind = stream.ReadShort();
            result.ether = stream.ReadShort();
            result.primaMateria = stream.ReadShort();
        }

			/// <summary>
			/// 足し算
			/// </summary>
			public static void Add(ref ElementalData lhs, ref ElementalData rhs, out ElementalData result)
			{
				// Each field reads only its own counterparts before writing, so result may safely
				// be the same variable as lhs or rhs. Sums wrap on int overflow in the default
				// unchecked context.
				result.fire = lhs.fire + rhs.fire;
				result.water = lhs.water + rhs.water;
				result.earth = lhs.earth + rhs.earth;
				result.wind = lhs.wind + rhs.wind;
				result.ether = lhs.ether + rhs.ether;
                result.primaMateria = lhs.primaMateria + rhs.primaMateria;
			}

			// 引き算
			public static void Subtract(ref ElementalData lhs, ref ElementalData rhs, out ElementalData result)
			{
				result.fire = lhs.fire - rhs.fire;
				result.water = lhs.water - rhs.water;
				result.earth = lhs.earth - rhs.earth;
				result.wind = lhs.wind - rhs.wind;
				result.ether = lhs.ether - rhs.ether;
                result.primaMateria = lhs.primaMateria - rhs.primaMateria;
			}

			// 割合計算
			public static void PercentageCeil(ref ElementalData value, int percentage, out ElementalData result)
			{
				// Applies the same percentage to each of the six fields independently through
				// CharacterStatusUtil.PercentageCeil.
				result.fire = CharacterStatusUtil.PercentageCeil(percentage, value.fire);
				result.water = CharacterStatusUtil.PercentageCeil(percentage, value.water);
				result.earth = CharacterStatusUtil.PercentageCeil(percentage, value.earth);
				result.wind = CharacterStatusUtil.PercentageCeil(percentage, value.wind);
				result.ether = CharacterStatusUtil.PercentageCeil(percentage, value.ether);
                result.primaMateria = CharacterStatusUtil.PercentageCeil(percentage, value.primaMateria);
			}

        // 割合を足し算(分母が小数を含むバージョン）
        public static void AddPercentage2(ref ElementalData lhs, ref ElementalData rhs, int percentage, int denominator, out ElementalData result)
        {
            // Each rhs field is scaled through MathHelper.Percentage2 with the given percentage
            // and denominator, and the scaled value is added to the matching lhs field.
            result.fire = lhs.fire + MathHelper.Percentage2(percentage, rhs.fire, denominator); 
            result.water = lhs.water + MathHelper.Percentage2(percentage, rhs.water, denominator);
            result.earth = lhs.earth + MathHelper.Percentage2(percentage, rhs.earth, denominator);
            result.wind = lhs.wind + MathHelper.Percentage2(percentage, rhs.wind, denominator);
            result.ether = lhs.ether + MathHelper.Percentage2(percentage, rhs.ether, denominator);
            result.primaMateria = lhs.primaMateria + MathHelper.Percentage2(percentage, rhs.primaMateria, denominator);
        }
    }
}
