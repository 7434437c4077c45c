/*
 * Declares a bool-returning handler that gets an activity's request code, result code and
 * AndroidJavaObject data.
 */
using UnityEngine;

namespace Briletro
{
	public interface IAndroidActivityListener
	{
		bool OnActivityResult(int requestCode, int resultCode, AndroidJavaObject data);
	}
}
