using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public struct UIInt2
	{
		public int	x, y;
		public UIInt2(int _x, int _y)
		{
			x = _x;
			y = _y;
		}

        /// <summary>
        /// Each component is cast to int, which truncates toward zero: (3,5) * 0.5f gives (1,2).
        /// </summary>
        public static UIInt2 operator * (UIInt2 a, float b)
        {
            return new UIInt2((int)(a.x * b),(int)(a.y * b));
        }

        public static UIInt2 operator * (float b, UIInt2 a)
        {
            return new UIInt2((int)(a.x * b), (int)(a.y * b));
        }
	}

	public struct UIInt4
	{
		public int	x, y, z, w;
		public UIInt4(int _x, int _y, int _z, int _w)
		{
			x = _x;
			y = _y;
			z = _z;
			w = _w;
		}
	}
}
