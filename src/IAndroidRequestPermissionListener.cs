/*
 * Declares a handler that gets a request code, a permission string and an int grant result.
 */
namespace Briletro
{
	public interface IAndroidRequestPermissionListener
	{
		void OnRequestPermissionResult(int requestCode, string permission, int grantResult);
	}
}
